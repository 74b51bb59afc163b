//stand-in for the unity engine: only the members the scripts call, and EngineHost, the host's part
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Networking;

namespace UnityEngine;

public struct Vector3
{
    public float x, y, z;

    public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);

    public static Vector3 up => new Vector3(0, 1, 0);
    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3 operator *(Vector3 a, float f) => new Vector3(a.x * f, a.y * f, a.z * f);
}

public struct Vector2
{
    public float x, y;

    public static implicit operator Vector2(Vector3 v) => new Vector2 { x = v.x, y = v.y };
    public static float Distance(Vector2 a, Vector2 b) => (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));
}

public struct Quaternion
{
    public float x, y, z, w;

    public Quaternion(float x, float y, float z, float w) => (this.x, this.y, this.z, this.w) = (x, y, z, w);

    public static Quaternion identity => new Quaternion(0, 0, 0, 1);

    //degrees, turned about z first, then x, then y
    public static Quaternion Euler(Vector3 e) => Axis(0, 1, 0, e.y) * Axis(1, 0, 0, e.x) * Axis(0, 0, 1, e.z);

    static Quaternion Axis(float x, float y, float z, float degrees)
    {
        float s = (float)Math.Sin(degrees * Math.PI / 360);
        return new Quaternion(x * s, y * s, z * s, (float)Math.Cos(degrees * Math.PI / 360));
    }

    public static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);

    public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
        a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
        a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
        a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
        a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

    //v + w t + q x t, where t = 2 q x v
    public static Vector3 operator *(Quaternion q, Vector3 v)
    {
        var t = Cross(q, v) * 2;
        return v + t * q.w + Cross(q, t);
    }

    static Vector3 Cross(Quaternion a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
}

public static class Mathf
{
    public const float Rad2Deg = (float)(180 / Math.PI);
    public static float Abs(float f) => Math.Abs(f);
    public static float Atan2(float y, float x) => (float)Math.Atan2(y, x);
}

public static class Random
{
    static System.Random random = new();
    /// <summary>
    /// Unity's float Range can return max; here NextDouble stays below 1, so max is never returned.
    /// </summary>
    public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
}

public static class Time
{
    public static float deltaTime { get; internal set; }
}

public static class Input
{
    internal static bool[] held = new bool[3], last = new bool[3];
    public static Vector3 mousePosition { get; internal set; }

    //true in the one frame where the button went down or up
    public static bool GetMouseButtonDown(int button) => held[button] && !last[button];
    public static bool GetMouseButtonUp(int button) => !held[button] && last[button];
}

public class Object
{
    public virtual string name { get; set; }
    internal virtual bool alive => true;

    //false once destroyed
    public static implicit operator bool(Object o) => (object)o != null && o.alive;

    //a copy of the whole tree, put into the scene
    public static GameObject Instantiate(GameObject original) => Copy(original.transform, null).gameObject;

    static Transform Copy(Transform original, Transform parent)
    {
        var copy = new GameObject(original.name) { tag = original.tag };
        //all but the transform, which comes first
        foreach (var c in original.gameObject.components.Skip(1))
        {
            copy.Add(c.Clone());
        }
        var t = copy.transform;
        t.parent = parent;
        t.localPosition = original.localPosition;
        t.localRotation = original.localRotation;
        t.localScale = original.localScale;
        foreach (var child in original.children)
        {
            Copy(child, t);
        }
        return t;
    }

    //takes effect at the end of the frame
    public static void Destroy(GameObject obj) => EngineHost.doomed.Add(obj);

    public static T[] FindObjectsOfType<T>() where T : Component => EngineHost.scene.SelectMany(g => g.components.OfType<T>()).ToArray();
}

public class GameObject : Object
{
    public string tag = "Untagged";
    internal List<Component> components = new();
    internal bool destroyed;

    public GameObject(string name)
    {
        this.name = name;
        body = AddComponent<Transform>();
        EngineHost.scene.Add(this);
    }

    Transform body;
    //unity throws when a destroyed object is used
    public Transform transform => destroyed ? throw new InvalidOperationException() : body;
    internal override bool alive => !destroyed;
    public T AddComponent<T>() where T : Component, new() => (T)Add(new T());
    public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

