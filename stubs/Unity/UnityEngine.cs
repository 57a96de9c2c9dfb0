// Stand-in of the Unity engine (UnityEngine): objects, components, values and services that the game's scripts call, nothing more.
using System.Collections;
using System.Globalization;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.Json;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        public static Object FindObjectOfType(Type type) =>
            Host.Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.Components).FirstOrDefault(type.IsInstanceOfType);

        public static T FindObjectOfType<T>() where T : Component => (T)FindObjectOfType(typeof(T));
    }

    public class HideInInspector : Attribute { }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> Components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Host.Objects.Add(this);
        }

        public GameObject gameObject => this;
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component, new()
        {
            // AddComponent does not call Awake here; Unity calls it at once. Host calls Awake only
            // for scripts present when a scene loads.
            T component = new T { gameObject = this };
            Components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component => Components.OfType<T>().FirstOrDefault();

        public T GetComponentInChildren<T>() where T : Component =>
            GetComponent<T>() ?? transform.Children.Select(child => child.gameObject.GetComponentInChildren<T>()).FirstOrDefault(found => found != null);

        public static GameObject FindWithTag(string tag) => FindGameObjectWithTag(tag);
        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
        /// <summary>
        /// An undefined tag just finds nothing here; Unity throws for a tag not defined in the
        /// project.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) => Host.Objects.Where(o => o.tag == tag && o.activeInHierarchy).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        /// <summary>
        /// Position is stored per object and does not follow the parent, unlike Unity, where moving
        /// a parent moves its children.
        /// </summary>
        public Vector3 position;
        public Vector3 eulerAngles;
        private Transform Parent;
        internal readonly List<Transform> Children = new List<Transform>();

        public Transform parent
        {
            get => Parent;
            set
            {
                Parent?.Children.Remove(this);
                Parent = value;
                value?.Children.Add(this);
            }
        }

        public Transform Find(string name) => Children.FirstOrDefault(child => child.gameObject.name == name);
        /// <summary>
        /// Only the z angle counts here; Unity uses the full rotation.
        /// </summary>
        public Vector3 up => Turn(new Vector3(0, 1, 0));
        public void Translate(Vector3 translation) => position = position + Turn(translation);
        public void Rotate(Vector3 eulers) => eulerAngles = eulerAngles + eulers;

        private Vector3 Turn(Vector3 v)
        {
            double angle = eulerAngles.z * Math.PI / 180;
            return new Vector3((float)(v.x * Math.Cos(angle) - v.y * Math.Sin(angle)), (float)(v.x * Math.Sin(angle) + v.y * Math.Cos(angle)), v.z);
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
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
        public static float Distance(Vector2 a, Vector2 b) => (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "RGBA({0:F2}, {1:F2}, {2:F2}, {3:F2})", r, g, b, a);
    }

    public struct Color32
    {
        public byte r, g, b, a;

        public Color32(byte r, byte g, byte b, byte a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static implicit operator Color(Color32 c) => new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
    }

    public class Sprite : Object { }

    public class Mesh : Object { }

    public class Material : Object
    {
        public Color color = new Color(1, 1, 1);
    }

    public class MeshFilter : Component
    {
        public Mesh mesh;
    }

    public class Animation : Component
    {
        public string clip;
        public void Play() { }
        public void Play(string animation) => clip = animation;
        public void Stop() { }
    }

    public class CanvasGroup : Component
    {
        public float alpha = 1;
        public bool blocksRaycasts = true;
    }

    public enum ForceMode2D { Impulse }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        /// <summary>
        /// Velocity is only stored, and nothing moves the body from it, unlike Unity's physics.
        /// </summary>
        public void AddForce(Vector2 force, ForceMode2D mode) => velocity = new Vector2(velocity.x + force.x, velocity.y + force.y);
    }

    public class Collider2D : Component { }

    public class Collision2D
    {
        public GameObject gameObject;
    }

    public static class Input
    {
        internal static bool Tapped;
        public static bool GetMouseButtonDown(int button) => button == 0 && Tapped;
    }

    public static class Time
    {
        /// <summary>
        /// A fixed 1/targetFrameRate, 1/60 s by default here, rather than Unity's measured frame
        /// time.
        /// </summary>
        public static float deltaTime => 1f / Application.targetFrameRate;
    }

    public static class Random
    {
        private static readonly System.Random Generator = new System.Random();
        public static int Range(int min, int max) => Generator.Next(min, max);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public enum SystemLanguage { English, Russian, Belarusian, Ukrainian }

    public static class Application
    {
        public static int targetFrameRate = 60;
        public static string version = "1.0";

        public static SystemLanguage systemLanguage => CultureInfo.CurrentUICulture.TwoLetterISOLanguageName switch
        {
            "ru" => SystemLanguage.Russian,
            "be" => SystemLanguage.Belarusian,
            "uk" => SystemLanguage.Ukrainian,
            _ => SystemLanguage.English
        };

        public static void Quit() => Host.Quitted = true;
    }

    public static class QualitySettings
    {
        private static int Level;
        public static void SetQualityLevel(int index) => Level = index;
        public static int GetQualityLevel() => Level;
    }

    public static class PlayerPrefs
    {
        private class Values
        {
            public Dictionary<string, int> Ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, float> Floats { get; set; } = new Dictionary<string, float>();
            public Dictionary<string, string> Strings { get; set; } = new Dictionary<string, string>();
        }

        private static Values Saved = new Values();
        private static string SaveFile;

        public static void Use(string file)
        {
            SaveFile = file;
            Saved = File.Exists(file) ? JsonSerializer.Deserialize<Values>(File.ReadAllText(file)) : new Values();
        }

        private static void Save()
        {
            // Every set writes the file at once; Unity writes its preferences on quit or on
            // PlayerPrefs.Save.
            if (SaveFile != null)
                File.WriteAllText(SaveFile, JsonSerializer.Serialize(Saved));
        }

        public static int GetInt(string key, int defaultValue = 0) => Saved.Ints.TryGetValue(key, out int value) ? value : defaultValue;
        public static float GetFloat(string key) => Saved.Floats.TryGetValue(key, out float value) ? value : 0;
        public static string GetString(string key) => Saved.Strings.TryGetValue(key, out string value) ? value : "";

        public static void SetInt(string key, int value)
        {
            Saved.Ints[key] = value;
            Save();
        }

        public static void SetFloat(string key, float value)
        {
            Saved.Floats[key] = value;
            Save();
        }

        public static void SetString(string key, string value)
        {
            Saved.Strings[key] = value;
            Save();
        }

        public static void DeleteAll()
        {
            Saved = new Values();
            Save();
        }
    }

    public static class JsonUtility
    {
        private static readonly JsonSerializerOptions Fields = new JsonSerializerOptions { IncludeFields = true };

        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), Fields);

        public static T FromJson<T>(string json)
        {
            object result = RuntimeHelpers.GetUninitializedObject(typeof(T));
            using JsonDocument document = JsonDocument.Parse(json);
            foreach (FieldInfo field in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance))
                if (document.RootElement.TryGetProperty(field.Name, out JsonElement value))
                    field.SetValue(result, value.Deserialize(field.FieldType, Fields));
            return (T)result;
        }
    }

    public class WWW : IEnumerator
    {
        private static readonly HttpClient Client = new HttpClient { Timeout = TimeSpan.FromSeconds(5) };
        public string text = "";
        public string error;

        public WWW(string url)
        {
            string server = Environment.GetEnvironmentVariable("GAME_SERVER");
            if (!string.IsNullOrEmpty(server))
                url = server.TrimEnd('/') + new Uri(url).PathAndQuery;
            try
            {
                // The request runs to completion inside the constructor, blocking for up to five
                // seconds. Unity's WWW downloads in the background while a coroutine yields it.
                text = Client.GetStringAsync(url).Result;
            }
            catch (Exception e)
            {
                error = e.GetBaseException().Message;
            }
        }

        public object Current => null;
        public bool MoveNext() => false;
        public void Reset() { }
    }
}
