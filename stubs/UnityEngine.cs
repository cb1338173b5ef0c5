// A plain stand-in for the Unity engine: what the scripts and the example call, and the frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using N = System.Numerics;

namespace UnityEngine;

public class Object
{
    public string name;

    /// <summary>
    /// Unlike Unity, the clone keeps the original's name without adding "(Clone)", only a
    /// GameObject can be copied, and components are cloned member by member, so their references
    /// still point into the original.
    /// </summary>
    public static T Instantiate<T>(T original) where T : Object => (T)(Object)Copy(original as GameObject, null);

    public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
    {
        GameObject go = Copy(original as GameObject, parent);
        go.transform.position = position;
        go.transform.rotation = rotation;
        return (T)(Object)go;
    }

    static GameObject Copy(GameObject original, Transform parent)
    {
        GameObject go = new GameObject(original.name) { tag = original.tag };
        go.SetActive(original.activeSelf);
        go.transform.parent = parent;
        go.transform.localPosition = original.transform.localPosition;
        go.transform.localRotation = original.transform.localRotation;
        foreach (Component c in original.components.Skip(1))
        {
            Component copy = (Component)c.MemberwiseClone();
            copy.gameObject = go;
            go.components.Add(copy);
        }
        foreach (Transform child in original.transform)
        {
            Copy(child.gameObject, go.transform);
        }
        return go;
    }

    /// <summary>
    /// Only GameObjects can be passed here; Unity's Destroy also accepts a component.
    /// </summary>
    public static void Destroy(Object obj) => Host.destroyed.Add((GameObject)obj);
    public static T[] FindObjectsOfType<T>() where T : Object => Host.Live<T>().ToArray();
}

public class GameObject : Object
{
    public string tag = "Untagged";
    public Transform transform;
    internal List<Component> components = new();

    public GameObject(string name)
    {
        this.name = name;
        transform = AddComponent<Transform>();
        Host.objects.Add(this);
    }

    public bool activeSelf { get; private set; } = true;
    public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

    /// <summary>
    /// Only the flag changes; Unity would also call OnEnable or OnDisable.
    /// </summary>
    public void SetActive(bool value) => activeSelf = value;

    public T AddComponent<T>() where T : Component, new()
    {
        T c = new T { gameObject = this };
        components.Add(c);
        return c;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
}

public class Component : Object
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
    public string tag { get => gameObject.tag; set => gameObject.tag = value; }

    public T GetComponent<T>() => gameObject.GetComponent<T>();

    /// <summary>
    /// Inactive children are searched too, whereas Unity's default skips them.
    /// </summary>
    public T GetComponentInChildren<T>() where T : class
        => GetComponent<T>() ?? transform.Cast<Transform>().Select(c => c.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);
}

public class Behaviour : Component
{
    public bool enabled = true;
}

public class MonoBehaviour : Behaviour
{
    public void StartCoroutine(IEnumerator routine) => Host.Resume(routine);
}

public class WaitForSeconds
{
    internal float seconds;

    public WaitForSeconds(float seconds) => this.seconds = seconds;
}

public class Transform : Component, IEnumerable
{
    public Vector3 localPosition;
    public Quaternion localRotation = Quaternion.identity;
    Transform up;
    List<Transform> children = new();

    public Vector3 position
    {
        get => up == null ? localPosition : up.position + up.rotation * localPosition;
        set => localPosition = up == null ? value : Quaternion.Inverse(up.rotation) * (value - up.position);
    }

    public Quaternion rotation
    {
        get => up == null ? localRotation : up.rotation * localRotation;
        set => localRotation = up == null ? value : Quaternion.Inverse(up.rotation) * value;
    }

    public Vector3 right => rotation * new Vector3(1, 0, 0);
    public int childCount => children.Count;

    public Transform parent
    {
        get => up;
        set
        {
            Vector3 p = position;
            Quaternion r = rotation;
            up?.children.Remove(this);
            up = value;
            up?.children.Add(this);
            position = p;
            rotation = r;
        }
    }

    public Transform GetChild(int index) => children[index];
    public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
}

public struct Vector3
{
    public float x, y, z;

    public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);

    public static readonly Vector3 zero;
    /// <summary>
    /// Any index other than 0 or 1 gives z here; Unity throws for an index outside 0 to 2.
    /// </summary>
    public float this[int i] => i == 0 ? x : i == 1 ? y : z;
    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

    public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
    {
        Vector3 d = target - current;
        float length = (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
        return length <= maxDistanceDelta ? target : current + d * (maxDistanceDelta / length);
    }

    public override string ToString() => $"({x:F1}, {y:F1}, {z:F1})";
}

public struct Quaternion
{
    N.Quaternion q;

    Quaternion(N.Quaternion q) => this.q = q;