    internal Component Add(Component c)
    {
        c.gameObject = this;
        components.Add(c);
        return c;
    }
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public string tag => gameObject.tag;
    public override string name => gameObject.name;
    internal override bool alive => gameObject;
    internal Component Clone() => (Component)MemberwiseClone();
    public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

    //on this object and all below it
    public T[] GetComponentsInChildren<T>() where T : Component => gameObject.components.OfType<T>().Concat(transform.children.SelectMany(c => c.GetComponentsInChildren<T>())).ToArray();
}

public class Transform : Component
{
    public Vector3 localPosition, localScale = new Vector3(1, 1, 1);
    public Quaternion localRotation = Quaternion.identity;
    internal List<Transform> children = new();
    Transform parentTransform;

    public Transform parent
    {
        get => parentTransform;
        // Unity's parent setter keeps the world position, rotation and scale by changing the local
        // ones; this stub keeps the local values, so the world ones move.
        set
        {
            parentTransform?.children.Remove(this);
            parentTransform = value;
            value?.children.Add(this);
        }
    }

    public Vector3 position
    {
        get => parent ? parent.ToWorld(localPosition) : localPosition;
        set => localPosition = parent ? parent.ToLocal(value) : value;
    }

    //a point of this transform's space in world space, and back
    Vector3 ToWorld(Vector3 p)
    {
        p = localPosition + localRotation * new Vector3(p.x * localScale.x, p.y * localScale.y, p.z * localScale.z);
        return parent ? parent.ToWorld(p) : p;
    }

    Vector3 ToLocal(Vector3 p)
    {
        p = Quaternion.Inverse(localRotation) * ((parent ? parent.ToLocal(p) : p) - localPosition);
        return new Vector3(p.x / localScale.x, p.y / localScale.y, p.z / localScale.z);
    }

    public Quaternion rotation
    {
        get => parent ? parent.rotation * localRotation : localRotation;
        set => localRotation = parent ? Quaternion.Inverse(parent.rotation) * value : value;
    }

    public Vector3 up => rotation * Vector3.up;
    /// <summary>
    /// Unity's Find also accepts a path such as "a/b"; this stub matches only a direct child with
    /// exactly that name.
    /// </summary>
    public Transform Find(string name) => children.FirstOrDefault(c => c.name == name);
}

public class Behaviour : Component
{
    public bool enabled = true;
}

public class MonoBehaviour : Behaviour
{
    internal bool started;

    //runs up to the first yield at once
    public void StartCoroutine(IEnumerator routine) => EngineHost.Resume(this, routine);
}

public class WaitForSeconds
{
    internal float seconds;

    public WaitForSeconds(float seconds)
    {
        this.seconds = seconds;
    }
}

public class Camera : Behaviour
{
    public static Camera main => FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.tag == "MainCamera");

    //a perspective projection on an 800 by 600 screen with a 60 degree field of view
    public Vector3 WorldToScreenPoint(Vector3 p)
    {
        p = Quaternion.Inverse(transform.rotation) * (p - transform.position);
        // Unity takes the field of view and the screen size from the camera's own settings; this
        // stub uses fixed values.
        float f = 300 / (float)Math.Tan(Math.PI / 6) / p.z;
        return new Vector3(400 + p.x * f, 300 + p.y * f, p.z);
    }
}

public class Canvas : Behaviour
{
}

//no animation is rebuilt
public class Animator : Behaviour
{
    public void SetTrigger(string name)
    {
    }
}

//a circle whose radius grows with the object's scale
public class Collider2D : Behaviour
{
    public bool isTrigger;
    internal float size => 0.5f * Math.Abs(transform.localScale.x);
}

public static class Resources
{
    public static T Load<T>(string path) where T : Object => EngineHost.prefabs.GetValueOrDefault(path) as T;
}

