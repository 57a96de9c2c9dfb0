// Stand-in of the Unity engine's player loop (UnityEngine, UnityEngine.SceneManagement), with the host side that the example and the tests drive.
using System.Collections;
using System.Reflection;
using GoogleMobileAds.Api;
using UnityEngine.Purchasing;

namespace UnityEngine
{
    public class MonoBehaviour : Component
    {
        internal bool Started;

        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            Host.Repeats.Add(new Host.Repeat { Script = this, Method = methodName, Next = Host.Now + time, Rate = repeatRate });

        public void StartCoroutine(IEnumerator routine)
        {
            Stack<IEnumerator> coroutine = new Stack<IEnumerator>();
            coroutine.Push(routine);
            if (Host.Step(coroutine))
                Host.Coroutines.Add(coroutine);
        }
    }

    public static class Host
    {
        internal class Repeat
        {
            public MonoBehaviour Script;
            public string Method;
            public double Next;
            public float Rate;
        }

        public static readonly List<GameObject> Objects = new List<GameObject>();
        public static Action<string> Builder;
        public static bool Quitted;
        internal static readonly List<Repeat> Repeats = new List<Repeat>();
        internal static readonly List<Stack<IEnumerator>> Coroutines = new List<Stack<IEnumerator>>();
        internal static string Scene, Pending;
        internal static double Now, FixedNow;

        public static void Start(string scene)
        {
            Quitted = false;
            Now = FixedNow = 0;
            Input.Tapped = false;
            QualitySettings.SetQualityLevel(1);
            UnityPurchasing.PaymentsAccepted = false;
            RewardBasedVideoAd.Instance = new RewardBasedVideoAd();
            Load(scene);
        }

        private static void Load(string scene)
        {
            Objects.Clear();
            Repeats.Clear();
            Coroutines.Clear();
            Scene = scene;
            Pending = null;
            Builder(scene);
            foreach (MonoBehaviour script in Scripts())
                Call(script, "Awake");
            Frame();
        }

        public static void Frame()
        {
            Now += Time.deltaTime;
            foreach (MonoBehaviour script in Scripts().Where(script => !script.Started))
            {
                script.Started = true;
                Call(script, "Start");
            }
            for (; FixedNow + 0.02 <= Now; FixedNow += 0.02)
                foreach (MonoBehaviour script in Scripts())
                    Call(script, "FixedUpdate");
            foreach (MonoBehaviour script in Scripts())
                Call(script, "Update");
            foreach (Repeat repeat in Repeats.ToList())
                for (; repeat.Next <= Now; repeat.Next += repeat.Rate)
                    Call(repeat.Script, repeat.Method);
            foreach (Stack<IEnumerator> coroutine in Coroutines.ToList())
                if (!Step(coroutine))
                    Coroutines.Remove(coroutine);
            Input.Tapped = false;
            if (Pending != null)
                Load(Pending);
        }

        public static void Wait(float seconds)
        {
            for (double end = Now + seconds; Now < end;)
                Frame();
        }

        public static void Tap() => Input.Tapped = true;
        public static void Touch(string tag) => Contact("OnCollisionEnter2D", new Collision2D { gameObject = GameObject.FindWithTag(tag) });
        public static void Leave(string tag) => Contact("OnCollisionExit2D", new Collision2D { gameObject = GameObject.FindWithTag(tag) });
        public static void Pass(string tag) => Contact("OnTriggerEnter2D", GameObject.FindWithTag(tag).GetComponent<Collider2D>());

        private static void Contact(string method, object other)
        {
            // Only the Player's scripts receive the contact, and it is sent even without
            // colliders. In Unity, both objects' scripts get such messages.
            foreach (MonoBehaviour script in GameObject.FindWithTag("Player").Components.OfType<MonoBehaviour>())
                Call(script, method, other);
        }

        private static List<MonoBehaviour> Scripts() =>
            Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.Components.OfType<MonoBehaviour>()).ToList();

        private static void Call(MonoBehaviour script, string method, params object[] args)
        {
            try
            {
                script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(script, args);
            }
            catch (TargetInvocationException e)
            {
                Print(e.InnerException, script.GetType().Name + "." + method);
            }
        }

        internal static bool Step(Stack<IEnumerator> coroutine)
        {
            try
            {
                while (coroutine.Count > 0)
                {
                    // Any yielded value other than an IEnumerator resumes on the next frame here,
                    // unlike Unity, where for example WaitForSeconds waits its time.
                    if (!coroutine.Peek().MoveNext())
                        coroutine.Pop();
                    else if (coroutine.Peek().Current is IEnumerator inner)
                        coroutine.Push(inner);
                    else
                        return true;
                }
            }
            catch (Exception e)
            {
                Print(e, "coroutine");
            }
            return false;
        }

        private static void Print(Exception e, string where) => Console.WriteLine(e.GetType().Name + ": " + e.Message + " (" + where + ")");
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Host.Pending = sceneName;
        public static Scene GetActiveScene() => new Scene { name = Host.Scene };
    }
}
