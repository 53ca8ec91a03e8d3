// Stand-in for the Unity player loop. Not a Unity type: it is the host's handle on the stand-in engine.
// One thread, simulated time: each Frame() advances Time by a fixed step and runs Start, FixedUpdate and
// 2D physics, mouse messages, Update, coroutines, tweens, LateUpdate, then end-of-frame work
// (WaitForEndOfFrame, Destroy, scene loads). Scene contents come from the host through SceneBuilder.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// Every registered GameObject sits in one list, Destroy requests wait in a queue until the end
    /// of the frame, and each running coroutine is a stack of nested enumerators. Messages are
    /// delivered by reflection, and each lookup is cached by type, name and argument count. While
    /// BuildScene runs, added behaviours are collected in the deferred list instead of being woken.
    /// Awake and OnEnable therefore reach a scene's scripts only after the whole scene exists and
    /// after the BeforeSceneLoad initializers have run.
    /// </summary>
    public static class Engine
    {
        /// <summary>Every line the engine and the stand-ins report, in order.</summary>
        public static readonly List<string> records = new List<string>();
        public static event Action<string> Logged;

        /// <summary>Fills a scene that is being loaded; returns false when there is no such scene.</summary>
        public static Func<string, bool> SceneBuilder;
        /// <summary>Scene names in build order; index 0 is loaded at boot.</summary>
        public static string[] buildScenes = new string[0];
        /// <summary>Called once a frame before the scripts update (input-driven plug-ins such as EasyTouch).</summary>
        public static event Action BeforeUpdate;
        /// <summary>Called once a frame after the scripts update (tween engines).</summary>
        public static event Action AfterUpdate;

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Object> toDestroy = new List<Object>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Action> nextFrame = new List<Action>();
        static List<Component> deferred;
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        public static void Log(string line)
        {
            records.Add(line);
            Logged?.Invoke(line);
        }

        internal static IEnumerable<GameObject> LiveObjects() => objects.ToArray().Where(o => !o.destroyed && !o.prefab);

        /// <summary>Every object in the loaded scenes, active or not.</summary>
        public static GameObject[] Objects() => LiveObjects().ToArray();

        internal static void Register(GameObject go)
        {
            go.sceneHandle = SceneManager.activeHandle;
            objects.Add(go);
        }

        /// <summary>Marks an object as a prefab: it is kept out of the scene and only cloned by Instantiate.</summary>
        public static GameObject MakePrefab(GameObject go)
        {
            foreach (Transform t in go.GetComponentsInChildren<Transform>(true)) t.gameObject.prefab = true;
            return go;
        }

        /// <summary>Runs an action at the start of the next frame (used by stand-ins that answer later).</summary>
        public static void OnNextFrame(Action action) => nextFrame.Add(action);

        // ----- lifecycle -----

        internal static void ComponentAdded(Component c)
        {
            if (!(c is Behaviour b)) return;
            if (deferred != null) { deferred.Add(b); return; }
            if (c.gameObject.activeInHierarchy && !c.gameObject.prefab) Activate(b);
        }

        internal static void Activate(Behaviour b)
        {
            if (!b.awoken)
            {
                b.awoken = true;
                Send(b, "Awake");
            }
            if (b.enabled && !b.enableSent && !b.destroyed && b.gameObject.activeInHierarchy)
            {
                b.enableSent = true;
                Send(b, "OnEnable");
            }
        }

        internal static void Deactivate(Behaviour b, bool stopCoroutines)
        {
            if (b.enableSent)
            {
                b.enableSent = false;
                Send(b, "OnDisable");
            }
            if (stopCoroutines)
                foreach (Coroutine co in coroutines) if (co.owner == b) co.done = true;
        }

        internal static void ActivationChanged(GameObject go, bool active)
        {
            if (deferred != null || go.prefab) return;
            foreach (Component c in go.components.ToArray())
                if (c is Behaviour b)
                {
                    if (active) Activate(b);
                    else Deactivate(b, true);
                }
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.activeSelf) ActivationChanged(child.gameObject, active);
        }

        internal static Component ReplaceTransform(GameObject go)
        {
            Transform old = go.transform;
            RectTransform rect = new RectTransform { localPosition = old.localPosition, localRotation = old.localRotation, localScale = old.localScale };
            rect.gameObject = go;
            rect.parentTransform = old.parentTransform;
            rect.children = old.children;
            if (old.parentTransform != null) old.parentTransform.children[old.parentTransform.children.IndexOf(old)] = rect;
            foreach (Transform child in rect.children) child.parentTransform = rect;
            go.components[0] = rect;
            go.transform = rect;
            return rect;
        }

        /// <summary>Sends a message: the most derived method of that name, public or not, is invoked.</summary>
        public static void Send(Component c, string name, params object[] args)
        {
            MethodInfo method = FindMethod(c.GetType(), name, args.Length);
            if (method == null) return;
            try
            {
                method.Invoke(c, method.GetParameters().Length == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }

        static MethodInfo FindMethod(Type type, string name, int argCount)
        {
            if (methods.TryGetValue((type, name, argCount), out MethodInfo found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && (m.GetParameters().Length == argCount || m.GetParameters().Length == 0)
                        && (found == null || m.GetParameters().Length > found.GetParameters().Length))
                        found = m;
                if (found != null) break;
            }
            methods[(type, name, argCount)] = found;
            return found;
        }

        /// <summary>Sends a message to every script of every live, active object (application events).</summary>
        public static void SendToAll(string name, params object[] args)
        {
            foreach (GameObject go in LiveObjects())
                if (go.activeInHierarchy)
                    foreach (Component c in go.components.ToArray())
                        if (c is MonoBehaviour b && b.enabled) Send(b, name, args);
        }

        // ----- destroy and clone -----

        internal static void Destroy(Object obj)
        {
            if (!Object.IsNull(obj) && !toDestroy.Contains(obj)) toDestroy.Add(obj);
        }

        static void DestroyNow(Object obj)
        {
            if (Object.IsNull(obj)) return;
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
                foreach (Component c in go.components.ToArray()) DestroyComponent(c);
                go.transform.parentTransform?.children.Remove(go.transform);
                go.destroyed = true;
                objects.Remove(go);
            }
            else if (obj is Component c)
            {
                if (c is Transform) DestroyNow(c.gameObject);
                else
                {
                    DestroyComponent(c);
                    c.gameObject.components.Remove(c);
                }
            }
            else obj.destroyed = true;
        }

        static void DestroyComponent(Component c)
        {
            if (c is Behaviour b)
            {
                Deactivate(b, true);
                if (b.awoken) Send(b, "OnDestroy");
            }
            c.destroyed = true;
        }

        internal static GameObject Clone(GameObject source, Transform parent, bool worldStays)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject clone = CloneTree(source, map);
            clone.name = source.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map)
                if (pair.Key is Component original)
                    CopyFields(original, (Component)pair.Value, map);
            if (parent != null) clone.transform.SetParent(parent, worldStays);
            foreach (Transform t in clone.GetComponentsInChildren<Transform>(true))
                foreach (Component c in t.gameObject.components.ToArray()) ComponentAdded(c);
            return clone;
        }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(source.name) { tag = source.tag, layer = source.layer };
            if (source.transform is RectTransform) ReplaceTransform(go);
            go.SetActive(source.activeSelf);
            map[source] = go;
            map[source.transform] = go.transform;
            foreach (Component c in source.components)
            {
                if (c is Transform) continue;
                Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.gameObject = go;
                if (copy is Behaviour b) b.enabled = ((Behaviour)c).enabled;
                go.components.Add(copy);
                map[c] = copy;
            }
            foreach (Transform child in source.transform.children)
                CloneTree(child.gameObject, map).transform.SetParent(go.transform, false);
            return go;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Fields of game scripts are copied only when public, so a private field
                    // marked [SerializeField] keeps its default in a clone, unlike Unity, which
                    // copies it; a public field of any type is copied, even a type Unity would not
                    // serialize.
                    bool serialized = f.IsPublic || t.Assembly == typeof(Engine).Assembly;
                    if (f.IsDefined(typeof(NonSerializedAttribute)) || !serialized || f.IsInitOnly) continue;
                    f.SetValue(to, CopyValue(f.GetValue(from), map));
                }
        }

        static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
            if (value is Array array)
            {
                Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(CopyValue(item, map));
                return copy;
            }
            // Any other reference, such as an instance of a [Serializable] class, is shared
            // between original and clone here, whereas Unity's Instantiate gives the clone its own
            // copy.
            return value;
        }

        // ----- coroutines -----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine { owner = owner };
            co.stack.Push(routine);
            coroutines.Add(co);
            Step(co);
            return co;
        }

        internal static void StopCoroutine(Coroutine co)
        {
            if (co != null) co.done = true;
        }

        static bool Ready(Coroutine co)
        {
            switch (co.waitFor)
            {
                case Coroutine other: return other.done;
                case AsyncOperation op: return op.isDone;
                case WWW www: return www.isDone;
            }
            return Time.time >= co.resumeAt;
        }

        static void Step(Coroutine co)
        {
            co.waitFor = null;
            co.endOfFrame = false;
            try
            {
                while (!co.done && co.stack.Count > 0)
                {
                    IEnumerator top = co.stack.Peek();
                    if (!top.MoveNext())
                    {
                        co.stack.Pop();
                        continue;
                    }
                    switch (top.Current)
                    {
                        case IEnumerator nested: co.stack.Push(nested); continue;
                        case WaitForSeconds wait: co.resumeAt = Time.time + wait.seconds; return;
                        case WaitForEndOfFrame _: co.endOfFrame = true; return;
                        case null: co.resumeAt = 0; return;
                        default: co.waitFor = top.Current; co.resumeAt = 0; return;
                    }
                }
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            co.done = true;
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.done || Object.IsNull(co.owner)) co.done = true;
                else if (co.endOfFrame == endOfFrame && (endOfFrame || Ready(co))) Step(co);
            }
            coroutines.RemoveAll(c => c.done);
        }

        // ----- scenes -----

        /// <summary>Builds a scene through SceneBuilder, then wakes what it created.</summary>
        internal static bool BuildScene(string name, Action beforeAwake)
        {
            deferred = new List<Component>();
            bool built = SceneBuilder != null && SceneBuilder(name);
            List<Component> created = deferred;
            deferred = null;
            beforeAwake?.Invoke();
            foreach (Component c in created)
                if (!c.destroyed && c.gameObject.activeInHierarchy && !c.gameObject.prefab) Activate((Behaviour)c);
            return built;
        }

        internal static void UnloadScene(int handle)
        {
            foreach (GameObject go in objects.ToArray())
                if (go.transform.parent == null && go.sceneHandle == handle) DestroyNow(go);
        }

        /// <summary>Starts the game: loads build scene 0 and runs the [RuntimeInitializeOnLoadMethod] methods around it.</summary>
        public static void Boot(params Assembly[] game)
        {
            SceneManager.Activate(buildScenes[0]);
            BuildScene(buildScenes[0], () => RunInitializers(game, RuntimeInitializeLoadType.BeforeSceneLoad));
            SceneManager.RaiseLoaded();
            RunInitializers(game, RuntimeInitializeLoadType.AfterSceneLoad);
        }

        static void RunInitializers(Assembly[] game, RuntimeInitializeLoadType when)
        {
            foreach (Assembly assembly in game)
                foreach (Type type in assembly.GetTypes())
                    foreach (MethodInfo m in type.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                    {
                        var attribute = m.GetCustomAttribute<RuntimeInitializeOnLoadMethodAttribute>();
                        if (attribute != null && attribute.loadType == when)
                            try { m.Invoke(null, null); }
                            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
                    }
        }

        // ----- the frame -----

        public static void Frame()
        {
            Time.Advance();
            Input.BeginFrame();
            foreach (Action action in nextFrame.ToArray())
            {
                nextFrame.Remove(action);
                action();
            }
            List<MonoBehaviour> scripts = Scripts();
            foreach (MonoBehaviour b in scripts)
                if (!b.started && b.isActiveAndEnabled && !b.destroyed)
                {
                    b.started = true;
                    Send(b, "Start");
                }
            // FixedUpdate is sent exactly once per frame, and 2D physics steps once by the frame's
            // deltaTime, whereas Unity runs both zero or more times per frame at its fixed
            // timestep.
            foreach (MonoBehaviour b in Scripts()) if (b.started && b.isActiveAndEnabled) Send(b, "FixedUpdate");
            Physics2D.Simulate(Time.deltaTime);
            if (Input.GetMouseButtonDown(0))
            {
                GameObject hit = Physics.Pick(Input.mousePosition);
                if (hit) hit.SendMessage("OnMouseDown");
            }
            BeforeUpdate?.Invoke();
            foreach (MonoBehaviour b in Scripts()) if (b.started && b.isActiveAndEnabled) Send(b, "Update");
            RunCoroutines(false);
            AfterUpdate?.Invoke();
            foreach (MonoBehaviour b in Scripts()) if (b.started && b.isActiveAndEnabled) Send(b, "LateUpdate");
            RunCoroutines(true);
            foreach (Object obj in toDestroy.ToArray()) DestroyNow(obj);
            toDestroy.Clear();
            SceneManager.LoadPending();
        }

        static List<MonoBehaviour> Scripts()
        {
            List<MonoBehaviour> scripts = new List<MonoBehaviour>();
            foreach (GameObject go in LiveObjects())
                foreach (Component c in go.components.ToArray())
                    if (c is MonoBehaviour b && !b.destroyed) scripts.Add(b);
            return scripts;
        }

        /// <summary>Runs frames until the given simulated seconds have passed.</summary>
        public static void Wait(float seconds)
        {
            float end = Time.unscaledTime + seconds;
            while (Time.unscaledTime < end - 1e-4f) Frame();
        }
    }
}
