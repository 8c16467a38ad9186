// Stand-in for Unity (UnityEngine, UnityEngine.UI, UnityEngine.SceneManagement), not Unity.
// It does for real what Octagon's scripts rely on: frames, Start/Update, coroutines, Invoke, Instantiate/Destroy,
// active and enabled, Find, scene loading, contact of circle colliders, button clicks, touches and PlayerPrefs.
// It draws nothing and plays nothing: a line is printed when a scene loads and when a sound plays.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// Clones are always active and share every field value with the original's components,
        /// including the started flag, so a copy of an already started behaviour never gets Start.
        /// Unity instead copies the original's active state, calls Start on each new instance, and
        /// points references into the original's own hierarchy at the clone.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject from = original as GameObject ?? (original as Component).gameObject;
            var copy = new GameObject(from.name + "(Clone)") { tag = from.tag };
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            copy.transform.localScale = from.transform.localScale;
            foreach (Component component in from.components)
            {
                var clone = (Component)component.MemberwiseClone();
                clone.gameObject = copy;
                copy.components.Add(clone);
            }
            return original is GameObject ? copy as T : copy.components.Find(c => c.GetType() == original.GetType()) as T;
        }

        /// <summary>
        /// Only a GameObject is removed; destroying a component does nothing in this stub, whereas
        /// Unity removes that component.
        /// </summary>
        public static void Destroy(Object obj, float t = 0) => Host.destroys.Add((obj as GameObject, Host.time + t));
    }

    public class GameObject : Object
    {
        public string tag;
        public Transform transform = new Transform();
        public List<Component> components = new List<Component>();
        public bool activeSelf { get; private set; } = true;

        // A prefab is not part of the scene.
        public GameObject(string name, bool prefab = false)
        {
            this.name = name;
            if (!prefab) Host.objects.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public void SetActive(bool value)
        {
            activeSelf = value;
            if (!value) Host.routines.RemoveAll(r => r.owner.gameObject == this);
        }

        public static GameObject Find(string name) => Host.objects.Find(g => g.activeSelf && g.name == name);

        public static GameObject[] FindGameObjectsWithTag(string tag) => Host.objects.Where(g => g.activeSelf && g.tag == tag).ToArray();
    }

    public class Transform
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public void StartCoroutine(IEnumerator routine) => Host.Resume(this, routine);

        public void Invoke(string methodName, float time) => Host.invokes.Add((this, methodName, Host.time + time));

        internal void Send(string message, params object[] args) =>
            GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
    }

    // What Unity's player loop does, run by the host program a frame at a time.
    public static class Host
    {
        public static string scene;
        public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        public static List<GameObject> objects = new List<GameObject>();
        internal static string loading;
        internal static float time;
        internal static List<Touch> touches = new List<Touch>();
        internal static List<(MonoBehaviour owner, IEnumerator routine, float at)> routines = new List<(MonoBehaviour, IEnumerator, float)>();
        internal static List<(MonoBehaviour owner, string method, float at)> invokes = new List<(MonoBehaviour, string, float)>();
        internal static List<(GameObject obj, float at)> destroys = new List<(GameObject, float)>();
        static HashSet<(GameObject, GameObject)> contacts = new HashSet<(GameObject, GameObject)>();

        internal static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext()) routines.Add((owner, routine, time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
        }

        // A touch that begins at (x, y) in pixels during the next frame.
        public static void Touch(float x, float y) => touches.Add(new Touch { position = new Vector2(x, y), phase = TouchPhase.Began });

        public static bool CanClick(UI.Button button) => button.gameObject.activeSelf && button.interactable && button.transform.localScale.x != 0;

        public static bool Click(string name)
        {
            UI.Button button = GameObject.Find(name)?.GetComponent<UI.Button>();
            if (button == null || !CanClick(button)) return false;
            button.onClick();
            return true;
        }

        public static void Frame()
        {
            List<MonoBehaviour> live = objects.Where(g => g.activeSelf).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
            foreach (MonoBehaviour b in live.Where(b => b.enabled && !b.started && b.gameObject.activeSelf))
            {
                b.started = true;
                b.Send("Start");
            }
            foreach (MonoBehaviour b in live.Where(b => b.enabled && b.started && b.gameObject.activeSelf)) b.Send("Update");
            foreach (var r in routines.Where(r => r.at <= time).ToList())
            {
                if (routines.Remove(r)) Resume(r.owner, r.routine);
            }
            foreach (var i in invokes.Where(i => i.at <= time).ToList())
            {
                invokes.Remove(i);
                i.owner.Send(i.method);
            }
            foreach (var d in destroys.Where(d => d.at <= time).ToList())
            {
                destroys.Remove(d);
                objects.Remove(d.obj);
            }
            // Any two circle colliders make contact here, with no Rigidbody2D needed; Unity sends
            // collision messages only when at least one of the bodies has a Rigidbody2D.
            List<GameObject> bodies = objects.Where(g => g.activeSelf && g.GetComponent<CircleCollider2D>() != null).ToList();
            foreach (GameObject a in bodies)
            {
                foreach (GameObject b in bodies.Where(b => b != a))
                {
                    float reach = a.GetComponent<CircleCollider2D>().radius * Math.Abs(a.transform.localScale.x)
                        + b.GetComponent<CircleCollider2D>().radius * Math.Abs(b.transform.localScale.x);
                    float dx = a.transform.position.x - b.transform.position.x, dy = a.transform.position.y - b.transform.position.y;
                    if (dx * dx + dy * dy >= reach * reach) contacts.Remove((a, b));
                    else if (contacts.Add((a, b)))
                    {
                        foreach (MonoBehaviour m in a.components.OfType<MonoBehaviour>().ToList()) m.Send("OnCollisionEnter2D", new Collision2D { gameObject = b });
                    }
                }
            }
            touches.Clear();
            time += Time.deltaTime;
            if (loading == null) return;
            objects.Clear();
            routines.Clear();
            invokes.Clear();
            destroys.Clear();
            contacts.Clear();
            scene = loading;
            loading = null;
            Console.WriteLine("scene: " + scene);
            scenes[scene]();
        }
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            t = Math.Clamp(t, 0, 1);
            return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
        }
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        public Quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public static Quaternion identity => new Quaternion(0, 0, 0, 1);

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
            a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

        // Turns about z, then x, then y, as Unity does.
        public static Quaternion Euler(Vector3 euler) => Turn(0, 1, 0, euler.y) * Turn(1, 0, 0, euler.x) * Turn(0, 0, 1, euler.z);

        static Quaternion Turn(float x, float y, float z, float degrees)
        {
            float half = degrees * MathF.PI / 360, sin = MathF.Sin(half);
            return new Quaternion(x * sin, y * sin, z * sin, MathF.Cos(half));
        }

        public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
        {
            t = Math.Clamp(t, 0, 1);
            float dot = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
            if (dot < 0)
            {
                dot = -dot;
                b = new Quaternion(-b.x, -b.y, -b.z, -b.w);
            }
            float angle = MathF.Acos(Math.Min(dot, 1)), sin = MathF.Sin(angle);
            float wa = sin < 1e-5f ? 1 - t : MathF.Sin((1 - t) * angle) / sin, wb = sin < 1e-5f ? t : MathF.Sin(t * angle) / sin;
            return new Quaternion(wa * a.x + wb * b.x, wa * a.y + wb * b.y, wa * a.z + wb * b.z, wa * a.w + wb * b.w);
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public static class Time
    {
        /// <summary>
        /// Every frame lasts exactly 0.02 s here, whereas in Unity deltaTime is the measured length
        /// of the last frame.
        /// </summary>
        public static float deltaTime => 0.02f;
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        public static int Range(int min, int max) => random.Next(min, max);

        /// <summary>
        /// The float range excludes max in this stub, while Unity's float Range includes it.
        /// </summary>
        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values stay in memory for this process only, whereas Unity saves PlayerPrefs between
        /// runs.
        /// </summary>
        static Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0) => ints.GetValueOrDefault(key, defaultValue);

        public static void SetInt(string key, int value) => ints[key] = value;

        public static void DeleteAll() => ints.Clear();
    }

    public static class Screen
    {
        public static int width = 1080, height = 1920;
        public static ScreenOrientation orientation;
    }

    public enum ScreenOrientation { Portrait }

    public static class Input
    {
        public static int touchCount => Host.touches.Count;

        public static Touch GetTouch(int index) => Host.touches[index];
    }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    public enum TouchPhase { Began }

    public class WaitForSeconds
    {
        public float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class HideInInspector : Attribute { }

    // Blank placeholders that carry a name.
    public class Sprite : Object { }

    public class AudioClip : Object { }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    public class Animator : Behaviour { }

    public class AudioListener : Behaviour
    {
        public static float volume = 1;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        /// <summary>
        /// Stays true until Stop is called, whereas in Unity it turns false once the clip ends.
        /// </summary>
        public bool isPlaying;

        public void Play()
        {
            isPlaying = true;
            PlayOneShot(clip);
        }

        public void Stop() => isPlaying = false;

        public void PlayOneShot(AudioClip clip)
        {
            if (AudioListener.volume > 0) Console.WriteLine("sound: " + clip.name);
        }
    }

    public class ParticleSystem : Component
    {
        internal Color color = new Color(1, 1, 1, 1);

        public MainModule main => new MainModule { system = this };

        public struct MainModule
        {
            internal ParticleSystem system;

            public Color startColor
            {
                get => system.color;
                set => system.color = value;
            }
        }
    }

    public class CircleCollider2D : Component
    {
        public float radius = 0.5f;
    }

    public class Collision2D
    {
        public GameObject gameObject;
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
        public Action onClick;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Host.loading = sceneName;
    }
}
