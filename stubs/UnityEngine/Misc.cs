// Plain stand-in for the Unity engine, written from what these scripts call: time, input, logging,
// attributes, and art, sound and UI that print one line instead of rendering or playing.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time => (float)Engine.now;
        public static float fixedDeltaTime => 0.02f;
        public static float timeScale { get; set; } = 1;
    }

    public enum KeyCode { None, F, RightControl, Escape }

    // The host sets held keys and axes with SetKey, SetAxis and Clear.
    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), heldBefore = new HashSet<KeyCode>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => held.Contains(key) && !heldBefore.Contains(key);
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float value) ? value : 0;

        public static void SetKey(KeyCode key) => held.Add(key);
        public static void SetAxis(string axisName, float value) => axes[axisName] = value;
        public static void Clear()
        {
            held.Clear();
            axes.Clear();
        }

        internal static void EndFrame()
        {
            heldBefore.Clear();
            heldBefore.UnionWith(held);
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
    }

    public static class Gizmos
    {
        public static Color color { get; set; }
        public static void DrawWireSphere(Vector3 center, float radius) { }
    }

    public static class Application
    {
        public static bool isQuitting { get; private set; }
        public static void Quit() => isQuitting = true;
    }

    public class SerializeField : Attribute { }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public class SpaceAttribute : Attribute
    {
        public SpaceAttribute(float height) { }
    }

    public class CreateAssetMenuAttribute : Attribute
    {
        public string menuName;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Sprite : Object { }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
    }

    public class AudioClip : Object
    {
        public float length { get; }
        public AudioClip(string name, float length)
        {
            this.name = name;
            this.length = length;
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public void Play() => Console.WriteLine($"[sound] {clip.name}");
    }

    public class ParticleSystem : Component
    {
        public void Play() { }
    }

    public class LineRenderer : Component { }

    public class Camera : Behaviour
    {
        public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault();
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Loads at the end of the frame.
        public static void LoadScene(string sceneName) => Engine.pendingScene = sceneName;
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        Color shown;
        public Color color
        {
            get => shown;
            set
            {
                shown = value;
                Console.WriteLine($"[color] {gameObject.name}: {value}");
            }
        }
    }

    public class Image : Graphic { }
}

namespace TMPro
{
    public class TMP_Text : UnityEngine.UI.Graphic
    {
        string shown;
        public string text
        {
            get => shown;
            set
            {
                shown = value;
                System.Console.WriteLine($"[text] {gameObject.name}: {value}");
            }
        }
    }
}
