// Stand-in for Unity, engine core: objects, components, behaviours, coroutines and the frame loop the host drives.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class SerializeField : System.Attribute { }

public class Object
{
    public string name;
    public static T FindObjectOfType<T>() where T : Component => FindObjectsOfType<T>().FirstOrDefault();
    public static T[] FindObjectsOfType<T>() where T : Component => Engine.objects.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<T>()).ToArray();
    /// <summary>
    /// The object leaves the list at once, whereas Unity only destroys an object at the end of the
    /// current frame.
    /// </summary>
    public static void Destroy(GameObject obj) => Engine.objects.Remove(obj);
    public static void DontDestroyOnLoad(GameObject target) => target.kept = true;

    // The prefabs here have no components.
    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) =>
        new GameObject(original.name + "(Clone)") { tag = original.tag, layer = original.layer, transform = { position = position } };
}

public class GameObject : Object
{
    /// <summary>
    /// Any tag string is accepted here, unlike Unity, which throws when a tag that is not defined
    /// is assigned.
    /// </summary>
    public string tag = "Untagged";
    public int layer;
    public Transform transform = new();
    public bool activeSelf { get; private set; } = true;
    internal bool kept;
    internal List<Component> components = new();

    public GameObject(string name = "GameObject") { this.name = name; Engine.objects.Add(this); }
    public void SetActive(bool value) => activeSelf = value;
    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    /// <summary>
    /// Awake waits for the next Engine.Wake here, unlike Unity, which calls Awake inside
    /// AddComponent on an active object.
    /// </summary>
    public T AddComponent<T>() where T : Component, new() { var c = new T { gameObject = this }; components.Add(c); return c; }
}

public class Transform { public Vector3 position, localScale = new(1, 1, 1); }

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
    internal bool alive => gameObject.activeSelf && Engine.objects.Contains(gameObject);
}

public class Behaviour : Component { }

public class MonoBehaviour : Behaviour
{
    internal bool awoken, started;
    public void StartCoroutine(IEnumerator routine) => Engine.Step(this, routine);

    internal void Call(string method, params object[] arguments) =>
        GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, arguments);
}

public class WaitForSeconds(float seconds) { internal float seconds = seconds; }

// Not Unity's: the host calls Frame() once a frame.
public static class Engine
{
    public static List<GameObject> objects = new();
    static List<(MonoBehaviour owner, IEnumerator routine, float at)> routines = new();

    internal static void Step(MonoBehaviour owner, IEnumerator routine)
    {
        if (routine.MoveNext()) routines.Add((owner, routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? Time.deltaTime)));
    }

    internal static void Wake()
    {
        foreach (var b in Object.FindObjectsOfType<MonoBehaviour>()) if (!b.awoken && b.alive) { b.awoken = true; b.Call("Awake"); }
        foreach (var b in Object.FindObjectsOfType<MonoBehaviour>()) if (!b.started && b.alive) { b.started = true; b.Call("Start"); }
    }

    public static void Frame()
    {
        Wake();
        foreach (var b in Object.FindObjectsOfType<MonoBehaviour>()) if (b.alive) b.Call("Update");
        foreach (var r in routines.ToArray())
            if (!r.owner.alive || Time.time >= r.at)
            {
                routines.Remove(r);
                if (r.owner.alive) Step(r.owner, r.routine);
            }
        Physics2D.Simulate();
        Time.time += Time.deltaTime;
        if (SceneManagement.SceneManager.pending >= 0) SceneManagement.SceneManager.Load();
    }
}
