// Stand-in for the Unity player loop: scenes, messages (Awake, OnEnable, Start, Update, OnDisable, OnDestroy),
// coroutines, the frame clock and key input. The host (example/) registers scenes and steps frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using AppodealAds.Unity.Api;

namespace UnityEngine
{
    public static class Engine
    {
        private static readonly List<GameObject> roots = new List<GameObject>();
        private static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        private static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        private static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        private static string pendingScene;
        // Above zero while a scene builder or Instantiate runs: Awake and OnEnable wait until it ends.
        private static int suspended;

        public static int frameCount { get; private set; }
        public static string sceneName { get; private set; }
        public static IReadOnlyList<GameObject> Roots { get { return roots; } }

        /// <summary>Drops every object, coroutine and scene and starts over with the given data folder.</summary>
        public static void Reset(string persistentDataPath)
        {
            foreach (GameObject root in roots.ToArray()) MarkDestroyed(root);
            roots.Clear();
            scenes.Clear();
            coroutines.Clear();
            pressed.Clear();
            keysDown.Clear();
            pendingScene = null;
            sceneName = null;
            frameCount = 0;
            Application.Reset(persistentDataPath);
            PlayerPrefs.Reload();
            Appodeal.Reset();
        }

        public static void RegisterScene(string name, Action builder) { scenes[name] = builder; }

        /// <summary>The key counts as pressed (Input.GetKeyDown) during the next frame.</summary>
        public static void PressKey(KeyCode key) { pressed.Add(key); }

        /// <summary>Runs one frame: Start for new behaviours, Update, coroutines, then a pending scene load.</summary>
        public static void Step()
        {
            frameCount++;
            keysDown.UnionWith(pressed);
            pressed.Clear();
            List<MonoBehaviour> behaviours = Behaviours();
            foreach (MonoBehaviour b in behaviours)
            {
                if (Runs(b) && !b.started)
                {
                    b.started = true;
                    Send(b, "Start");
                }
            }
            foreach (MonoBehaviour b in behaviours)
            {
                if (Runs(b) && b.started) Send(b, "Update");
            }
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (!c.done && c.Ready()) Advance(c);
            }
            keysDown.Clear();
            if (pendingScene != null) LoadPending();
        }

