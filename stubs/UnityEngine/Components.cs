// Stand-in for the Unity engine's components, UI, events and analytics (not available here):
// plain state, with a log line where a device would play or show something.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        /// <summary>
        /// This is a writable field that stays true until Stop is called, unlike Unity's read-only
        /// isPlaying, which turns false when the clip ends; ParticleSystem's isPlaying here behaves
        /// the same way.
        /// </summary>
        public bool isPlaying;
        public void Play() { isPlaying = true; Debug.Log("Sound: " + name); }
        public void Stop() { isPlaying = false; Debug.Log("Sound stopped: " + name); }
    }

    public class Animator : Behaviour
    {
        public void SetTrigger(string name) => Debug.Log("Animator " + this.name + ": " + name);
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying;
        public void Play() => isPlaying = true;
    }

    public class Canvas : Behaviour
    {
        public Camera worldCamera;
    }

    public class Mesh : Object { }
    public class Sprite : Object { }
    public class Material
    {
        public Texture mainTexture;
    }

    public class MeshFilter : Component
    {
        public Mesh mesh;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material = new Material();
        public int sortingOrder;
    }
    public class MeshRenderer : Renderer { }
    public class SpriteRenderer : Renderer
    {
        public Color color = Color.white;
    }
    public class LineRenderer : Renderer
    {
        /// <summary>
        /// Only two positions exist in this stub, so an index past 1 throws, unlike Unity, where
        /// positionCount sets how many there are.
        /// </summary>
        readonly Vector3[] positions = new Vector3[2];
        public void SetPosition(int index, Vector3 position) => positions[index] = position;
        public Vector3 GetPosition(int index) => positions[index];
    }

    public class TextMesh : Component
    {
        public string text = "";
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }
    public class Text : Graphic
    {
        public string text = "";
    }
    public class Image : Graphic
    {
        public Sprite sprite;
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) => listeners.Add(call);
        public void Invoke() => listeners.ForEach(l => l());
    }
}

namespace UnityEngine.Analytics
{
    public enum AnalyticsResult { Ok }
    public static class Analytics
    {
        /// <summary>Logs the event with its parameters as they are at the call.</summary>
        public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            Debug.Log("Analytics: " + customEventName + (eventData.Count == 0 ? "" :
                " {" + string.Join(", ", eventData.Select(p => p.Key + ": " + p.Value)) + "}"));
            return AnalyticsResult.Ok;
        }
    }
}