    public static Quaternion identity => new Quaternion(N.Quaternion.Identity);
    public static Quaternion Euler(Vector3 euler) => Euler(euler.x, euler.y, euler.z);
    public static Quaternion Euler(float x, float y, float z) => new Quaternion(N.Quaternion.CreateFromYawPitchRoll(y / 57.29578f, x / 57.29578f, z / 57.29578f));
    public static Quaternion Inverse(Quaternion a) => new Quaternion(N.Quaternion.Inverse(a.q));
    public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(a.q * b.q);

    public static Vector3 operator *(Quaternion a, Vector3 v)
    {
        N.Vector3 r = N.Vector3.Transform(new N.Vector3(v.x, v.y, v.z), a.q);
        return new Vector3(r.X, r.Y, r.Z);
    }

    static float Degrees(double radians) => (float)((radians * 57.29578 % 360 + 360) % 360);

    public Vector3 eulerAngles => new Vector3(
        Degrees(Math.Asin(Math.Clamp(2 * (q.W * q.X - q.Y * q.Z), -1, 1))),
        Degrees(Math.Atan2(2 * (q.X * q.Z + q.W * q.Y), 1 - 2 * (q.X * q.X + q.Y * q.Y))),
        Degrees(Math.Atan2(2 * (q.X * q.Y + q.W * q.Z), 1 - 2 * (q.X * q.X + q.Z * q.Z))));
}

public static class Time
{
    public static float timeScale = 1, deltaTime, time;
}

public static class Random
{
    static System.Random random = new();

    public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);

    /// <summary>
    /// Picking two random angles crowds the points toward the poles, whereas Unity spreads them
    /// evenly over the sphere.
    /// </summary>
    public static Vector3 onUnitSphere => Quaternion.Euler(Range(0, 360), Range(0, 360), 0) * new Vector3(0, 0, 1);
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
}

public static class Application
{
    public static void Quit() => Host.quit = true;
}

public enum KeyCode
{
    Space
}

public static class Input
{
    public static Vector3 mousePosition;
    public static bool GetKey(string name) => Host.keys.Contains(name);
    public static bool GetKeyDown(string name) => GetKey(name) && !Host.lastKeys.Contains(name);
    public static bool GetKeyDown(KeyCode key) => GetKeyDown(key.ToString().ToLower());
    public static bool GetMouseButtonDown(int button) => button == 0 && Host.clicked;
}

public class Collider : Component
{
    public bool isTrigger;
    public Vector3 size = new Vector3(1, 1, 1);
}

public class Collision
{
    public GameObject gameObject;
}

public struct Ray
{
    public Vector3 origin, direction;
}

public struct RaycastHit
{
    public Collider collider;
}

public static class Physics
{
    static HashSet<(Collider, Collider)> touching = new(), ignored = new();

    public static void IgnoreCollision(Collider a, Collider b)
    {
        ignored.Add((a, b));
        ignored.Add((b, a));
    }

    public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
    {
        hit = default;
        foreach (Collider c in Host.Live<Collider>())
        {
            float near = 0, far = maxDistance;
            for (int i = 0; i < 3; i++)
            {
                float low = (c.transform.position - c.size * 0.5f)[i] - ray.origin[i], high = low + c.size[i];
                float d = ray.direction[i] == 0 ? 1e-9f : ray.direction[i];
                near = Math.Max(near, Math.Min(low / d, high / d));
                far = Math.Min(far, Math.Max(low / d, high / d));
            }
            if (near <= far)
            {
                maxDistance = near;
                hit.collider = c;
            }
        }
        return hit.collider != null;
    }

    internal static void Step()
    {
        List<Collider> all = Host.Live<Collider>();
        HashSet<(Collider, Collider)> now = new();
        foreach (Collider a in all)
        {
            foreach (Collider b in all.Skip(all.IndexOf(a) + 1))
            {
                Vector3 d = a.transform.position - b.transform.position, reach = (a.size + b.size) * 0.5f;
                // Every overlapping pair gets an enter message with no Rigidbody needed, unlike
                // Unity, and no stay or exit messages ever follow.
                if (a.gameObject != b.gameObject && Math.Abs(d.x) < reach.x && Math.Abs(d.y) < reach.y && Math.Abs(d.z) < reach.z
                    && !ignored.Contains((a, b)) && now.Add((a, b)) && !touching.Contains((a, b)))
                {
                    Touch(a, b);
                    Touch(b, a);
                }
            }
        }
        touching = now;
    }

    static void Touch(Collider a, Collider b)
    {
        bool trigger = a.isTrigger || b.isTrigger;
        foreach (Behaviour script in a.gameObject.components.OfType<Behaviour>().ToList())
        {
            Host.Send(script, trigger ? "OnTriggerEnter" : "OnCollisionEnter", trigger ? b : new Collision { gameObject = b.gameObject });
        }
    }
}

