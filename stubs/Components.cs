// Stand-in for Unity's components and assets (UnityEngine, UnityEngine.UI, UnityEngine.Rendering)
// and for TextMesh Pro (TMPro): not the real thing. No rendering or sound output: fields only.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public float mass = 1;
        public float drag;
        public Vector3 velocity;
        internal Vector3 force;

        public void AddForce(Vector3 force) => this.force = this.force + force;
    }

    public class Collision
    {
        public GameObject gameObject { get; internal set; }
    }

    public class SphereCollider : Component
    {
        public float radius = 0.5f;
    }

    /// <summary>
    /// Holds the parameters; a trigger reads true until reset or used. SetEvent stands in for a
    /// clip's animation event: setting that trigger uses it and sends the method to this object.
    /// </summary>
    public class Animator : Behaviour
    {
        private readonly Dictionary<string, bool> parameters = new Dictionary<string, bool>();
        private readonly Dictionary<string, string> events = new Dictionary<string, string>();

        public void SetEvent(string trigger, string methodName) => events[trigger] = methodName;

        public void SetTrigger(string name)
        {
            parameters[name] = !events.TryGetValue(name, out var method);
            if (method != null)
            {
                gameObject.SendMessage(method);
            }
        }
        public void ResetTrigger(string name) => parameters[name] = false;
        public void SetBool(string name, bool value) => parameters[name] = value;
        public bool GetBool(string name) => parameters.GetValueOrDefault(name);
    }

    public class Renderer : Component
    {
        public Material material;
    }
    public class MeshRenderer : Renderer
    {
    }
    public class MeshFilter : Component
    {
        public Mesh mesh;
    }
    public class Mesh : Object
    {
    }
    public class Material : Object
    {
        public Color color;
    }
    public class Sprite : Object
    {
    }

    public class Canvas : Behaviour
    {
        public Camera worldCamera;
    }

    public class Camera : Behaviour
    {
        public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.gameObject.CompareTag("MainCamera"));
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1;
        public AudioClip clip;
        public bool playOnAwake = true;
        public bool mute;
        public bool isPlaying;

        public void Play()
        {
            isPlaying = true;
            Host.Played.Add(this);
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Color color;
        public Sprite sprite;
    }
}

namespace UnityEngine.Rendering
{
    /// <summary>Only here so that the namespace exists; the scripts name no type of it.</summary>
    public enum ShadowCastingMode
    {
        Off,
        On
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Behaviour
    {
        public string text;
    }
}
