// Stand-in for the Unity engine's player: the scene's objects, the player loop (input, Update, coroutines,
// fixed steps with physics, OnGUI), scene loading and the assets a scene registers. The host program
// (examples/Player, the tests) registers the scenes and assets, feeds input and runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        static readonly List<GameObject> scene = new List<GameObject>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<KeyValuePair<float, Object>> delayedDestroys = new List<KeyValuePair<float, Object>>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        static bool building;
        static AsyncOperation pendingLoad;
        static string pendingScene;
        static float fixedAccumulator;
        internal static int frameCount;
        internal static float time;
        internal static float unscaledDeltaTime;
        internal static float levelLoadTime;
        internal static readonly List<string> keysDown = new List<string>();
        internal static readonly List<Touch> touches = new List<Touch>();

        /// <summary>The exceptions that the scripts threw, logged as the engine logs them.</summary>
        public static readonly List<Exception> Errors = new List<Exception>();

        /// <summary>The labels that OnGUI drew in the last frame.</summary>
        public static readonly List<string> GuiLabels = new List<string>();

        public static void RegisterScene(string name, Action build) { scenes[name] = build; }

        /// <summary>Registers an asset under its path for Resources.Load; it leaves the scene.</summary>
        public static void RegisterAsset(string path, Object asset)
        {
            GameObject go = asset as GameObject;
            if (go != null) MarkAsset(go.transform);
            assets[path] = asset;
        }

        static void MarkAsset(Transform t)
        {
            t.gameObject.asset = true;
            scene.Remove(t.gameObject);
            foreach (Transform child in t.children) MarkAsset(child);
        }

        internal static Object LoadAsset(string path)
        {
            Object asset;
            return assets.TryGetValue(path, out asset) ? asset : null;
        }

        public static void PressKey(string key) { keysDown.Add(key); }

        public static void SetTouch(Touch touch) { touches.Add(touch); }

        public static void SeedRandom(int seed) { Random.generator = new System.Random(seed); }

        /// <summary>Loads a scene at once, as the player does with its first scene.</summary>
        public static void LoadScene(string name)
        {
            foreach (GameObject go in scene.ToArray())
            {
                if (!KeptOnLoad(go)) Destroy(go, 0f);
            }
            building = true;
            scenes[name]();
            building = false;
            foreach (GameObject go in scene.ToArray()) Awaken(go);
            levelLoadTime = time;
        }

        static bool KeptOnLoad(GameObject go)
        {
            for (Transform t = go.transform; t != null; t = t.parent)
            {
                if (t.gameObject.keepOnLoad) return true;
            }
            return false;
        }

        internal static AsyncOperation LoadSceneAsync(string name)
        {
            pendingLoad = new AsyncOperation();
            pendingScene = name;
            return pendingLoad;
        }

        /// <summary>Runs one frame of the player loop, of dt seconds of real time.</summary>
        public static void Frame(float dt)
        {
            frameCount++;
            unscaledDeltaTime = dt;
            float scaled = dt * Time.timeScale;
            time += scaled;
            Time.frameDeltaTime = scaled;

            if (pendingLoad != null) StepSceneLoad();

            ForEachBehaviour(b => { if (!b.started) { b.started = true; Invoke(b, "Start", null); } });

            fixedAccumulator += scaled;
            // One frame may run any number of fixed steps here, so a long frame runs them all,
            // whereas Unity caps the catch-up at Time.maximumDeltaTime.
            while (fixedAccumulator >= Time.fixedDeltaTime)
            {
                fixedAccumulator -= Time.fixedDeltaTime;
                Time.inFixedStep = true;
                ForEachBehaviour(b => Invoke(b, "FixedUpdate", null));
                Physics.Step();
                Time.inFixedStep = false;
            }

            ForEachBehaviour(b => { if (!b.started) { b.started = true; Invoke(b, "Start", null); } Invoke(b, "Update", null); });

            RunCoroutines();

            // No LateUpdate is sent after Update and the coroutines, as Unity's player loop would
            // send.
            foreach (KeyValuePair<float, Object> pending in delayedDestroys.ToArray())
            {
                if (pending.Key <= time)
                {
                    delayedDestroys.Remove(pending);
                    Destroy(pending.Value, 0f);
                }
            }

            GuiLabels.Clear();
            // OnGUI runs once a frame here, whereas Unity calls it once per GUI event, layout and
            // repaint at least, so GuiLabels holds each label once.
            ForEachBehaviour(b => Invoke(b, "OnGUI", null));

            keysDown.Clear();
            touches.Clear();
        }

        static void StepSceneLoad()
        {
            if (pendingLoad.progress < 0.9f)
            {
                // Progress grows by a fixed 0.3 each frame whatever the scene holds, and the scene
                // is built all at once after it reaches 0.9, whereas Unity's progress follows the
                // real load.
                pendingLoad.progress += 0.3f;
                return;
            }
            AsyncOperation operation = pendingLoad;
            pendingLoad = null;
            LoadScene(pendingScene);
            operation.progress = 1f;
            operation.isDone = true;
        }

        internal static IEnumerable<GameObject> SceneObjects() { return scene.ToArray(); }

        static void ForEachBehaviour(Action<MonoBehaviour> action)
        {
            foreach (GameObject go in scene.ToArray())
            {
                if (go.destroyed || !go.activeInHierarchy) continue;
                foreach (Component c in go.components.ToArray())
                {
                    MonoBehaviour b = c as MonoBehaviour;
                    if (b != null && b.enabled && !b.destroyed && go.activeInHierarchy) action(b);
                }
            }
        }

        internal static void Register(GameObject go)
        {
            scene.Add(go);
        }

        /// <summary>Sends Awake to the components of an active object, and its children, that have not had it.</summary>
        internal static void Awaken(GameObject go)
        {
            if (building || go.asset || !go.activeInHierarchy) return;
            // Only Awake is sent here, whereas Unity follows Awake with OnEnable, which these
            // behaviours never get.
            foreach (Component c in go.components.ToArray())
            {
                MonoBehaviour b = c as MonoBehaviour;
                if (b != null && !b.awoken)
                {
                    b.awoken = true;
                    Invoke(b, "Awake", null);
                }
            }
            foreach (Transform child in go.transform.children.ToArray()) Awaken(child.gameObject);
        }

        internal static GameObject Clone(GameObject original)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = CloneTree(original, null, map);
            copy.name = original.name + "(Clone)";
            foreach (Object o in map.Values)
            {
                if (o is Transform || o is GameObject) continue;
                foreach (FieldInfo field in AllFields(o.GetType()))
                {
                    Object target = field.GetValue(o) as Object;
                    Object mapped;
                    if (target != null && map.TryGetValue(target, out mapped)) field.SetValue(o, mapped);
                }
            }
            Awaken(copy);
            return copy;
        }

        static GameObject CloneTree(GameObject original, Transform parent, Dictionary<Object, Object> map)
        {
            Transform t = new Transform();
            t.localPosition = original.transform.localPosition;
            t.localRotation = original.transform.localRotation;
            t.localScale = original.transform.localScale;
            GameObject copy = new GameObject(original.name, t);
            copy.tag = original.tag;
            copy.active = original.active;
            scene.Add(copy);
            map[original] = copy;
            map[original.transform] = t;
            t.parent = parent;
            foreach (Component c in original.components)
            {
                if (c is Transform) continue;
                Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
                // Every field is copied, private and non-serialized ones too, and by reference, so
                // lists and arrays are shared with the original; Unity's Instantiate copies only
                // serialized fields and gives the copy its own lists.
                foreach (FieldInfo field in AllFields(c.GetType())) field.SetValue(cc, field.GetValue(c));
                cc.owner = copy;
                MonoBehaviour b = cc as MonoBehaviour;
                if (b != null) { b.awoken = false; b.started = false; }
                copy.components.Add(cc);
                map[c] = cc;
            }
            foreach (Transform child in original.transform.children) CloneTree(child.gameObject, t, map);
            return copy;
        }

        static IEnumerable<FieldInfo> AllFields(Type type)
        {
            for (Type t = type; t != null && t != typeof(Object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.Name != "owner" && f.Name != "awoken" && f.Name != "started") yield return f;
                }
            }
        }

        internal static void Destroy(Object obj, float delay)
        {
            if (obj == null || obj.destroyed) return;
            if (delay > 0f)
            {
                delayedDestroys.Add(new KeyValuePair<float, Object>(time + delay, obj));
                return;
            }
            // With no delay, destruction happens at once, inside the calling script's step, and
            // sends OnDestroy without OnDisable; Unity waits until after the current Update loop
            // and sends OnDisable first.
            GameObject go = obj as GameObject;
            if (go != null)
            {
                foreach (Transform child in go.transform.children.ToArray()) Destroy(child.gameObject, 0f);
                go.destroyed = true;
                foreach (Component c in go.components.ToArray())
                {
                    c.destroyed = true;
                    if (c is MonoBehaviour) Invoke(c, "OnDestroy", null);
                }
                scene.Remove(go);
                go.transform.parent = null;
                return;
            }
            Component component = obj as Component;
            if (component != null)
            {
                component.destroyed = true;
                component.gameObject.components.Remove(component);
                if (component is MonoBehaviour) Invoke(component, "OnDestroy", null);
            }
        }

        /// <summary>Sends a message to an object's behaviours after some seconds of game time.</summary>
        internal static void Schedule(Component target, float delay, string message)
        {
            Coroutine c = new Coroutine { owner = null, routine = Delayed(target, delay, message) };
            coroutines.Add(c);
            Step(c);
        }

        static IEnumerator Delayed(Component target, float delay, string message)
        {
            yield return new WaitForSeconds(delay);
            if (!target.destroyed) target.gameObject.SendMessage(message);
        }

        internal static MethodInfo FindMethod(Type type, string name)
        {
            string key = type.FullName + "." + name;
            MethodInfo method;
            if (methods.TryGetValue(key, out method)) return method;
            for (Type t = type; t != null && method == null; t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == name && m.GetParameters().Length <= 1) { method = m; break; }
                }
            }
            methods[key] = method;
            return method;
        }

        /// <summary>Calls a method of a behaviour by name, private ones too, converting the value to its parameter's type.</summary>
        internal static void Invoke(Component target, string name, object value)
        {
            MethodInfo method = FindMethod(target.GetType(), name);
            if (method == null) return;
            ParameterInfo[] parameters = method.GetParameters();
            object[] args = null;
            if (parameters.Length == 1)
            {
                Type type = parameters[0].ParameterType;
                args = new object[] { value == null || type.IsInstanceOfType(value) ? value : Convert.ChangeType(value, type) };
            }
            object result;
            try
            {
                result = method.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                // As the engine does: the exception is logged and the frame goes on.
                Errors.Add(e.InnerException);
                Debug.LogError(e.InnerException.ToString());
                return;
            }
            if (result is IEnumerator) StartCoroutine((MonoBehaviour)target, (IEnumerator)result, name);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            Coroutine c = new Coroutine { owner = owner, routine = routine, methodName = name };
            coroutines.Add(c);
            Step(c);
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour owner, string name)
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.owner == owner && c.methodName == name) Finish(c);
            }
        }

        static void Finish(Coroutine c)
        {
            c.finished = true;
            coroutines.Remove(c);
        }

        static bool Ready(Coroutine c)
        {
            if (c.lastFrame == frameCount) return false;
            object wait = c.routine.Current;
            if (wait is WaitForSeconds) return time >= c.resumeTime;
            if (wait is WWW) ((WWW)wait).Wait();
            if (wait is WWW) return ((WWW)wait).isDone;
            if (wait is Coroutine) return ((Coroutine)wait).finished;
            return true;
        }

        static void RunCoroutines()
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.finished) continue;
                // Coroutines stop here only when their owner or its object is destroyed, whereas
                // Unity also stops them when the object is deactivated.
                if (c.owner != null && (c.owner.destroyed || c.owner.gameObject.destroyed)) { Finish(c); continue; }
                if (Ready(c)) Step(c);
            }
        }

        static void Step(Coroutine c)
        {
            c.lastFrame = frameCount;
            bool running;
            try
            {
                running = c.routine.MoveNext();
            }
            catch (Exception e)
            {
                Errors.Add(e);
                Debug.LogError(e.ToString());
                running = false;
            }
            if (!running)
            {
                Finish(c);
                return;
            }
            WaitForSeconds seconds = c.routine.Current as WaitForSeconds;
            if (seconds != null) c.resumeTime = time + seconds.seconds;
        }
    }
}
