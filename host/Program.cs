// Plays Unity's part for the game's scripts: builds the prefabs and the Garage scene's objects, starts
// the game, then reads commands, clicks buttons, lets game time pass and prints the screen as text.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Program
{
    /// <summary>
    /// Keeps Register from running twice when Start is called again; a second run would add every
    /// event handler once more, so each message would print twice.
    /// </summary>
    static bool registered;

    public static void Main()
    {
        Start();
        // The first pass runs "wait 0" before any input is read, so the opening screen is printed;
        // the loop ends when ReadLine returns null at the end of input.
        for (string command = "wait 0"; command != null; command = Console.ReadLine()) Run(command);
    }

    /// <summary>Registers the assets once, creates the GameManager and lets time pass from 0.</summary>
    public static void Start()
    {
        if (!registered) Register();
        registered = true;
        // GameManager's own Awake loads and saves the status, and its Start opens the interstitial
        // popup with no parent screen.
        new GameObject("GameManager").AddComponent<GameManager>();
        Time.Pass(0);
    }

    /// <summary>Does one command: a button's name, wait S, open NAME or back; then prints the screen.</summary>
    public static void Run(string command)
    {
        // The split keeps at most two parts, so the name after open may hold spaces; "wait 2.5"
        // parses with the invariant culture, so the dot is the decimal mark in any locale.
        string[] words = command.Split(' ', 2);
        // Below, a name ending in Interface loads a scene with that screen, InGame for
        // InGameInterface and Garage for any other; any other name opens as a popup over the last
        // screen found, or, with none found, over the open popup's screen.
        if (words[0] == "wait") Time.Pass(float.Parse(words[1], CultureInfo.InvariantCulture));
        else if (words[0] == "open" && words[1].EndsWith("Interface"))
            AssetsLoader.Load(words[1] == "InGameInterface" ? "InGame" : "Garage", words[1], LoadingDirection.TopToBottom, true);
        else if (words[0] == "open") AssetsLoader.Load(words[1], Object.FindObjectsOfType<GenericInterfaceController>().LastOrDefault());
        else if (command == "back") Object.FindObjectsOfType<GenericPopup>().LastOrDefault()?.ClosePopup(true);
        else
        {
            // When names repeat, the last button found wins; OnPointerClick itself ignores a
            // button that is disabled or not interactable, so clicking an off button prints
            // nothing extra.
            MyButton button = Object.FindObjectsOfType<MyButton>().LastOrDefault(b => b.name == command);
            if (button) button.OnPointerClick(new PointerEventData());
            else Console.WriteLine("no active button " + command);
        }
        Time.Pass(0);
        // Screens print first, then popups, each as an indented tree.
        foreach (Component root in Object.FindObjectsOfType<GenericInterfaceController>().Concat<Component>(Object.FindObjectsOfType<GenericPopup>()))
            Print(root.transform, "");
        // For a new player's status this reads coins=5000 credits=50 fuel=5/5.
        Console.WriteLine("scene=" + SceneManager.GetActiveScene().name + " coins=" + GameStatus.TotalCoins + " credits=" + GameStatus.TotalHardCurrency
            + " fuel=" + GameStatus.Energy + "/" + GameStatus.EnergySlots);
    }

    static void Print(Transform transform, string indent)
    {
        // An inactive object hides its whole subtree, since its children are never visited.
        if (!transform.gameObject.activeSelf) return;
        Text text = transform.GetComponent<Text>();
        Image image = transform.GetComponent<Image>();
        MyButton button = transform.GetComponent<MyButton>();
        // A line is the name, then ": text" for a Text, " <sprite>" for an Image (empty brackets
        // with no sprite), then [button] or [button off]; a premium slot prints as "4 <>
        // [button]", two more spaces deeper at each level.
        Console.WriteLine(indent + transform.name + (text ? ": " + text.text : "") + (image ? " <" + (image.sprite ? image.sprite.name : "") + ">" : "")
            + (button ? (button.enabled && button.interactable ? " [button]" : " [button off]") : ""));
        for (int i = 0; i < transform.childCount; i++) Print(transform.GetChild(i), indent + "  ");
    }

    static void Register()
    {
        // These static events only print a line here, so their firing shows in the output.
        LevelManager.onGamePaused += () => Console.WriteLine("paused");
        LevelManager.onGameResumed += () => Console.WriteLine("resumed");
        GameStatusTracker.onInputChangeDone += () => Console.WriteLine("input change done");
        SceneManager.sceneLoaded += (scene, mode) =>
        {
            // Only the Garage scene gets the premium camera and one position for each premium
            // category, 4 to 7; position 5, for example, sits at (50, 2, -5) turned (10, 150, 0).
            if (scene.name != "Garage") return;
            new GameObject("PremiumGarageCamera");
            GameObject positions = new GameObject("PremiumCameraPositions");
            for (int i = 4; i <= 7; i++)
            {
                Transform position = Child(positions, i.ToString(), typeof(Transform)).transform;
                position.position = new Vector3(i * 10, 2, -5);
                position.eulerAngles = new Vector3(10, i * 30, 0);
            }
        };

        // Each line registers a builder under Popups/ plus the script's name, with the listed
        // names made as button children.
        Add("Popups", typeof(BuyConfirmationPopup), "CloseButton");
        Add("Popups", typeof(BuyPremiumVehiclePopup), "CloseButton", "BuyButtonPopup");
        Add("Popups", typeof(BuyVehiclePopup), "CloseButton", "BuyButtonPopup");
        Add("Popups", typeof(DeliveryNowVehiclePopup), "CloseButton", "BuyButton");
        Add("Popups", typeof(FuelPopup), "CloseButton", "Button_0", "Button_1", "Button_2");
        Add("Popups", typeof(InGameMenuPopup), "CloseButton", "RestartButton", "Controlls", "MainMenu");
        Add("Popups", typeof(InterstitialPopup), "CloseButton", "BG");
        // These four popups get only the base GenericPopup, with no buttons and no field children.
        foreach (string name in new[] { "ShopCoinsPopup", "ShopHardCurrencyPopup", "SelectControlsPopup", "NotEnoughMoneyPremiumPopup" })
            Resources.Add("Popups/" + name, () => Build(typeof(GenericPopup)));
        Add("Interfaces", typeof(GarageInterface));
        Add("Interfaces", typeof(MapInterface));
        Resources.Add("Interfaces/InGameInterface", () => Build(typeof(GenericInterfaceController)));
        Resources.Add("Popups/DailyRewardsPopup", () =>
        {
            GameObject popup = Build(typeof(DailyRewardsPopup), "CloseButton");
            // Fifteen days, the most DailyRewardManager counts; they are named DayButton_0, then
            // DayButton_0 (1) up to DayButton_0 (14).
            for (int i = 0; i < 15; i++)
            {
                // Build gives each day blank Text and Image children for its fields and four
                // sprites for dayTypeSprites, one per DayType.
                GameObject day = Build(typeof(DayButtonScript));
                day.name = i == 0 ? "DayButton_0" : "DayButton_0 (" + i + ")";
                // Initialize reads this MyButton to set whether the day takes clicks.
                day.AddComponent<MyButton>();
                // Needs a child named buttonsHolder, which Build makes only from a serialized
                // field of that name.
                day.transform.SetParent(popup.transform.FindChild("buttonsHolder"), false);
            }
            return popup;
        });
        Resources.Add("Interfaces/PremiumGarageInterface", () =>
        {
            GameObject garage = Build(typeof(PremiumGarageInterface), "Right", "Left", "DailyRewardButton", "ShopFuelButton",
                "ShopCoinsButton", "ShopCreditsButton", "SettingsButton", "MapButton", "BuyButton", "MoreGames");
            // Moves BuyButton under allButtons, a child Build makes only from a field of that
            // name.
            garage.transform.FindChild("BuyButton").SetParent(garage.transform.FindChild("allButtons"), false);
            // One clickable Image per premium category, named 4 to 7, under buttonHolder.
            for (int i = 4; i <= 7; i++)
                Child(garage.transform.FindChild("buttonHolder").gameObject, i.ToString(), typeof(Image)).gameObject.AddComponent<MyButton>();
            return garage;
        });
    }

    static void Add(string folder, Type script, params string[] buttons)
    {
        // For BuyVehiclePopup the key is Popups/BuyVehiclePopup, and the prefab is named
        // BuyVehiclePopup too.
        Resources.Add(folder + "/" + script.Name, () => Build(script, buttons));
    }

    /// <summary>
    /// A prefab: the script, an Animator that reports its states, a blank child for each serialized
    /// reference the script declares, and a child with MyButton for each button.
    /// </summary>
    static GameObject Build(Type script, params string[] buttons)
    {
        GameObject prefab = new GameObject(script.Name);
        // The AnimatorManager on every prefab's Animator is what lets GenericPopup learn, through
        // OnStateExit, that its show animation ended.
        prefab.AddComponent<Animator>().behaviours.Add(new AnimatorManager());
        Component main = prefab.AddComponent(script);
        // DeclaredOnly skips inherited fields; the GenericPopup check only matters when the script
        // is GenericPopup itself, so its parent field gets no child.
        foreach (FieldInfo field in script.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
        {
            if (field.DeclaringType == typeof(GenericPopup) || !field.IsPublic && !field.IsDefined(typeof(SerializeField))) continue;
            // Two field names map to button names so the reference and the button share one child:
            // a rewardbutton field and the Button_2 button end up on the same object, because
            // Child reuses a child it finds.
            string child = field.Name == "rewardbutton" ? "Button_2" : field.Name == "buyButton" ? "BuyButton" : field.Name;
            Type type = field.FieldType;
            // A sprite is named after its field and an array gets four, a field x getting x 0 to x
            // 3; fields of other types, such as numbers and strings, are left as they are.
            if (type == typeof(Sprite)) field.SetValue(main, new Sprite { name = field.Name });
            else if (type == typeof(Sprite[])) field.SetValue(main, Enumerable.Range(0, 4).Select(i => new Sprite { name = field.Name + " " + i }).ToArray());
            else if (type == typeof(GameObject)) field.SetValue(main, Child(prefab, child, typeof(Transform)).gameObject);
            else if (typeof(Component).IsAssignableFrom(type)) field.SetValue(main, Child(prefab, child, type));
        }
        // Buttons come after the fields, so a button named like a field's child adds MyButton to
        // that same child.
        foreach (string button in buttons) Child(prefab, button, typeof(MyButton));
        return prefab;
    }

    /// <summary>The child of that name, made when missing, with a component of the type added.</summary>
    static Component Child(GameObject parent, string name, Type type)
    {
        // Finding by name first means repeated calls for one name build on a single child.
        Transform child = parent.transform.FindChild(name);
        if (!child)
        {
            child = new GameObject(name).transform;
            child.SetParent(parent.transform, false);
        }
        // Transform is returned as it is, since every GameObject already has one; any other type
        // is added anew on each call.
        return type == typeof(Transform) ? child : child.gameObject.AddComponent(type);
    }
}
