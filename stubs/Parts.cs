// A plain stand-in for the Unity engine, not Unity: animator, sound, meshes, materials, joints,
// UI and TextMeshPro parts that hold their values. Nothing is rendered or heard.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Mesh : Object { }
    public class Sprite : Object { }

    public class Material : Object
    {
        public Color color = Color.white;
        public Material() { }
        public Material(Material source) { name = source.name; color = source.color; }
    }

    public class MeshFilter : Component { public Mesh mesh; }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material sharedMaterial;
        [System.NonSerialized] private bool ownMaterial;
        // As in Unity, reading material gives this renderer its own copy of the shared one.
        public Material material
        {
            get { if (!ownMaterial && sharedMaterial != null) { sharedMaterial = new Material(sharedMaterial); ownMaterial = true; } return sharedMaterial; }
            set { sharedMaterial = value; ownMaterial = true; }
        }
    }

    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }

    public class AudioSource : Behaviour
    {
        public int playCount;
        public void Play() => playCount++;
    }

    public struct JointSpring { public float targetPosition; }
    public class HingeJoint : Component { public JointSpring spring; }

    public class Canvas : Behaviour { public static void ForceUpdateCanvases() { } }

    public class Animator : Behaviour
    {
        // Animation events, data from the host: when the bool turns true, the message is sent to
        // this object after the delay.
        public List<(string boolName, float delay, string message)> events = new List<(string, float, string)>();
        [System.NonSerialized] private readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

        public bool GetBool(string name) => parameters.TryGetValue(name, out object v) && (bool)v;
        public float GetFloat(string name) => parameters.TryGetValue(name, out object v) ? (float)v : 0;
        public void SetFloat(string name, float value) => parameters[name] = value;
        public void SetFloat(string name, float value, float dampTime, float deltaTime) => parameters[name] = value;

        public void SetBool(string name, bool value)
        {
            bool was = GetBool(name);
            parameters[name] = value;
            if (value && !was)
                foreach (var e in events)
                    if (e.boolName == name) Engine.StartRoutine(this, AnimationEvent(e.delay, e.message));
        }

        private IEnumerator AnimationEvent(float delay, string message)
        {
            yield return new WaitForSeconds(delay);
            gameObject.SendMessage(message);
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class RawImage : Behaviour { }
}

namespace TMPro
{
    public class TMP_Text : UnityEngine.Behaviour
    {
        public string text = "";
        public UnityEngine.Color color = UnityEngine.Color.white;
        public void SetText(string value) => text = value;
    }

    public class TextMeshProUGUI : TMP_Text { }
}
