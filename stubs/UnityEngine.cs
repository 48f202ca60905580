// Stand-in for the part of the Unity engine (UnityEngine) that the game's scripts call: objects in
// one scene, components, invokes on game time, resources, animators and PlayerPrefs. No frames, no drawing.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

/// <summary>Base of everything in the scene; a destroyed object compares equal to null, as in Unity.</summary>
public class Object
{
    internal bool destroyed;
    string objectName;

    public virtual string name { get { return objectName; } set { objectName = value; } }

    public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
    public static bool operator ==(Object a, Object b) => a ? ReferenceEquals(a, b) : !b;
    public static bool operator !=(Object a, Object b) => !(a == b);
    public override bool Equals(object o) => ReferenceEquals(this, o);
    public override int GetHashCode() => base.GetHashCode();

    /// <summary>
    /// Gives back the original itself, unlike Unity, which returns a new copy.
    /// </summary>
    public static T Instantiate<T>(T original) where T : Object { return original; }

    public static void Destroy(Object obj)
    {
        GameObject go = obj as GameObject;
        // Destroying anything but a GameObject does nothing here, unlike Unity, which removes a
        // destroyed component. The object also goes at once, where Unity waits until the end of
        // the frame.
        if (!go) return;
        go.destroyed = true;
        GameObject.all.Remove(go);
        if (go.transform.parent) go.transform.parent.children.Remove(go.transform);
        foreach (Component c in go.components)
        {
            c.destroyed = true;
            Time.Call(c, "OnDestroy");
        }
        foreach (Transform child in go.transform.children.ToList()) Destroy(child.gameObject);
    }

    public static void DontDestroyOnLoad(Object obj) => ((GameObject)obj).kept = true;

    public static T[] FindObjectsOfType<T>() where T : Object
    {
        return GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
    }
}

/// <summary>An object in the scene from its creation, with its components.</summary>
public class GameObject : Object
{
    internal static List<GameObject> all = new List<GameObject>();
    internal List<Component> components = new List<Component>();
    internal bool kept;

    public GameObject(string name)
    {
        this.name = name;
        all.Add(this);
        transform = AddComponent<Transform>();
    }

    public Transform transform { get; }
    public bool activeSelf { get; private set; } = true;
    public bool activeInHierarchy => activeSelf && (!transform.parent || transform.parent.gameObject.activeInHierarchy);

    /// <summary>
    /// Only sets the flag, unlike Unity, which also calls OnEnable or OnDisable on the object's
    /// scripts.
    /// </summary>
    public void SetActive(bool value) => activeSelf = value;
    public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

