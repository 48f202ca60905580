// Stand-in for Unity's UI, event and scene modules (UnityEngine.UI, .EventSystems, .Events,
// .SceneManagement): only the members the game's scripts call; nothing draws.
using System.Linq;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
    }

    public class Selectable : MonoBehaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        public virtual void OnPointerClick(EventSystems.PointerEventData eventData) { }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData { }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single }

    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        static Scene active;

        public static event Events.UnityAction<Scene, LoadSceneMode> sceneLoaded;

        /// <summary>Destroys every object not kept by DontDestroyOnLoad, then makes the scene active.</summary>
        public static void LoadScene(string sceneName)
        {
            foreach (GameObject go in GameObject.all.Where(g => !g.kept && !g.transform.parent).ToList()) Object.Destroy(go);
            active = new Scene { name = sceneName };
            sceneLoaded?.Invoke(active, LoadSceneMode.Single);
        }

        public static Scene GetActiveScene() => active;
    }
}