//not a unity type: what the host does
public static class EngineHost
{
    internal static List<GameObject> scene = new(), doomed = new();
    internal static Dictionary<string, GameObject> prefabs = new();
    static List<(MonoBehaviour owner, IEnumerator routine, double at)> waiting = new();
    static HashSet<(Collider2D, Collider2D)> touching = new();
    static double time;

    //empties the scene, for a host that builds it anew
    public static void Clear()
    {
        scene.Clear();
        doomed.Clear();
        prefabs.Clear();
        waiting.Clear();
        touching.Clear();
        Input.held = new bool[3];
        Input.last = new bool[3];
        Input.mousePosition = new Vector3();
    }

    //keeps the object and its children out of the scene, for Resources.Load
    public static void Prefab(GameObject prefab)
    {
        Leave(prefab);
        prefabs[prefab.name] = prefab;
    }

    //takes the object and everything below it out of the scene
    static Transform[] Leave(GameObject root)
    {
        var tree = root.transform.GetComponentsInChildren<Transform>();
        scene.RemoveAll(g => tree.Contains(g.transform));
        return tree;
    }

    //what the networking does for the player that belongs to this client
    public static void MakeLocalPlayer(GameObject player)
    {
        foreach (var b in player.components.OfType<NetworkBehaviour>())
        {
            b.isLocalPlayer = true;
            b.OnStartLocalPlayer();
        }
    }

    public static void MoveMouse(float x, float y) => Input.mousePosition = new Vector3(x, y, 0);
    public static void SetButton(int button, bool down) => Input.held[button] = down;

    //one frame in unity's order: start, update, coroutines, triggers, then destruction
    public static void Frame(float seconds)
    {
        time += seconds;
        Time.deltaTime = seconds;
        // Unlike Unity, this stub never sends Awake or OnEnable, so Start is the first message a
        // script receives.
        var scripts = scene.SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(s => s.enabled).ToList();
        foreach (var s in scripts.Where(s => !s.started))
        {
            s.started = true;
            Call(s, "Start");
        }
        foreach (var s in scripts)
        {
            Call(s, "Update");
        }
        //a small margin keeps float steps from missing their frame
        foreach (var w in waiting.Where(w => w.at <= time + 1e-6).ToList())
        {
            waiting.Remove(w);
            if (w.owner)
            {
                Resume(w.owner, w.routine);
            }
        }
        //tells both sides when two colliders, one a trigger, begin to overlap
        var colliders = Object.FindObjectsOfType<Collider2D>().Where(c => c.enabled).ToList();
        var now = new HashSet<(Collider2D, Collider2D)>();
        for (int i = 0; i < colliders.Count; i++)
        {
            var c = colliders[i];
            foreach (var other in colliders.Skip(i + 1))
            {
                // Unity sends trigger messages during its physics step, which runs before Update,
                // and only when one of the pair has a Rigidbody2D. This stub needs no body and
                // checks after Update and the coroutines.
                if ((c.isTrigger || other.isTrigger) && Vector2.Distance(c.transform.position, other.transform.position) < c.size + other.size && now.Add((c, other)) && !touching.Contains((c, other)))
                {
                    Send(c, other);
                    Send(other, c);
                }
            }
        }
        touching = now;
        foreach (var t in doomed.Where(g => g).SelectMany(g => Leave(g)))
        {
            t.gameObject.destroyed = true;
        }
        doomed.Clear();
        Input.last = (bool[])Input.held.Clone();
    }

    internal static void Resume(MonoBehaviour owner, IEnumerator routine)
    {
        if (routine.MoveNext())
        {
            // Unity resumes a routine that yields null on the next frame. Here any yielded value
            // other than WaitForSeconds is due at once, so a routine started during Update resumes
            // again in the same frame.
            waiting.Add((owner, routine, time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
        }
    }

    //no message reaches a script before its start
    static void Send(Collider2D to, Collider2D other)
    {
        foreach (var s in to.gameObject.components.OfType<MonoBehaviour>().Where(s => s.started))
        {
            Call(s, "OnTriggerEnter2D", other);
        }
    }

    static void Call(MonoBehaviour s, string message, params object[] args)
    {
        s.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(s, BindingFlags.DoNotWrapExceptions, null, args, null);
    }
}
