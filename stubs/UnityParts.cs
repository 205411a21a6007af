// Stand-in for the Unity engine's parts (UnityEngine) that the game's scripts use: math types,
// time, input, screen, camera, a plain 2D body, animator, sprites, colliders, assets, levels, the
// console and audio. Values the engine would read from the device are set by the host.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static Vector2 operator *(Vector2 a, float k) => new Vector2(a.x * k, a.y * k);
        public static float Distance(Vector2 a, Vector2 b) => MathF.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 right => new Vector3(1, 0, 0);
        public static Vector3 forward => new Vector3(0, 0, 1);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float k) => new Vector3(a.x * k, a.y * k, a.z * k);
        // Equal within the engine's tolerance of float error.
        public static bool operator ==(Vector3 a, Vector3 b) => (a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z) < 1e-10f;
        public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
        public override bool Equals(object other) => other is Vector3 v && v == this;
        public override int GetHashCode() => (x, y, z).GetHashCode();
        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    public static class Mathf
    {
        public static int Max(int a, int b) => Math.Max(a, b);
        public static float Max(float a, float b) => Math.Max(a, b);
        public static float Min(float a, float b) => Math.Min(a, b);
        public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
    }

    public static class Random
    {
        static readonly System.Random source = new System.Random();
        public static int Range(int min, int max) => source.Next(min, max);
        /// <summary>
        /// Unity's float Range can return max itself, but here the result stays below max, because
        /// NextDouble is always below 1.
        /// </summary>
        public static float Range(float min, float max) => min + (float)source.NextDouble() * (max - min);
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
    }

    // The host sets the mouse and the screen, as the device would.
    public static class Input
    {
        public static Vector3 mousePosition;
        public static bool mouseHeld;
        /// <summary>
        /// Every button number reads the one mouseHeld flag here, whereas Unity reports each mouse
        /// button on its own.
        /// </summary>
        public static bool GetMouseButton(int button) => mouseHeld;
    }

    public static class Screen
    {
        public static int width = 1920, height = 1080;
    }

    public class Camera : Component
    {
        public float orthographicSize = 5;
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();

        // An orthographic camera: the screen's height spans twice orthographicSize.
        public Vector3 ScreenToWorldPoint(Vector3 point)
        {
            var centre = transform.position;
            float halfHeight = orthographicSize, halfWidth = orthographicSize * Screen.width / Screen.height;
            return new Vector3(centre.x + (point.x / Screen.width * 2 - 1) * halfWidth, centre.y + (point.y / Screen.height * 2 - 1) * halfHeight, centre.z + point.z);
        }
    }

    // A body of mass 1, moved by its velocity and gravity each frame; it collides with nothing.
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1;

        // The force acts for one 0.02 s physics step.
        public void AddForce(Vector2 force) => velocity += force * 0.02f;

        internal void Step(float deltaTime)
        {
            velocity.y -= 9.81f * gravityScale * deltaTime;
            transform.position += (Vector3)(velocity * deltaTime);
        }
    }

    public class RuntimeAnimatorController : Object { }

    public class Animator : Component
    {
        public RuntimeAnimatorController runtimeAnimatorController;
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out var value) && value;
    }

    public class Sprite : Object { }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1, 1);
        public string sortingLayerName = "Default";
        public int sortingOrder;
    }

    public class Collider2D : Component { }
    public class PolygonCollider2D : Collider2D { }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 offset;
        public Vector2 size = new Vector2(1, 1);
    }

    public class Collision2D
    {
        public GameObject gameObject;
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject, new() => new T();
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
        /// <summary>
        /// The type argument is not checked here, whereas Unity's Resources.Load returns only an
        /// asset of the asked type, or null.
        /// </summary>
        public static Object Load(string path, Type systemTypeInstance) => assets.TryGetValue(path, out var asset) ? asset : null;
    }

    // No scene file is read: loading a level clears the scene but for the objects kept by
    // DontDestroyOnLoad, and records the level.
    public static class Application
    {
        public static int loadedLevel { get; internal set; }
        public static string loadedLevelName { get; internal set; } = "";

        public static void LoadLevel(int index)
        {
            loadedLevel = index;
            Unload();
        }

        public static void LoadLevel(string name)
        {
            loadedLevelName = name;
            Unload();
        }

        static void Unload()
        {
            foreach (var root in GameObject.All.Where(g => g.transform.parent == null && !g.kept && !g.asset).ToList())
                Object.Destroy(root);
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine("warning: " + message);
        public static void LogError(object message) => Console.WriteLine("error: " + message);
    }

    public class AudioClip : Object { }

    // The audio device's stand-in: it logs the clip it would play.
    public class AudioSource : Component
    {
        public void PlayOneShot(AudioClip clip) => Console.WriteLine("sound: " + clip.name);
    }

    public class SerializeField : Attribute { }
    public class RuntimeInitializeOnLoadMethodAttribute : Attribute { }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public class RangeAttribute : Attribute
    {
        /// <summary>
        /// The bounds are dropped here, whereas Unity keeps them in the attribute's min and max
        /// fields for the Inspector.
        /// </summary>
        public RangeAttribute(float min, float max) { }
    }

    public class CreateAssetMenuAttribute : Attribute
    {
        public string fileName, menuName;
        public int order;
    }
}