public class Rigidbody : Component
{
    public bool isKinematic;
    public Vector3 velocity;

    /// <summary>
    /// The force is added straight to velocity, ignoring mass and frame time, and no gravity is
    /// ever applied; Unity's default force mode scales by time and mass.
    /// </summary>
    public void AddRelativeForce(Vector3 force) => velocity += transform.rotation * force;
}

public class Camera : Behaviour
{
    public static Camera main => Host.Live<Camera>().FirstOrDefault(c => c.tag == "MainCamera");

    /// <summary>
    /// The point shifts the ray's origin in world units and the direction stays fixed, unlike
    /// Unity's perspective projection of pixel coordinates.
    /// </summary>
    public Ray ScreenPointToRay(Vector3 point)
        => new Ray { origin = transform.position + transform.rotation * new Vector3(point.x, point.y, 0), direction = transform.rotation * new Vector3(0, 0, 1) };
}

public class AudioSource : Behaviour
{
    public bool playOnAwake;
    float end;
    public bool isPlaying => Time.time < end;

    /// <summary>
    /// A source counts as playing for one second after Play whatever its clip, unlike Unity.
    /// </summary>
    public void Play() => end = Time.time + 1;

    void Awake()
    {
        if (playOnAwake)
        {
            Play();
        }
    }
}

public class Animator : Behaviour
{
    public string trigger;

    public void SetTrigger(string name) => trigger = name;
}

public class Material : Object
{
}

public class Renderer : Component
{
    public Material material;
}

public class ParticleSystem : Component
{
    public bool isPlaying;

    public void Play() => isPlaying = true;
}

public static class Resources
{
    internal static Dictionary<string, Object> assets = new();

    public static Object Load(string path) => assets.GetValueOrDefault(path);
    public static T Load<T>(string path) where T : Object => Load(path) as T;
}

public static class Host
{
    public static List<string> scenes = new();
    public static Action<int> build;
    public static bool quit;
    internal static HashSet<string> keys = new(), lastKeys = keys;
    internal static bool clicked;
    internal static int scene, next = -1;
    internal static List<GameObject> objects = new();
    internal static HashSet<GameObject> destroyed = new();
    static HashSet<Behaviour> woke = new(), started = new();
    static List<(float at, IEnumerator routine)> routines = new();

    public static void Asset(string path, GameObject asset)
    {
        Resources.assets[path] = asset;
        Drop(asset);
    }

    public static void Load(int index)
    {
        objects.Clear();
        routines.Clear();
        woke.Clear();
        started.Clear();
        scene = index;
        next = -1;
        build(index);
    }

    public static void Frame(float seconds, IEnumerable<string> down, Vector3? click)
    {
        lastKeys = keys;
        keys = new HashSet<string>(down);
        clicked = click.HasValue;
        Input.mousePosition = click ?? Input.mousePosition;
        Time.deltaTime = seconds * Time.timeScale;
        Time.time += Time.deltaTime;
        List<Behaviour> live = Live<Behaviour>();
        // Objects created during a frame first get Awake at the start of the next frame, not at
        // creation as in Unity.
        foreach (Behaviour b in live.Where(b => woke.Add(b)))
        {
            Send(b, "Awake");
        }
        foreach (Behaviour b in live.Where(b => b.enabled && started.Add(b)))
        {
            Send(b, "Start");
        }
        foreach (Behaviour b in live.Where(b => b.enabled && started.Contains(b) && b.gameObject.activeInHierarchy))
        {
            Send(b, "Update");
        }
        // Coroutines keep running after their object is deactivated or destroyed; Unity stops
        // them.
        foreach (var due in routines.Where(r => r.at <= Time.time).ToList())
        {
            routines.Remove(due);
            Resume(due.routine);
        }
        foreach (Rigidbody body in Live<Rigidbody>().Where(body => !body.isKinematic))
        {
            body.transform.position += body.velocity * Time.deltaTime;
        }
        Physics.Step();
        foreach (GameObject go in destroyed)
        {
            Drop(go);
        }
        destroyed.Clear();
        if (next >= 0)
        {
            Load(next);
        }
    }

    internal static void Resume(IEnumerator routine)
    {
        if (routine.MoveNext())
        {
            routines.Add((Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0), routine));
        }
    }

    internal static List<T> Live<T>() => objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToList();

    internal static void Send(Behaviour b, string message, object arg = null)
    {
        MethodInfo m = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        m?.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { arg });
    }

    static void Drop(GameObject go)
    {
        objects.Remove(go);
        foreach (Transform child in go.transform)
        {
            Drop(child.gameObject);
        }
    }
}
