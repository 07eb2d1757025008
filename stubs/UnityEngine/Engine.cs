// Stand-in for the Unity engine: the player loop the host drives. Each Frame runs Start for new
// behaviours, the fixed steps (FixedUpdate and physics events), mouse events, Update, coroutines,
// LateUpdate, the due Destroys, and clears the one-frame input. Messages are found by name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Component> components = new List<Component>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static List<(Object obj, float at)> pendingDestroys = new List<(Object, float)>();
        internal static bool loading;
        static float fixedAccumulator;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>What a player would see and hear: one line an event.</summary>
        public static event Action<string> Output;

        /// <summary>Exceptions thrown by scripts; as in Unity they are logged and the frame goes on.</summary>
        public static readonly List<Exception> Errors = new List<Exception>();

        /// <summary>Empties the scene and sets time, input and settings back to their defaults.</summary>
        public static void Reset()
        {
            objects.Clear();
            components.Clear();
            coroutines.Clear();
            pendingDestroys.Clear();
            Errors.Clear();
            Output = null;
            fixedAccumulator = 0;
            Time.Reset();
            Input.Reset();
            Physics.Reset();
            Application.quitRequested = Application.isEditor = false;
            AudioListener.volume = 1;
            RenderSettings.ambientLight = Color.white;
            loading = true;
        }

        /// <summary>Ends the scene's loading: every active behaviour gets Awake.</summary>
        public static void Loaded()
        {
            loading = false;
            foreach (GameObject o in objects.ToList())
                if (o.live)
                    AwakeAll(o);
        }

        /// <summary>Makes the object and its children a prefab: never updated or found, only copied.</summary>
        public static void MakePrefab(GameObject o)
        {
            o.prefab = true;
            foreach (Transform child in o.transform.children)
                MakePrefab(child.gameObject);
        }

        internal static void Report(string line, GameObject about)
        {
            if (!about.prefab)
                Say(line);
        }

        internal static void Say(string line)
        {
            if (!loading)
                Output?.Invoke(line);
        }

        internal static void Awake(Component c)
        {
            if (c is Behaviour b && !b.awoken)
            {
                b.awoken = true;
                Send(b, "Awake", null);
            }
        }

        internal static void AwakeAll(GameObject o)
        {
            if (loading || !o.live)
                return;
            foreach (Component c in o.components.ToList())
                Awake(c);
            foreach (Transform child in o.transform.children.ToList())
                AwakeAll(child.gameObject);
        }

        static MethodInfo Method(Type type, string name)
        {
            if (!methods.TryGetValue((type, name), out MethodInfo m))
            {
                for (Type t = type; t != null && m == null; t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
                methods[(type, name)] = m;
            }
            return m;
        }

        /// <summary>Calls a message on one behaviour if it has it; an IEnumerator result runs as a coroutine.</summary>
        internal static void Send(Behaviour b, string name, object arg)
        {
            MethodInfo m = Method(b.GetType(), name);
            // Disabled behaviours get no message here, Awake included, though they are still
            // marked awoken. Unity calls Awake on a disabled script of an active object and sends
            // trigger and collision messages to disabled scripts.
            if (m == null || !b.enabled || !b.gameObject.live)
                return;
            try
            {
                object result = m.Invoke(b, m.GetParameters().Length == 1 ? new[] { arg } : null);
                if (result is IEnumerator routine && b is MonoBehaviour mb)
                    StartCoroutine(mb, routine);
            }
            catch (TargetInvocationException e)
            {
                Errors.Add(e.InnerException);
            }
        }

        static void Broadcast(string name, bool startedOnly = true)
        {
            foreach (Component c in components.ToList())
                if (c is Behaviour b && !b.destroyed && (b.started || !startedOnly))
                    Send(b, name, null);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine co = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(co);
            Step(co);
            return co;
        }

        static void Step(Coroutine co)
        {
            try
            {
                if (!co.routine.MoveNext())
                {
                    co.done = true;
                    return;
                }
            }
            catch (Exception e)
            {
                co.done = true;
                Errors.Add(e);
                return;
            }
            co.yieldFrame = Time.frameCount;
            // Only WaitForSeconds delays a coroutine here. Any other yielded value, such as
            // WaitForEndOfFrame or a nested coroutine, resumes it on the next frame, where Unity
            // would wait for that event or for the nested coroutine to end.
            co.resumeAt = co.routine.Current is WaitForSeconds w ? Time.time + w.seconds : Time.time;
        }

        /// <summary>One frame of dt seconds of real time.</summary>
        public static void Frame(float dt)
        {
            Time.frameCount++;
            Time.deltaTime = dt * Time.timeScale;
            Time.time += Time.deltaTime;
            foreach (Component c in components.ToList())
                if (c is Behaviour b && b.awoken && !b.started && !b.destroyed && b.enabled && b.gameObject.live)
                {
                    b.started = true;
                    Send(b, "Start", null);
                }
            float frameDelta = Time.deltaTime;
            fixedAccumulator += frameDelta;
            while (fixedAccumulator >= Time.fixedDeltaTime)
            {
                fixedAccumulator -= Time.fixedDeltaTime;
                Time.deltaTime = Time.fixedDeltaTime;
                Broadcast("FixedUpdate");
                Physics.Step();
            }
            Time.deltaTime = frameDelta;
            // Only OnMouseDown is sent, for the left button and through Camera.main. Unity also
            // sends OnMouseUp, OnMouseEnter, OnMouseExit, OnMouseOver and OnMouseDrag.
            if (Input.GetMouseButtonDown(0) && Camera.main != null
                && Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out RaycastHit hit))
                hit.collider.gameObject.SendMessage("OnMouseDown");
            Broadcast("Update");
            foreach (Coroutine co in coroutines.ToList())
            {
                if (co.done)
                    continue;
                if (co.owner.destroyed || !co.owner.gameObject.live)
                    co.done = true;
                else if (co.yieldFrame < Time.frameCount && Time.time >= co.resumeAt)
                    Step(co);
            }
            coroutines.RemoveAll(co => co.done);
            Broadcast("LateUpdate");
            foreach (var due in pendingDestroys.Where(d => d.at <= Time.time).ToList())
            {
                pendingDestroys.Remove(due);
                DestroyNow(due.obj, true);
            }
            Input.EndFrame();
        }

        static void DestroyNow(Object obj, bool report)
        {
            if (!obj)
                return;
            if (obj is GameObject go)
            {
                if (report && go.live)
                    Report("hidden " + go.name, go);
                foreach (Transform child in go.transform.children.ToList())
                    DestroyNow(child.gameObject, false);
                go.transform.parent?.children.Remove(go.transform);
                objects.Remove(go);
                foreach (Component c in go.components)
                {
                    c.destroyed = true;
                    components.Remove(c);
                }
            }
            else if (obj is Component c)
            {
                c.gameObject.components.Remove(c);
                components.Remove(c);
            }
            obj.destroyed = true;
        }

        /// <summary>Instantiate: copies the object with its children and components; references
        /// into the original point into the copy.</summary>
        internal static GameObject Copy(GameObject original)
        {
            var map = new Dictionary<object, object>();
            GameObject root = Clone(original, null, map);
            Func<object, object> remap = null;
            remap = v =>
            {
                if (v is Object o && map.TryGetValue(o, out object mapped))
                    return mapped;
                if (v is Object[] array && array.Any(e => !(e is null) && map.ContainsKey(e)))
                {
                    Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                    for (int i = 0; i < array.Length; i++)
                        copy.SetValue(remap(array[i]), i);
                    return copy;
                }
                return v;
            };
            foreach (var pair in map.ToList())
                if (pair.Key is Component source)
                    source.CopyTo((Component)pair.Value, remap);
            root.name = original.name + "(Clone)";
            Report("shown " + root.name, root);
            AwakeAll(root);
            return root;
        }

        static GameObject Clone(GameObject source, Transform parent, Dictionary<object, object> map)
        {
            GameObject copy = new GameObject(source.name) { tag = source.tag, layer = source.layer, activeSelfValue = source.activeSelf };
            map[source] = copy;
            map[source.transform] = copy.transform;
            if (parent != null)
                copy.transform.parent = parent;
            foreach (Component c in source.components.Where(c => !(c is Transform)))
            {
                Component cc = (Component)Activator.CreateInstance(c.GetType());
                cc.owner = copy;
                if (c is Behaviour b)
                    ((Behaviour)cc).enabled = b.enabled;
                copy.components.Add(cc);
                components.Add(cc);
                map[c] = cc;
            }
            foreach (Transform child in source.transform.children)
                Clone(child.gameObject, copy.transform, map);
            return copy;
        }
    }

    public static class Time
    {
        public static float deltaTime, time, fixedDeltaTime = 0.02f, timeScale = 1;
        public static int frameCount;

        internal static void Reset()
        {
            deltaTime = time = 0;
            fixedDeltaTime = 0.02f;
            timeScale = 1;
            frameCount = 0;
        }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    /// <summary>
    /// Only None and Escape exist here, so Host.Key accepts no other key names.
    /// </summary>
    public enum KeyCode { None, Escape }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    /// <summary>Input the host sets before a frame; touches, mouse downs and key ups last one frame.</summary>
    public static class Input
    {
        public static Touch[] touches = new Touch[0];
        public static Vector3 acceleration;
        public static Vector3 mousePosition;
        public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static readonly HashSet<string> buttons = new HashSet<string>();
        public static readonly HashSet<int> mouseButtonsDown = new HashSet<int>();
        public static readonly HashSet<KeyCode> keysUp = new HashSet<KeyCode>();

        public static int touchCount => touches.Length;
        /// <summary>
        /// An axis that was never set reads 0 here, and GetButton likewise gives false; Unity
        /// throws an ArgumentException for an axis or button name not defined in its input
        /// settings.
        /// </summary>
        public static float GetAxis(string name) { return axes.TryGetValue(name, out float v) ? v : 0; }
        public static bool GetButton(string name) { return buttons.Contains(name); }
        public static bool GetMouseButtonDown(int button) { return mouseButtonsDown.Contains(button); }
        public static bool GetKeyUp(KeyCode key) { return keysUp.Contains(key); }

        internal static void EndFrame()
        {
            touches = new Touch[0];
            mouseButtonsDown.Clear();
            keysUp.Clear();
        }

        internal static void Reset()
        {
            EndFrame();
            acceleration = mousePosition = Vector3.zero;
            axes.Clear();
            buttons.Clear();
        }
    }
}