        internal static void LoadScene(string name)
        {
            if (!scenes.ContainsKey(name))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
                return;
            }
            pendingScene = name;
        }

        private static void LoadPending()
        {
            string name = pendingScene;
            pendingScene = null;
            foreach (GameObject root in roots.ToArray())
            {
                if (!root.dontDestroy) Destroy(root);
            }
            sceneName = name;
            suspended++;
            scenes[name]();
            suspended--;
            foreach (GameObject root in roots.ToArray()) WakeTree(root);
        }

        private static bool Runs(MonoBehaviour b) { return !b.destroyed && b.enabled && b.awoken && b.gameObject.activeInHierarchy; }

        private static List<MonoBehaviour> Behaviours()
        {
            var result = new List<MonoBehaviour>();
            foreach (GameObject root in roots.ToArray()) Collect(root.transform, result);
            return result;
        }

        private static void Collect(Transform t, List<MonoBehaviour> result)
        {
            foreach (Component c in t.gameObject.Components)
            {
                if (c is MonoBehaviour b) result.Add(b);
            }
            for (int i = 0; i < t.childCount; i++) Collect(t.GetChild(i), result);
        }

        internal static void AddRoot(GameObject go) { roots.Add(go); }

        internal static void RemoveRoot(GameObject go) { roots.Remove(go); }

        #region Messages
        internal static void Send(Behaviour b, string message)
        {
            if (!(b is MonoBehaviour mb)) return;
            MethodInfo method = FindMessage(b.GetType(), message);
            if (method == null) return;
            try
            {
                if (method.Invoke(b, null) is IEnumerator routine) mb.StartCoroutine(routine);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }

        // Unity finds messages by name, private or inherited.
        private static MethodInfo FindMessage(Type type, string message)
        {
            if (messages.TryGetValue((type, message), out MethodInfo cached)) return cached;
            MethodInfo found = null;
            for (Type t = type; found == null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                found = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
            }
            messages[(type, message)] = found;
            return found;
        }

        // Awake (once) and OnEnable for a component whose object is active, unless a builder is running.
        internal static void Wake(Component c)
        {
            if (suspended > 0 || !(c is Behaviour b) || b.destroyed || !b.gameObject.activeInHierarchy) return;
            if (!b.awoken)
            {
                b.awoken = true;
                Send(b, "Awake");
            }
            if (b.enabled && !b.live && !b.destroyed && b.gameObject.activeInHierarchy)
            {
                b.live = true;
                Send(b, "OnEnable");
            }
        }

        private static void WakeTree(GameObject go)
        {
            if (!go.activeInHierarchy) return;
            foreach (Component c in go.Components.ToArray()) Wake(c);
            Transform t = go.transform;
            for (int i = 0; i < t.childCount; i++) WakeTree(t.GetChild(i).gameObject);
        }

        private static void Sleep(Behaviour b)
        {
            if (b.live)
            {
                b.live = false;
                Send(b, "OnDisable");
            }
        }

        private static void SleepTree(GameObject go)
        {
            foreach (Component c in go.Components.ToArray())
            {
                if (c is Behaviour b)
                {
                    Sleep(b);
                    StopCoroutines(b);
                }
            }
            Transform t = go.transform;
            for (int i = 0; i < t.childCount; i++)
            {
                if (t.GetChild(i).gameObject.activeSelf) SleepTree(t.GetChild(i).gameObject);
            }
        }

        internal static void ActiveChanged(GameObject go, bool wasActive)
        {
            if (wasActive == go.activeInHierarchy) return;
            if (wasActive) SleepTree(go);
            else WakeTree(go);
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (!b.awoken || !b.gameObject.activeInHierarchy) return;
            if (b.enabled) Wake(b);
            else Sleep(b);
        }
        #endregion

        #region Objects
        internal static void Destroy(Object obj)
        {
            if (obj == null) return;
            if (obj is GameObject go)
            {
                if (go.activeInHierarchy) SleepTree(go);
                go.transform.Reparent(null);
                RemoveRoot(go);
                MarkDestroyed(go);
            }
            else if (obj is Component c)
            {
                if (c is Behaviour b)
                {
                    Sleep(b);
                    StopCoroutines(b);
                }
                End(c);
                c.gameObject.Components.Remove(c);
            }
            else
            {
                obj.destroyed = true;
            }
        }

        private static void MarkDestroyed(GameObject go)
        {
            go.destroyed = true;
            foreach (Component c in go.Components.ToArray()) End(c);
            Transform t = go.transform;
            for (int i = 0; i < t.childCount; i++) MarkDestroyed(t.GetChild(i).gameObject);
        }

        // OnDestroy goes to a behaviour that had its Awake.
        private static void End(Component c)
        {
            if (c is Behaviour b && b.awoken) Send(b, "OnDestroy");
            c.destroyed = true;
        }

        internal static void DontDestroyOnLoad(Object target)
        {
            Transform t = target is GameObject go ? go.transform : ((Component)target).transform;
            while (t.parent != null) t = t.parent;
            t.gameObject.dontDestroy = true;
        }

        internal static Object[] FindObjectsOfType(Type type)
        {
            var result = new List<Object>();
            foreach (GameObject root in roots.ToArray()) Find(root, type, result);
            return result.ToArray();
        }

        private static void Find(GameObject go, Type type, List<Object> result)
        {
            if (!go.activeInHierarchy) return;
            foreach (Component c in go.Components)
            {
                if (type.IsInstanceOfType(c)) result.Add(c);
            }
            for (int i = 0; i < go.transform.childCount; i++) Find(go.transform.GetChild(i).gameObject, type, result);
        }

        /// <summary>
        /// Copies the whole tree of the original with its components and serialized fields; fields
        /// that point inside the tree point at the copies.
        /// </summary>
        internal static T Instantiate<T>(T original) where T : Object
        {
            GameObject source = original is GameObject go ? go : ((Component)(Object)original).gameObject;
            var map = new Dictionary<Object, Object>();
            suspended++;
            GameObject copy = CloneTree(source, null, map);
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Key is Component) CopyFields(pair.Key, pair.Value, map);
            }
            suspended--;
            WakeTree(copy);
            return (T)map[original];
        }

        private static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name);
            copy.SetActiveQuiet(source.activeSelf);
            if (parent != null) copy.transform.Reparent(parent);
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component c in source.Components)
            {
                if (c is Transform) continue;
                var clone = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.Attach(clone);
                map[c] = clone;
            }
            Transform t = source.transform;
            for (int i = 0; i < t.childCount; i++) CloneTree(t.GetChild(i).gameObject, copy.transform, map);
            return copy;
        }

        // Unity copies serialized fields: public or [SerializeField], no delegates.
        private static void CopyFields(Object source, Object target, Dictionary<Object, Object> map)
        {
            for (Type t = source.GetType(); t != typeof(Object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    f.SetValue(target, Remap(f.GetValue(source), map));
                }
            }
        }

        private static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out Object copy) ? copy : o;
            if (value is Array array)
            {
                var result = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) result.SetValue(Remap(array.GetValue(i), map), i);
                return result;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                var result = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) result.Add(Remap(item, map));
                return result;
            }
            return value;
        }
        #endregion

        #region Coroutines
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine(owner, routine);
            coroutines.Add(c);
            Advance(c);
            return c;
        }

        internal static void StopCoroutine(Coroutine c)
        {
            if (c == null) return;
            c.done = true;
            coroutines.Remove(c);
        }

        private static void StopCoroutines(Behaviour owner)
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.owner == owner) StopCoroutine(c);
            }
        }

        // Runs the coroutine to its next yield; a nested IEnumerator runs to its end first.
        private static void Advance(Coroutine c)
        {
            while (!c.done)
            {
                IEnumerator top = c.stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    StopCoroutine(c);
                    return;
                }
                if (!more)
                {
                    c.stack.Pop();
                    if (c.stack.Count == 0) StopCoroutine(c);
                    continue;
                }
                if (top.Current is IEnumerator nested)
                {
                    c.stack.Push(nested);
                    continue;
                }
                c.Wait(top.Current);
                return;
            }
        }
        #endregion
    }

    public sealed class Coroutine
    {
        internal readonly MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done;
        private object waitFor;
        private int waitFrame;
        private float resumeTime;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            stack.Push(routine);
        }

        internal void Wait(object instruction)
        {
            waitFor = instruction;
            waitFrame = Engine.frameCount;
            if (instruction is WaitForSeconds w) resumeTime = Time.time + w.seconds;
        }

        internal bool Ready()
        {
            if (waitFor is WaitForSeconds) return Time.time >= resumeTime - 0.0001f;
            if (waitFor is Coroutine other) return other.done;
            return Engine.frameCount > waitFrame;
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>Game time advances a fixed 1/60 s each frame.</summary>
    public static class Time
    {
        public static float deltaTime { get { return 1f / 60f; } }
        public static float time { get { return Engine.frameCount / 60f; } }
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) { return Engine.keysDown.Contains(key); }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Takes effect at the end of the frame; an unknown name logs an error.</summary>
        public static void LoadScene(string sceneName) { Engine.LoadScene(sceneName); }
    }
}
