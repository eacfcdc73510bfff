// Stand-in for the Unity engine (UnityEngine): only the members that the scripts and the start call.
// Objects, components, the MonoBehaviour life cycle, coroutines and a clock the host moves; nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

#pragma warning disable 660, 661
namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        static bool Alive(Object o) => o is not null && !o.destroyed;
        public static bool operator ==(Object a, Object b) => Alive(a) || Alive(b) ? ReferenceEquals(a, b) : true;
        public static bool operator !=(Object a, Object b) => !(a == b);

        public static T FindObjectOfType<T>() => GameObject.all.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<T>()).FirstOrDefault(c => c != null);

        /// <summary>
        /// Takes effect at once and calls neither OnDisable nor OnDestroy, unlike Unity, which
        /// destroys after the current Update loop and calls both.
        /// </summary>
        public static void Destroy(Object o)
        {
            if (o is GameObject g)
            {
                foreach (GameObject d in g.Tree())
                {
                    d.destroyed = true;
                    d.comps.ForEach(c => c.destroyed = true);
                    GameObject.all.Remove(d);
                }
                g.transform.parent?.children.Remove(g.transform);
            }
            else if (o is Component c)
            {
                c.destroyed = true;
                c.gameObject.comps.Remove(c);
            }
        }

        public static GameObject Instantiate(GameObject original)
        {
            Dictionary<Object, Object> map = new();
            GameObject clone = Copy(original, null, map);
            foreach (Component c in map.Values.OfType<Component>().ToList())
            {
                for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        object v = f.GetValue(c);
                        if (v is Mesh m && !map.ContainsKey(m)) map[m] = (Mesh)m.MemberwiseClone();
                        f.SetValue(c, v is UnityEvent ? new UnityEvent() : v is Object o && map.TryGetValue(o, out Object copy) ? copy : v);
                    }
                }
            }
            clone.Wake();
            return clone;
        }

        static GameObject Copy(GameObject o, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject g = (GameObject)o.MemberwiseClone();
            GameObject.all.Add(g);
            map[o] = g;
            g.comps = o.comps.Select(c =>
            {
                Component n = (Component)c.MemberwiseClone();
                n.gameObject = g;
                n.awoken = n.live = false;
                map[c] = n;
                return n;
            }).ToList();
            g.transform = (Transform)map[o.transform];
            g.transform.children = new();
            g.transform.parentTransform = parent;
            parent?.children.Add(g.transform);
            o.transform.children.ForEach(t => Copy(t.gameObject, g.transform, map));
            return g;
        }
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> all = new();
        internal List<Component> comps = new();
        public string name;
        public Transform transform;
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => !destroyed && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public GameObject(string name, params Type[] types)
        {
            this.name = name;
            all.Add(this);
            transform = (Transform)Activator.CreateInstance(types.Contains(typeof(RectTransform)) ? typeof(RectTransform) : typeof(Transform));
            transform.gameObject = this;
            comps.Add(transform);
            foreach (Type t in types.Where(t => t != typeof(RectTransform))) AddComponent(t);
        }

        public T GetComponent<T>() => comps.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            comps.Add(c);
            Wake();
            return c;
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
            Wake();
        }

        public void SendMessage(string methodName) => comps.ToList().ForEach(c => c.Call(methodName));

        internal IEnumerable<GameObject> Tree() => transform.children.SelectMany(t => t.gameObject.Tree()).Prepend(this).ToList();

        // Runs Awake once, OnEnable at each activation and Start once, as Unity does, for this object and its children.
        internal void Wake()
        {
            foreach (GameObject g in Tree())
            {
                bool on = g.activeInHierarchy;
                foreach (Component c in g.comps.ToList())
                {
                    bool first = !c.awoken;
                    if (on && !c.live)
                    {
                        c.live = c.awoken = true;
                        if (first) c.Call("Awake");
                        c.Call("OnEnable");
                        // Start runs straight after OnEnable here, unlike Unity, which delays it
                        // until just before the object's first Update.
                        if (first) c.Call("Start");
                    }
                    // Turning an object off calls no OnDisable here, unlike Unity.
                    c.live = on;
                }
            }
        }
    }

    public class Component : Object
    {
        internal bool awoken, live;
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal void Call(string method) => GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field: setting it calls neither OnEnable nor OnDisable, unlike Unity.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>
        /// Returns nothing, unlike Unity's Coroutine, and the routine goes on after its object is
        /// deactivated, whereas Unity stops it.
        /// </summary>
        public void StartCoroutine(IEnumerator routine) => Time.Run(this, routine);
    }

    public class Transform : Component
    {
        internal List<Transform> children = new();
        internal Transform parentTransform;
        /// <summary>
        /// Separate plain fields, unlike Unity, where position, localPosition and eulerAngles are
        /// views of one transform and change together.
        /// </summary>
        public Vector3 position, localPosition, eulerAngles;
        public Vector3 localScale = Vector3.one;

        public Transform parent { get => parentTransform; set => SetParent(value); }

        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];

        public void SetParent(Transform p)
        {
            parentTransform?.children.Remove(this);
            parentTransform = p;
            p?.children.Add(this);
            gameObject.Wake();
        }

        public void RotateAround(Vector3 axis, float angle) => eulerAngles += axis * (angle * Mathf.Rad2Deg);
    }

    public class RectTransform : Transform
    {
        public Vector2 offsetMin, offsetMax;
    }

    public class WaitForSeconds
    {
        public readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    // The clock moves only when the host calls Advance, which resumes each coroutine that is due, in time order.
    public static class Time
    {
        public static float time;
        static readonly List<(float due, MonoBehaviour owner, IEnumerator routine)> waiting = new();

        internal static void Run(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext()) waiting.Add((time + (routine.Current is WaitForSeconds w ? w.seconds : 0f), owner, routine));
        }

        public static void Advance(float seconds)
        {
            float end = time + seconds;
            while (waiting.Count > 0 && waiting.Min(w => w.due) <= end + 0.0001f)
            {
                var next = waiting.OrderBy(w => w.due).First();
                waiting.Remove(next);
                time = Math.Max(time, next.due);
                if (next.owner != null) Run(next.owner, next.routine);
            }
            time = end;
        }
    }

    public class TextAsset : Object
    {
        public byte[] bytes;
    }

    public static class Resources
    {
        /// <summary>
        /// Finds only a .json file in a Resources folder beside the program and returns it as a
        /// TextAsset, so any other T gives null; Unity also loads other files and asset types.
        /// </summary>
        public static T Load<T>(string path) where T : Object
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
            return File.Exists(file) ? new TextAsset { bytes = File.ReadAllBytes(file) } as T : null;
        }
    }

    // Kept in memory for the run.
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> prefs = new();

        static T Get<T>(string key, T none) => prefs.TryGetValue(key, out object v) ? (T)v : none;
        public static bool HasKey(string key) => prefs.ContainsKey(key);
        public static string GetString(string key) => Get(key, "");
        public static int GetInt(string key) => Get(key, 0);
        public static float GetFloat(string key) => Get(key, 0f);
        public static void SetString(string key, string value) => prefs[key] = value;
        public static void SetInt(string key, int value) => prefs[key] = value;
        public static void SetFloat(string key, float value) => prefs[key] = value;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    // The mouse's stand-in: the host sets an axis, GetAxis reads it.
    public static class Input
    {
        public static readonly Dictionary<string, float> axes = new();

        /// <summary>
        /// An axis that was never set gives 0 here, unlike Unity, which throws for an axis not set
        /// up in its input settings.
        /// </summary>
        public static float GetAxis(string name) => axes.TryGetValue(name, out float v) ? v : 0f;
    }

    public struct Vector2
    {
        public float x, y;
        public static readonly Vector2 zero;
    }

    public struct Vector3
    {
        public float x, y, z;
        public static readonly Vector3 zero, one = new Vector3(1, 1, 1), up = new Vector3(0, 1, 0), right = new Vector3(1, 0, 0);

        public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator *(Vector3 a, float f) => new Vector3(a.x * f, a.y * f, a.z * f);
    }

    public static class Mathf
    {
        public const float PI = (float)Math.PI, Deg2Rad = PI / 180f, Rad2Deg = 180f / PI;

        public static float Sin(float f) => (float)Math.Sin(f);
        public static float Cos(float f) => (float)Math.Cos(f);
    }

    public enum MeshTopology { Lines }

    public class Mesh : Object
    {
        public Vector3[] vertices = new Vector3[0];
        /// <summary>
        /// No check that the indices fit the vertices, unlike Unity's triangles setter.
        /// </summary>
        public int[] triangles = new int[0];
        int[] indices = new int[0];

        public void Clear()
        {
            vertices = new Vector3[0];
            triangles = indices = new int[0];
        }

        /// <summary>
        /// Empty: computes no normals, unlike Unity.
        /// </summary>
        public void RecalculateNormals() { }
        public void SetIndices(int[] indices, MeshTopology topology, int submesh) => this.indices = indices;
        public int[] GetIndices(int submesh) => indices;
    }

    public class MeshFilter : Component
    {
        Mesh own;
        public Mesh mesh => own ??= new Mesh();
    }

    public class MeshRenderer : Component
    {
        public Material material;
    }

    public class MeshCollider : Component
    {
        public Mesh sharedMesh;
    }

    public class Material : Object { }
    public class Texture : Object { }
    public enum RenderTextureFormat { ARGB32 }

    public class RenderTexture : Texture
    {
        public RenderTexture(int width, int height, int depth, RenderTextureFormat format) { }
    }

    public class Camera : Behaviour
    {
        public RenderTexture targetTexture;
    }

    public class SerializeField : Attribute { }

    /// <summary>
    /// Only a marker: AddComponent here never adds the listed components, unlike Unity.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public RequireComponent(params Type[] types) { }
    }
}