    public Component AddComponent(Type type)
    {
        Component c = (Component)Activator.CreateInstance(type);
        c.gameObject = this;
        components.Add(c);
        // Awake runs here even on an inactive object, unlike Unity, which waits until the object
        // becomes active.
        Time.Call(c, "Awake");
        Time.starts.Add(c);
        return c;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    public static GameObject Find(string name) => all.FirstOrDefault(g => g.name == name && g.activeInHierarchy);

    /// <summary>Calls the named method on each script of this object that has one.</summary>
    public void SendMessage(string method) { foreach (Component c in components.ToList()) Time.Call(c, method); }
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
    public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class Behaviour : Component
{
    public bool enabled = true;
}

public class MonoBehaviour : Behaviour
{
    public void Invoke(string method, float time) => Time.Schedule(time, 0, () => Time.Call(this, method), this);
    public void InvokeRepeating(string method, float time, float repeat) => Time.Schedule(time, repeat, () => Time.Call(this, method), this);
    public void CancelInvoke() => Time.timers.RemoveAll(t => ReferenceEquals(t.owner, this));
}

public struct Vector3
{
    public float x, y, z;
    public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
}

public class Transform : Component
{
    internal List<Transform> children = new List<Transform>();

    public Transform parent { get; private set; }
    public Vector3 position;
    public Vector3 eulerAngles;
    public int childCount => children.Count;

    /// <summary>
    /// worldPositionStays is ignored and position is never changed, unlike Unity, where false keeps
    /// the local position so that the world position moves.
    /// </summary>
    public void SetParent(Transform newParent, bool worldPositionStays)
    {
        if (parent) parent.children.Remove(this);
        parent = newParent;
        if (parent) parent.children.Add(this);
    }

    public Transform GetChild(int index) => children[index];
    public int GetSiblingIndex() => parent ? parent.children.IndexOf(this) : 0;
    public Transform FindChild(string name) => children.FirstOrDefault(c => c.name == name);
}

/// <summary>Game time, which passes only when the host lets it.</summary>
public static class Time
{
    internal class Timer { public float due, repeat; public Action action; public Object owner; }

    internal static List<Timer> timers = new List<Timer>();
    internal static List<Component> starts = new List<Component>();

    public static float time { get; private set; }

    internal static void Schedule(float delay, float repeat, Action action, Object owner)
    {
        timers.Add(new Timer { due = time + delay, repeat = repeat, action = action, owner = owner });
    }

    /// <summary>Calls a method by name, public or not, as Unity calls Start, Awake and invokes.</summary>
    internal static void Call(object target, string method)
    {
        MethodInfo m = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
        if (m != null) m.Invoke(target, null);
    }

    static void RunStarts()
    {
        while (starts.Count > 0)
        {
            Component c = starts[0];
            starts.RemoveAt(0);
            if (c) Call(c, "Start");
        }
    }

    /// <summary>Runs pending Starts, then every invoke that falls due within the seconds, in time order.</summary>
    public static void Pass(float seconds)
    {
        float end = time + seconds;
        RunStarts();
        while (true)
        {
            timers.RemoveAll(t => !ReferenceEquals(t.owner, null) && !t.owner);
            Timer next = timers.Where(t => t.due <= end).OrderBy(t => t.due).FirstOrDefault();
            if (next == null) break;
            time = next.due;
            if (next.repeat > 0) next.due += next.repeat; else timers.Remove(next);
            next.action();
            RunStarts();
        }
        time = end;
    }
}

public class Sprite : Object { }
public class AudioClip : Object { }

public class AudioSource : Behaviour
{
    public bool mute;
    /// <summary>
    /// Only logs, even when mute is set, unlike Unity, which plays the clip unless the source is
    /// muted.
    /// </summary>
    public void PlayOneShot(AudioClip clip) => Debug.Log("sound " + clip.name);
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
}

public static class Application
{
    /// <summary>
    /// Only logs the address, where Unity opens it.
    /// </summary>
    public static void OpenURL(string url) => Debug.Log("open " + url);
}

public class SerializeField : Attribute { }

public static class Resources
{
    static Dictionary<string, Func<Object>> assets = new Dictionary<string, Func<Object>>();

    /// <summary>For the host: registers how the asset at the path is built.</summary>
    public static void Add(string path, Func<Object> build) => assets[path] = build;

    /// <summary>Builds the asset; one never registered is a blank placeholder named after the path's last part.</summary>
    public static T Load<T>(string path) where T : Object
    {
        if (assets.ContainsKey(path)) return (T)assets[path]();
        string name = path.Split('/').Last();
        // A path with no registered asset gives a new object here, and a GameObject is even put
        // into the scene, unlike Unity, which returns null.
        if (typeof(T) == typeof(GameObject)) return (T)(Object)new GameObject(name);
        T blank = (T)Activator.CreateInstance(typeof(T));
        blank.name = name;
        return blank;
    }
}

public struct AnimatorStateInfo
{
    internal string state;
    public bool IsName(string name) => name == state;
}

public class StateMachineBehaviour : Object
{
    public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
}

/// <summary>Plays a state that ends at once and tells the controller's behaviours.</summary>
public class Animator : Behaviour
{
    public List<StateMachineBehaviour> behaviours = new List<StateMachineBehaviour>();

    public void Play(string state)
    {
        foreach (StateMachineBehaviour b in behaviours.ToList()) b.OnStateExit(this, new AnimatorStateInfo { state = state }, 0);
    }
}

/// <summary>Saved settings, kept in PlayerPrefs.txt in the working directory as key, tab, value lines.</summary>
public static class PlayerPrefs
{
    const string file = "PlayerPrefs.txt";
    static Dictionary<string, string> Prefs = File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();

    public static int GetInt(string key, int defaultValue = 0) => HasKey(key) ? int.Parse(Prefs[key]) : defaultValue;
    public static void SetInt(string key, int value) => Prefs[key] = value.ToString();
    public static string GetString(string key, string defaultValue = "") => HasKey(key) ? Prefs[key] : defaultValue;
    public static void SetString(string key, string value) => Prefs[key] = value;
    public static bool HasKey(string key) => Prefs.ContainsKey(key);
    public static void DeleteAll() => Prefs.Clear();
    public static void Save() => File.WriteAllLines(file, Prefs.Select(p => p.Key + "\t" + p.Value));
}
