// Stand-in for the Unity player loop: scenes, frames, messages, coroutines, Instantiate and Destroy; the host drives it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public static Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        public static List<GameObject> Roots = new List<GameObject>();
        public static bool Quit;
        internal static string SceneName = "";
        static string nextScene;
        static bool building;
        static List<GameObject> doomed = new List<GameObject>();
        static List<Routine> routines = new List<Routine>();

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public float until;
            public int frame;
        }

        public static void MakePrefab(GameObject prefab)
        {
            Roots.Remove(prefab);
        }

        /// <summary>
        /// Only OnMouseUpAsButton is sent to the object hit. Unity also sends OnMouseDown and
        /// OnMouseUp.
        /// </summary>
        public static void Click(float x, float y)
        {
            Input.mousePosition = new Vector3(x, y, 0);
            Input.down = true;
            var hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
            if (hit.collider != null)
            {
                Send(hit.collider.gameObject, "OnMouseUpAsButton");
            }
            Frame();
        }

        /// <summary>
        /// Each frame runs only Start, Update, coroutines and LateUpdate. Unity also sends
        /// FixedUpdate and OnEnable, which this stub never calls.
        /// </summary>
        public static void Frame()
        {
            Time.frame++;
            Physics2D.Step();
            var scripts = Active().SelectMany(g => g.GetComponents<MonoBehaviour>()).ToList();
            foreach (var b in scripts.Where(b => !b.started && Live(b)))
            {
                b.started = true;
                Call(b, "Start");
            }
            Each(scripts, "Update");
            foreach (var r in routines.ToList())
            {
                Resume(r);
            }
            Each(scripts, "LateUpdate");
            End();
        }

        public static IEnumerable<GameObject> Active()
        {
            return Roots.ToList().SelectMany(Tree);
        }

        static IEnumerable<GameObject> Tree(GameObject g)
        {
            if (!g.activeSelf)
            {
                return Enumerable.Empty<GameObject>();
            }
            return new[] { g }.Concat(g.transform.children.ToList().SelectMany(c => Tree(c.gameObject)));
        }

        static bool Live(MonoBehaviour b)
        {
            return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;
        }

        static void Each(List<MonoBehaviour> scripts, string message)
        {
            foreach (var b in scripts.Where(Live))
            {
                Call(b, message);
            }
        }

        internal static void Send(GameObject g, string message, params object[] args)
        {
            foreach (var b in g.GetComponents<MonoBehaviour>().Where(b => b.enabled))
            {
                Call(b, message, args);
            }
        }

        static void Call(MonoBehaviour b, string message, params object[] args)
        {
            var method = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try
            {
                method?.Invoke(b, args);
            }
            catch (TargetInvocationException e)
            {
                Console.WriteLine(e.InnerException);
            }
        }

        internal static void Wake(GameObject g)
        {
            if (building || !g.activeInHierarchy)
            {
                return;
            }
            foreach (var b in Tree(g).SelectMany(o => o.GetComponents<MonoBehaviour>()).Where(b => !b.awoken).ToList())
            {
                b.awoken = true;
                Call(b, "Awake");
            }
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            Step(new Routine { owner = owner, body = body });
        }

        static void Resume(Routine r)
        {
            if (r.owner.destroyed || !r.owner.gameObject.activeInHierarchy)
            {
                routines.Remove(r);
            }
            else if (r.frame < Time.frame && Time.time >= r.until - 0.0001f)
            {
                Step(r);
            }
        }

        static void Step(Routine r)
        {
            routines.Remove(r);
            try
            {
                if (!r.body.MoveNext())
                {
                    return;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                return;
            }
            r.frame = Time.frame;
            // Only WaitForSeconds delays a coroutine. Any other yielded value, even a nested
            // coroutine, resumes it next frame, whereas Unity waits for a nested coroutine to
            // finish.
            r.until = Time.time + (r.body.Current is WaitForSeconds w ? w.seconds : 0);
            routines.Add(r);
        }

        internal static GameObject Instantiate(GameObject original, Vector3 position)
        {
            var map = new Dictionary<object, object>();
            var clone = Copy(original, map);
            foreach (var c in map.Values.OfType<Component>())
            {
                Remap(c, map);
            }
            clone.transform.position = position;
            Wake(clone);
            return clone;
        }

        static GameObject Copy(GameObject original, Dictionary<object, object> map)
        {
            var clone = new GameObject(original.name) { tag = original.tag };
            clone.SetActive(original.activeSelf);
            map[original] = clone;
            map[original.transform] = clone.transform;
            clone.transform.localPosition = original.transform.localPosition;
            clone.transform.eulerAngles = original.transform.eulerAngles;
            foreach (var c in original.components)
            {
                var copy = c.Copy(clone);
                clone.components.Add(copy);
                map[c] = copy;
            }
            foreach (var child in original.transform.children)
            {
                Copy(child.gameObject, map).transform.SetParent(clone.transform, false);
            }
            return clone;
        }

        static void Remap(Component c, Dictionary<object, object> map)
        {
            foreach (var field in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                var value = field.GetValue(c);
                if (value is Object o && map.TryGetValue(o, out var mapped))
                {
                    field.SetValue(c, mapped);
                }
                else if (value is Delegate d && d.Target != null && map.TryGetValue(d.Target, out var target))
                {
                    field.SetValue(c, Delegate.CreateDelegate(d.GetType(), target, d.Method));
                }
                else if (value is Object[] array)
                {
                    field.SetValue(c, array.Select(e => e is not null && map.TryGetValue(e, out var m) ? m : e).ToArray());
                }
            }
        }

        /// <summary>
        /// Only GameObjects are destroyed here, at the end of the frame. Destroying a component is
        /// ignored, whereas Unity removes that component.
        /// </summary>
        internal static void Destroy(Object obj)
        {
            if (obj is GameObject g && g != null && !doomed.Contains(g))
            {
                doomed.Add(g);
            }
        }

        static void Remove(GameObject g)
        {
            if (g.destroyed)
            {
                return;
            }
            if (g.transform.parent is null)
            {
                Roots.Remove(g);
            }
            else
            {
                g.transform.parent.children.Remove(g.transform);
            }
            Kill(g);
        }

        static void Kill(GameObject g)
        {
            g.destroyed = g.transform.destroyed = true;
            foreach (var c in g.components)
            {
                c.destroyed = true;
            }
            foreach (var child in g.transform.children)
            {
                Kill(child.gameObject);
            }
        }

        internal static void Load(string name)
        {
            nextScene = name;
        }

        static void End()
        {
            foreach (var g in doomed)
            {
                Remove(g);
            }
            doomed.Clear();
            Input.down = false;
            foreach (var source in Active().SelectMany(g => g.GetComponents<AudioSource>()).Where(s => s.loop))
            {
                source.Hear();
            }
            if (nextScene != null)
            {
                LoadNow();
            }
        }

        static void LoadNow()
        {
            foreach (var g in Roots.Where(g => !g.kept).ToList())
            {
                Remove(g);
            }
            SceneName = nextScene;
            nextScene = null;
            Console.WriteLine("scene: " + SceneName);
            building = true;
            Scenes[SceneName]();
            building = false;
            foreach (var g in Roots.ToList())
            {
                Wake(g);
            }
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static class Time
    {
        internal static int frame;

        /// <summary>
        /// Time is counted in frames at a fixed 60 per second, not measured as in Unity, so every
        /// frame lasts exactly 1/60 second.
        /// </summary>
        public static float time => frame / 60f;

        public static float deltaTime => 1 / 60f;
    }

    public static class Input
    {
        public static Vector3 mousePosition;
        internal static bool down;

        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && down;
        }
    }

    public static class Cursor
    {
        public static bool visible = true;
    }

    public static class Application
    {
        /// <summary>
        /// This only prints the address; unlike Unity, it opens no browser.
        /// </summary>
        public static void OpenURL(string url)
        {
            Console.WriteLine("open URL: " + url);
        }

        public static void Quit()
        {
            Console.WriteLine("quit");
            Engine.Quit = true;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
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
        public static void LoadScene(string sceneName)
        {
            Engine.Load(sceneName);
        }

        public static Scene GetActiveScene()
        {
            return new Scene { name = Engine.SceneName };
        }
    }
}
