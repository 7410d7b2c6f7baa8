// Stand-in for the Unity player loop (namespace UnityEngine): what the engine does between the
// game's scripts and the host. The host registers scene builders and prefabs, then runs frames:
// Awake, Start, FixedUpdate, Update, coroutines, 2D overlaps as circles, due destroys, scene loads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Player
    {
        /// <summary>The host's builders, by scene build index.</summary>
        public static Dictionary<int, Action> scenes;
        /// <summary>The prefabs that Resources.Load finds, by path.</summary>
        public static Dictionary<string, GameObject> resources;
        public static int scene;
        static int frameCount;

        internal static List<GameObject> objects;
        static List<Routine> routines;
        static List<KeyValuePair<Object, int>> dueDestroys;
        static HashSet<(Collider2D, Collider2D)> touching;
        static Dictionary<(Type, string), MethodInfo> messages;
        static int pendingScene;
        static bool inFrame;

        static Player()
        {
            Init();
        }

        static void Init()
        {
            scenes = new Dictionary<int, Action>();
            resources = new Dictionary<string, GameObject>();
            scene = -1;
            objects = new List<GameObject>();
            routines = new List<Routine>();
            dueDestroys = new List<KeyValuePair<Object, int>>();
            touching = new HashSet<(Collider2D, Collider2D)>();
            messages = new Dictionary<(Type, string), MethodInfo>();
            pendingScene = -1;
            AudioListener.volume = 1f;
        }

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public int resumeFrame;
        }

        /// <summary>A new play, as after Unity's domain reload: every static field of these
        /// assemblies and of the stand-ins is cleared, then the engine's own state is made anew.
        /// The game's static fields all start empty; the stand-ins make theirs when first used.</summary>
        public static void Reset(params Assembly[] assemblies)
        {
            foreach (Assembly assembly in assemblies.Append(typeof(Player).Assembly))
            {
                foreach (Type type in assembly.GetTypes().Where(t => !t.ContainsGenericParameters))
                {
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (!field.IsLiteral && !field.IsInitOnly) field.SetValue(null, null);
                    }
                }
            }
            Init();
        }

        /// <summary>An object made outside every scene: never updated, found or unloaded.</summary>
        public static GameObject Prefab(string name, params Type[] components)
        {
            GameObject go = new GameObject(name, components);
            go.prefab = true;
            return go;
        }

        static bool IsPrefab(GameObject go)
        {
            return go.transform.root.gameObject.prefab;
        }

        /// <summary>Active, undestroyed scene objects in the order they were made.</summary>
        public static IEnumerable<GameObject> Live()
        {
            return objects.Where(go => go.activeInHierarchy && !IsPrefab(go)).ToList();
        }

        static IEnumerable<MonoBehaviour> Behaviours()
        {
            return Live().SelectMany(go => go.components.OfType<MonoBehaviour>()).ToList();
        }

        static bool Runs(MonoBehaviour b)
        {
            return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;
        }

        static void Send(Component target, string message, object argument = null)
        {
            foreach (MonoBehaviour b in target.gameObject.components.OfType<MonoBehaviour>().ToList())
            {
                if (Runs(b)) CallOn(b, message, argument);
            }
        }

        /// <summary>
        /// Awake runs only at the start of the next Frame or at the end of a scene load, not inside
        /// Instantiate as in Unity, so a fresh copy has not yet run its Awake when Instantiate
        /// returns.
        /// </summary>
        static void AwakeAll()
        {
            foreach (MonoBehaviour b in Behaviours().Where(b => !b.awoken))
            {
                b.awoken = true;
                if (!b.destroyed && b.gameObject.activeInHierarchy) CallOn(b, "Awake");
            }
        }

        /// <summary>Calls the message by name, private or public, with or without its argument.</summary>
        static void CallOn(MonoBehaviour b, string message, object argument = null)
        {
            MethodInfo method;
            if (!messages.TryGetValue((b.GetType(), message), out method))
            {
                method = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                messages[(b.GetType(), message)] = method;
            }
            try
            {
                if (method != null) method.Invoke(b, method.GetParameters().Length == 0 ? null : new[] { argument });
            }
            catch (TargetInvocationException e)
            {
                // As in Unity, a script's exception is logged and the frame goes on.
                Debug.Log(e.InnerException);
            }
        }

        /// <summary>Runs one frame of 1/60 s.</summary>
        public static void Frame()
        {
            inFrame = true;
            frameCount++;
            AwakeAll();
            foreach (MonoBehaviour b in Behaviours().Where(b => b.awoken && !b.started))
            {
                if (Runs(b))
                {
                    b.started = true;
                    CallOn(b, "Start");
                }
            }
            // FixedUpdate runs exactly once per frame, ahead of every Update, while Unity runs it
            // as often as its fixed timestep fits into the elapsed time, which can be zero or
            // several times in one frame.
            foreach (string message in new[] { "FixedUpdate", "Update" })
            {
                foreach (MonoBehaviour b in Behaviours().Where(b => b.started))
                {
                    if (Runs(b)) CallOn(b, message);
                }
            }
            foreach (Routine routine in routines.ToList())
            {
                if (routine.owner.destroyed || !routine.owner.gameObject.activeInHierarchy) routines.Remove(routine);
                else if (frameCount >= routine.resumeFrame) Step(routine);
            }
            Physics();
            foreach (var due in dueDestroys.Where(d => d.Value <= frameCount).ToList())
            {
                dueDestroys.Remove(due);
                DestroyNow(due.Key);
            }
            Input.mouse = false;
            Input.key = KeyCode.None;
            inFrame = false;
            if (pendingScene >= 0) LoadScene(pendingScene);
        }

        /// <summary>Presses the mouse button in the next frame and runs it.</summary>
        public static void Tap()
        {
            Input.mouse = true;
            Frame();
        }

        public static void Press(KeyCode key)
        {
            Input.key = key;
            Frame();
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            Routine routine = new Routine { owner = owner, body = body };
            routines.Add(routine);
            Step(routine);
        }

        static void Step(Routine routine)
        {
            if (!routine.body.MoveNext())
            {
                routines.Remove(routine);
                return;
            }
            WaitForSeconds wait = routine.body.Current as WaitForSeconds;
            routine.resumeFrame = frameCount + (wait == null ? 1 : FramesIn(wait.seconds));
        }

        /// <summary>Whole frames of 1/60 s until that many seconds have passed, at least one.</summary>
        static int FramesIn(float seconds)
        {
            // Time is counted in frames at a fixed 60 per second rather than measured as in Unity;
            // for example 0.5 s gives ceil(30 - 0.001) = 30 frames, and 0 s still gives 1.
            return Math.Max(1, (int)Math.Ceiling(seconds * 60f - 0.001f));
        }

        /// <summary>
        /// Unlike Unity, no OnTriggerExit2D, OnCollisionExit2D or OnCollisionStay2D is ever sent. A
        /// pair is found only when at least one side has a Rigidbody2D and the centres are closer
        /// than the summed radii; for example, two radii of 0.5 touch below a distance of 1.
        /// </summary>
        static void Physics()
        {
            List<Collider2D> colliders = Live().SelectMany(go => go.components.OfType<Collider2D>()).Where(c => c.enabled).ToList();
            bool[] bodies = colliders.Select(c => c.GetComponent<Rigidbody2D>() != null).ToArray();
            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i];
                    Collider2D b = colliders[j];
                    if (!bodies[i] && !bodies[j]) continue;
                    Vector3 d = a.transform.position - b.transform.position;
                    if (Math.Sqrt(d.x * d.x + d.y * d.y) >= a.Radius + b.Radius) continue;
                    now.Add((a, b));
                    bool trigger = a.isTrigger || b.isTrigger;
                    if (!touching.Contains((a, b)))
                    {
                        Send(a, trigger ? "OnTriggerEnter2D" : "OnCollisionEnter2D", trigger ? b : (object)new Collision2D(b.gameObject));
                        Send(b, trigger ? "OnTriggerEnter2D" : "OnCollisionEnter2D", trigger ? a : (object)new Collision2D(a.gameObject));
                    }
                    else if (trigger)
                    {
                        Send(a, "OnTriggerStay2D", b);
                        Send(b, "OnTriggerStay2D", a);
                    }
                }
            }
            touching = now;
        }

        internal static void Destroy(Object obj, float seconds)
        {
            // A delay of zero or less destroys at once, so the object is gone for the rest of this
            // frame, whereas Unity waits until the end of the current update loop.
            if (seconds <= 0f) DestroyNow(obj);
            else dueDestroys.Add(new KeyValuePair<Object, int>(obj, frameCount + FramesIn(seconds)));
        }

        static void DestroyNow(Object obj)
        {
            Component component = obj as Component;
            if (component != null)
            {
                component.destroyed = true;
                component.gameObject.components.Remove(component);
                return;
            }
            GameObject go = (GameObject)obj;
            if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
            Forget(go);
        }

        static void Forget(GameObject go)
        {
            go.destroyed = true;
            objects.Remove(go);
            foreach (Component component in go.components) component.destroyed = true;
            foreach (Transform child in go.transform.children) Forget(child.gameObject);
        }

        /// <summary>Copies an object with its children and components; a field that points inside
        /// the copied tree points at the copy.</summary>
        internal static GameObject Copy(GameObject original)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(original, map);
            foreach (Object made in map.Values.Where(o => o is Component && !(o is Transform)).ToList())
            {
                for (Type type = made.GetType(); type != typeof(Component); type = type.BaseType)
                {
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        Object value = field.GetValue(made) as Object;
                        if (value != null && map.ContainsKey(value)) field.SetValue(made, map[value]);
                    }
                }
            }
            return copy;
        }

        static GameObject CopyTree(GameObject original, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(original.name, original.transform is RectTransform ? new[] { typeof(RectTransform) } : Type.EmptyTypes);
            copy.tag = original.tag;
            copy.active = original.active;
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localAngle = original.transform.localAngle;
            map[original] = copy;
            map[original.transform] = copy.transform;
            foreach (Component component in original.components.Where(c => !(c is Transform)))
            {
                Component made = component.Clone();
                if (made is MonoBehaviour b) b.awoken = b.started = false;
                copy.Attach(made);
                map[component] = made;
            }
            foreach (Transform child in original.transform.children)
            {
                CopyTree(child.gameObject, map).transform.SetParent(copy.transform, false);
            }
            return copy;
        }

        /// <summary>At once outside a frame, else at the end of the frame: every object not kept
        /// is unloaded, the scene's builder runs and its objects wake.</summary>
        public static void LoadScene(int index)
        {
            pendingScene = index;
            if (inFrame) return;
            pendingScene = -1;
            foreach (GameObject go in objects.Where(o => !o.transform.root.gameObject.kept && !IsPrefab(o) && o.transform.parent == null).ToList())
            {
                Forget(go);
            }
            touching.Clear();
            scene = index;
            scenes[index]();
            AwakeAll();
        }
    }
}
