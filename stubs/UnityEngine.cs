// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.SceneManagement), which
// can't run here: only the members that the game's scripts and the host call, and a player loop that
// the host runs one frame at a time on fixed game time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        public static void DontDestroyOnLoad(GameObject target)
        {
            target.kept = true;
        }
    }

    public class GameObject : Object
    {
        public string tag;
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            PlayerLoop.objects.Add(this);
        }

        public bool activeSelf { get; private set; } = true;

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            Component component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            return (T)GetComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            return components.Find(type.IsInstanceOfType);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return PlayerLoop.objects.Find(o => o.activeSelf && o.tag == tag);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Transform : Component
    {
        readonly List<Transform> children = new List<Transform>();

        public void SetParent(Transform parent)
        {
            parent.children.Add(this);
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, started;

        public void Invoke(string methodName, float time)
        {
            PlayerLoop.Run(this, CallAfter(methodName, time), false);
        }

        IEnumerator CallAfter(string methodName, float time)
        {
            yield return new WaitForSeconds(time);
            PlayerLoop.Call(this, methodName);
        }

        public void StartCoroutine(IEnumerator routine)
        {
            PlayerLoop.Run(this, routine, true);
        }

        public void StopAllCoroutines()
        {
            PlayerLoop.routines.RemoveAll(r => r.owner == this && r.coroutine);
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class AsyncOperation
    {
        internal int sceneIndex;
        public bool allowSceneActivation = true;
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
    }

    public class Sprite : Object
    {
    }

    public struct Vector3
    {
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static readonly float deltaTime = 0.02f;
    }

    public static class Screen
    {
        public static int sleepTimeout;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Application
    {
        /// <summary>
        /// Set by Quit; the host ends the program when it sees it.
        /// </summary>
        public static bool hasQuit;

        public static void OpenURL(string url)
        {
            Debug.Log("Opening " + url);
        }

        public static void Quit()
        {
            hasQuit = true;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class PlayerPrefs
    {
        public static readonly SortedDictionary<string, int> values = new SortedDictionary<string, int>();

        public static int GetInt(string key)
        {
            int value;
            values.TryGetValue(key, out value);
            return value;
        }

        public static void SetInt(string key, int value)
        {
            values[key] = value;
        }

        public static void DeleteAll()
        {
            values.Clear();
        }
    }

    /// <summary>
    /// A coroutine or an Invoke: it runs again once its frame has come and its game time is due.
    /// </summary>
    class Routine
    {
        public MonoBehaviour owner;
        public IEnumerator body;
        public bool coroutine;
        public int frame;
        public double dueTime;
    }

    /// <summary>
    /// The engine's player loop. The host starts it, and runs it one frame at a time.
    /// </summary>
    public static class PlayerLoop
    {
        /// <summary>
        /// The loaded scene's objects and those kept by DontDestroyOnLoad.
        /// </summary>
        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Routine> routines = new List<Routine>();
        internal static AsyncOperation loading;
        internal static int sceneIndex;
        static Action<int> buildScene;
        static int frameCount;
        static double time;

        /// <summary>
        /// Starts the game afresh: builds scene 0 with the host's builder and runs its first frame.
        /// </summary>
        public static void Start(Action<int> sceneBuilder)
        {
            objects.Clear();
            routines.Clear();
            loading = null;
            frameCount = 0;
            time = 0;
            Time.timeScale = 1;
            Screen.sleepTimeout = 0;
            Application.hasQuit = false;
            buildScene = sceneBuilder;
            Switch(0);
            Frame();
        }

        /// <summary>
        /// One frame: Awake, Start, Update, then the routines that are due, then scene loading.
        /// </summary>
        public static void Frame()
        {
            frameCount++;
            time += Time.deltaTime * Time.timeScale;
            foreach (MonoBehaviour behaviour in Active())
            {
                if (!behaviour.awoken)
                {
                    behaviour.awoken = true;
                    Call(behaviour, "Awake");
                }
            }
            foreach (MonoBehaviour behaviour in Active())
            {
                if (behaviour.awoken && !behaviour.started)
                {
                    behaviour.started = true;
                    Call(behaviour, "Start");
                }
            }
            foreach (MonoBehaviour behaviour in Active())
            {
                if (behaviour.started)
                {
                    Call(behaviour, "Update");
                }
            }
            foreach (Routine routine in routines.ToArray())
            {
                if (routines.Contains(routine) && frameCount >= routine.frame && time >= routine.dueTime - 1e-6)
                {
                    Step(routine);
                }
            }
            if (loading != null)
            {
                if (loading.progress < 0.9f)
                {
                    loading.progress = Math.Min(loading.progress + 0.3f, 0.9f);
                }
                else if (loading.allowSceneActivation)
                {
                    AsyncOperation done = loading;
                    loading = null;
                    Switch(done.sceneIndex);
                    done.isDone = true;
                }
            }
        }

        static IEnumerable<MonoBehaviour> Active()
        {
            foreach (GameObject o in objects.ToArray())
            {
                foreach (Component component in o.components)
                {
                    if (o.activeSelf && component is MonoBehaviour)
                    {
                        yield return (MonoBehaviour)component;
                    }
                }
            }
        }

        /// <summary>
        /// Ends every object that is not kept, with its routines, then has the host build the scene.
        /// </summary>
        static void Switch(int index)
        {
            objects.RemoveAll(o => !o.kept);
            routines.RemoveAll(r => !r.owner.gameObject.kept);
            sceneIndex = index;
            buildScene(index);
            Debug.Log("Loaded scene " + index);
        }

        internal static void Run(MonoBehaviour owner, IEnumerator body, bool coroutine)
        {
            Routine routine = new Routine { owner = owner, body = body, coroutine = coroutine };
            routines.Add(routine);
            Step(routine);
        }

        /// <summary>
        /// Runs the routine to its next yield: null waits a frame, WaitForSeconds that much game time.
        /// </summary>
        static void Step(Routine routine)
        {
            if (!routine.body.MoveNext())
            {
                routines.Remove(routine);
                return;
            }
            WaitForSeconds wait = routine.body.Current as WaitForSeconds;
            routine.frame = frameCount + 1;
            routine.dueTime = time + (wait == null ? 0 : wait.seconds);
        }

        /// <summary>
        /// Calls the method of that name, whatever its visibility, if the target has one.
        /// </summary>
        internal static void Call(object target, string methodName)
        {
            MethodInfo method = target.GetType().GetMethod(methodName,
                BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            if (method != null)
            {
                method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, null, null);
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Sprite sprite;
        float fill = 1;

        public float fillAmount
        {
            get { return fill; }
            set { fill = Math.Clamp(value, 0, 1); }
        }
    }

    public class Text : Component
    {
        public string text = "";
    }

    public class Button : Component
    {
        public bool interactable = true;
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
        public static Scene GetActiveScene()
        {
            return new Scene { buildIndex = PlayerLoop.sceneIndex };
        }

        /// <summary>
        /// The switch comes at the end of this frame.
        /// </summary>
        public static void LoadScene(int index)
        {
            PlayerLoop.loading = new AsyncOperation { sceneIndex = index, progress = 0.9f };
        }

        /// <summary>
        /// Progress rises over a few frames to 0.9, and the switch comes one frame later.
        /// </summary>
        public static AsyncOperation LoadSceneAsync(int index)
        {
            return PlayerLoop.loading = new AsyncOperation { sceneIndex = index };
        }
    }
}
