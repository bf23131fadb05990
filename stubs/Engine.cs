// Stand-in for Unity (UnityEngine), not the real engine: only the members that the game's scripts,
// the example host and the tests call, with a plain player loop and scene loading for the host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool dying, destroyed;
        internal bool gone => dying || destroyed;

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => o != null;
        public override bool Equals(object o) => ReferenceEquals(this, o);
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>
        /// Copies the object and its components; references to the original's own parts point at the
        /// clone's, assets stay shared, lists and arrays are copied. The clone wakes at once.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            // The clone keeps the original's name, whereas Unity appends "(Clone)".
            var clone = new GameObject(original.name) { tag = original.tag };
            var map = new Dictionary<Object, Object> { [original] = clone, [original.transform] = clone.transform };
            foreach (var c in original.components.Skip(1))
            {
                var copy = (Component)c.MemberwiseClone();
                map[c] = copy;
                clone.components.Add(copy);
            }
            foreach (var c in clone.components.Skip(1))
            {
                for (var t = c.GetType(); t != null; t = t.BaseType)
                {
                    // Every field is carried over here, private and unserialized ones too, whereas
                    // Unity's Instantiate copies only what it serializes.
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        var value = f.GetValue(c);
                        if (value is Object o && map.TryGetValue(o, out var mapped))
                        {
                            f.SetValue(c, mapped);
                        }
                        else if (value is ICollection)
                        {
                            f.SetValue(c, value is Array array ? array.Clone() : Activator.CreateInstance(f.FieldType, value));
                        }
                    }
                }
            }
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            foreach (var mb in clone.components.OfType<MonoBehaviour>().ToArray())
            {
                mb.Wake();
            }
            return clone;
        }

        /// <summary>Takes effect at the end of the frame; from now on the object gets no calls.</summary>
        public static void Destroy(Object obj)
        {
            obj.dying = true;
            if (obj is GameObject go)
            {
                go.components.ForEach(c => c.dying = true);
            }
            Host.doomed.Add(obj);
        }

        /// <summary>
        /// The cast throws when a component is passed, whereas Unity accepts a component and keeps
        /// its game object.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) => ((GameObject)target).kept = true;

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();

        public static T[] FindObjectsOfType<T>() where T : Object => GameObject.scene.SelectMany(g => g.components).OfType<T>().ToArray();
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;
        public string tag = "Untagged";

        public GameObject(string name) : this(name, true)
        {
        }
        internal GameObject(string name, bool live)
        {
            this.name = name;
            AddComponent<Transform>();
            if (live)
            {
                scene.Add(this);
            }
        }

        public Transform transform => (Transform)components[0];
        public bool CompareTag(string tag) => this.tag == tag;

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        /// <summary>The stand-in has no hierarchy, so only the object itself is searched.</summary>
        public T GetComponentInChildren<T>() => GetComponent<T>();

        public void SendMessage(string methodName)
        {
            // No receiver is not reported here, whereas Unity's SendMessage by default logs an
            // error when no method takes the message.
            foreach (var mb in components.OfType<MonoBehaviour>().Where(mb => !mb.gone).ToArray())
            {
                mb.Call(methodName);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        private bool on = true;
        public bool enabled
        {
            get => on;
            set
            {
                if (on != value && this is MonoBehaviour mb && mb.awake && !gone)
                {
                    mb.Call(value ? "OnEnable" : "OnDisable");
                }
                on = value;
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awake, started;

        internal void Call(string method, params object[] args)
        {
            GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
        }
        internal void Wake()
        {
            awake = true;
            Call("Awake");
            if (enabled && !gone)
            {
                Call("OnEnable");
            }
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 forward
        {
            get => rotation * Vector3.forward;
            set => rotation = Quaternion.LookRotation(value);
        }
    }

    public class ScriptableObject : Object
    {
    }

    public class SerializeField : Attribute
    {
    }
    public class HideInInspector : Attribute
    {
    }
    public class SpaceAttribute : Attribute
    {
    }
    public class CreateAssetMenuAttribute : Attribute
    {
        public string menuName;
    }
    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max)
        {
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Random
    {
        private static System.Random random = new System.Random();
        public static void InitState(int seed) => random = new System.Random(seed);
        public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);
    }

    /// <summary>
    /// For the host program (the example and the tests), in place of Unity's player loop and the
    /// scene and prefab files: Scenes builds each scene by build index.
    /// </summary>
    public static class Host
    {
        public const float FixedDeltaTime = 0.02f;
        public static Action[] Scenes = new Action[0];
        /// <summary>Every AudioSource that started playing; the host reads and clears it.</summary>
        public static readonly List<AudioSource> Played = new List<AudioSource>();
        internal static readonly List<Object> doomed = new List<Object>();
        private static readonly HashSet<(SphereCollider, SphereCollider)> contacts = new HashSet<(SphereCollider, SphereCollider)>();

        /// <summary>A game object kept out of the scene: never found, never called.</summary>
        public static GameObject Prefab(string name) => new GameObject(name, false);

        /// <summary>Sets a field, private ones too, as a scene file would.</summary>
        public static void Set(object target, string field, object value)
        {
            FieldInfo found = null;
            for (var type = target.GetType(); found == null; type = type.BaseType)
            {
                found = type.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            }
            found.SetValue(target, value);
        }

        /// <summary>Runs one frame in Unity's order; true when it loaded a scene.</summary>
        public static bool Frame()
        {
            bool loaded = SceneManager.pending >= 0;
            if (loaded)
            {
                GameObject.scene.Where(g => !g.kept).ToList().ForEach(Kill);
                contacts.Clear();
                SceneManager.active = SceneManager.pending;
                SceneManager.pending = -1;
                Scenes[SceneManager.active]();
            }
            Each(mb => !mb.awake, mb => mb.Wake());
            Each(mb => !mb.started && mb.enabled, mb =>
            {
                mb.started = true;
                mb.Call("Start");
            });
            // Exactly one fixed step runs per frame, whereas Unity runs as many fixed steps as the
            // elapsed time calls for, possibly none.
            Each(mb => mb.started && mb.enabled, mb => mb.Call("FixedUpdate"));
            Physics();
            Each(mb => mb.started && mb.enabled, mb => mb.Call("Update"));
            doomed.ToList().ForEach(Kill);
            doomed.Clear();
            return loaded;
        }

        /// <summary>Destroys everything, kept objects too, and clears held input: a fresh start.</summary>
        public static void Unload()
        {
            GameObject.scene.ToList().ForEach(Kill);
            doomed.Clear();
            contacts.Clear();
            Played.Clear();
            Device.held.Clear();
            SceneManager.active = 0;
            SceneManager.pending = -1;
        }

        private static void Each(Func<MonoBehaviour, bool> due, Action<MonoBehaviour> call)
        {
            for (int i = 0; i < GameObject.scene.Count; i++)
            {
                foreach (var mb in GameObject.scene[i].components.OfType<MonoBehaviour>().ToArray())
                {
                    if (!mb.gone && due(mb))
                    {
                        call(mb);
                    }
                }
            }
        }

        private static void Kill(Object obj)
        {
            if (obj.destroyed)
            {
                return;
            }
            var go = obj as GameObject;
            foreach (var c in go != null ? go.components.ToArray() : new[] { (Component)obj })
            {
                if (c is MonoBehaviour mb && mb.awake && mb.enabled)
                {
                    // Only OnDisable is called: OnDestroy, which Unity calls on destroyed scripts,
                    // is never sent here.
                    mb.Call("OnDisable");
                }
                c.destroyed = true;
                if (go == null)
                {
                    c.gameObject.components.Remove(c);
                }
            }
            if (go != null)
            {
                go.destroyed = true;
                GameObject.scene.Remove(go);
            }
        }

        /// <summary>
        /// Moves each Rigidbody one fixed step (force over mass, then drag), then sends
        /// OnCollisionEnter to both objects when two spheres first touch along their paths.
        /// </summary>
        private static void Physics()
        {
            var start = new Dictionary<Transform, Vector3>();
            foreach (var rb in Object.FindObjectsOfType<Rigidbody>().Where(r => !r.gone))
            {
                start[rb.transform] = rb.transform.position;
                rb.velocity = (rb.velocity + rb.force * (FixedDeltaTime / rb.mass)) * Math.Max(0, 1 - rb.drag * FixedDeltaTime);
                rb.force = Vector3.zero;
                rb.transform.position = rb.transform.position + rb.velocity * FixedDeltaTime;
            }
            var spheres = Object.FindObjectsOfType<SphereCollider>();
            for (int i = 0; i < spheres.Length; i++)
            {
                for (int j = i + 1; j < spheres.Length; j++)
                {
                    SphereCollider a = spheres[i], b = spheres[j];
                    if (a.gone || b.gone || !start.ContainsKey(a.transform) && !start.ContainsKey(b.transform))
                    {
                        continue;
                    }
                    Vector3 a0 = start.GetValueOrDefault(a.transform, a.transform.position), b0 = start.GetValueOrDefault(b.transform, b.transform.position);
                    Vector3 gap = a0 - b0, move = (a.transform.position - a0) - (b.transform.position - b0);
                    float moved = Vector3.Dot(move, move), along = moved > 0 ? Math.Clamp(-Vector3.Dot(gap, move) / moved, 0, 1) : 0;
                    if ((gap + move * along).magnitude > a.radius + b.radius)
                    {
                        contacts.Remove((a, b));
                    }
                    else if (contacts.Add((a, b)))
                    {
                        Hit(a, b);
                        Hit(b, a);
                    }
                }
            }
        }

        private static void Hit(Component self, Component other)
        {
            foreach (var mb in self.gameObject.components.OfType<MonoBehaviour>().ToArray())
            {
                if (!mb.gone)
                {
                    mb.Call("OnCollisionEnter", new Collision { gameObject = other.gameObject });
                }
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    public static class SceneManager
    {
        internal static int active, pending = -1;

        public static Scene GetActiveScene() => new Scene { buildIndex = active };

        /// <summary>Loads at the start of the next frame; an index outside the build is refused.</summary>
        public static void LoadScene(int sceneBuildIndex)
        {
            if (sceneBuildIndex < 0 || sceneBuildIndex >= Host.Scenes.Length)
            {
                Debug.Log($"Scene {sceneBuildIndex} couldn't be loaded: it is not in the build");
                return;
            }
            pending = sceneBuildIndex;
        }
    }
}
