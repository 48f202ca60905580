using UnityEngine;

/// <summary>
/// Lives through every scene, holds the managers and starts the game with the interstitial.
/// </summary>
public class GameManager : MonoBehaviour
{
    public static GameManager Instance;

    public TutorialManager TutorialManagerRef;
    public TimeDeliveryManager TimeDeliveryManager;
    public CountdownManager CountdownManager;
    public EnergyManager EnergyManagerRef;
    public DailyRewardManager DailyRewardManagerRef;
    public SoundLoader SoundLoader;
    public FbFunctions FbFunctions;
    public Analytics Analytics;

    void Awake()
    {
        Instance = this;
        DontDestroyOnLoad(gameObject);

        // Saving at once makes the next run a later one.
        GameStatus.LoadGameStatus();
        GameStatus.SaveGameStatus();

        TutorialManagerRef = new TutorialManager();
        TimeDeliveryManager = new TimeDeliveryManager();
        CountdownManager = new CountdownManager();
        EnergyManagerRef = new EnergyManager();
        DailyRewardManagerRef = new DailyRewardManager();
        SoundLoader = gameObject.AddComponent<SoundLoader>();
        FbFunctions = new FbFunctions();
        Analytics = new Analytics();
    }

    void Start()
    {
        AssetsLoader.Load(PopupNames.InterstitialPopup.ToString(), null);
    }
}
