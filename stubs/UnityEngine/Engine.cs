// Stand-in for the Unity 4 player loop, not Unity itself: it holds the loaded scene, sends the
// lifecycle messages, runs invokes, coroutines and frames, and loads the scenes that the host
// registers (the host builds them in code; there are no scene files).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static int deferAwake;
        internal static double time;
        internal static int pendingLevel = -1;
        internal static string guiClick;
        internal static List<string> drawing = new List<string>();
        static readonly Dictionary<int, Action> builders = new Dictionary<int, Action>();
        static readonly Dictionary<string, int> levelNames = new Dictionary<string, int>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

        /// <summary>What OnGUI drew in the last frame.</summary>
        public static List<string> Drawn { get; private set; } = new List<string>();

        /// <summary>Every object of the loaded scene, inactive ones included.</summary>
        public static IReadOnlyList<GameObject> Objects { get { return objects; } }

        public static void AddLevel(int index, string name, Action build)
        {
            builders[index] = build;
            levelNames[name] = index;
        }

        internal static bool HasLevel(int index) { return builders.ContainsKey(index); }
        internal static int LevelIndex(string name) { return levelNames.TryGetValue(name, out int i) ? i : -1; }

        /// <summary>Clicks the IMGUI button with this label or texture name in the next OnGUI.</summary>
        public static void ClickGui(string label) { guiClick = label; }

        /// <summary>Takes a built object tree out of the scene: a prefab gets no calls, only copies.</summary>
        public static GameObject AsPrefab(GameObject go)
        {
            go.inScene = false;
            objects.Remove(go);
            foreach (Transform child in go.transform.children) AsPrefab(child.gameObject);
            return go;
        }

        public static void Boot(int level)
        {
            Application.LoadLevel(level);
            LoadPending();
        }

        /// <summary>Unloads everything, forgets the levels, prefs, time and keys: a fresh start.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray())
                if (go.transform.parent == null && go.activeInHierarchy) Deactivate(go);
            foreach (GameObject go in objects.ToArray()) Kill(go);
            builders.Clear();
            levelNames.Clear();
            destroyQueue.Clear();
            pendingLevel = -1;
            guiClick = null;
            Drawn = new List<string>();
            time = 0;
            Time.time = Time.deltaTime = 0;
            Time.frameCount = 0;
            Application.loadedLevel = 0;
            PlayerPrefs.DeleteAll();
            Input.Reset();
            Screen.Reset();
        }

        internal static List<GameObject> Live()
        {
            return objects.FindAll(go => !go.destroyed && go.activeInHierarchy);
        }

        static bool Runs(MonoBehaviour b)
        {
            return b.enabled && !b.destroyed && b.gameObject.inScene && b.gameObject.activeInHierarchy;
        }

        static List<MonoBehaviour> Behaviours()
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject go in Live())
                foreach (Component c in go.components)
                    if (c is MonoBehaviour b) list.Add(b);
            return list;
        }

        /// <summary>One frame: Start, Update, invokes, coroutines, LateUpdate, cameras, OnGUI, then destroys and a pending level load.</summary>
        public static void Frame(float deltaTime)
        {
            Time.frameCount++;
            Time.deltaTime = deltaTime;
            time += deltaTime;
            Time.time = (float)time;
            List<MonoBehaviour> all = Behaviours();
            foreach (MonoBehaviour b in all)
                if (Runs(b) && !b.started) { b.started = true; Call(b, "Start"); }
            foreach (MonoBehaviour b in all)
                if (Runs(b)) Call(b, "Update");
            foreach (MonoBehaviour b in all)
                foreach (Invocation i in b.invokes.ToArray())
                    if (time + 1e-4 >= i.due && b.invokes.Contains(i) && !b.destroyed && b.gameObject.activeInHierarchy)
                    {
                        if (i.rate < 0) b.invokes.Remove(i);
                        else i.due += i.rate;
                        Call(b, i.method);
                    }
            foreach (MonoBehaviour b in all)
                foreach (Coroutine c in b.routines.ToArray())
                    if (!c.done && c.Ready)
                    {
                        c.Step();
                        if (c.done) b.routines.Remove(c);
                    }
            foreach (MonoBehaviour b in all)
                if (Runs(b)) Call(b, "LateUpdate");
            foreach (string message in new[] { "OnPreCull", "OnPreRender", "OnPostRender" })
                foreach (MonoBehaviour b in all)
                    if (Runs(b) && b.camera != null && b.camera.enabled) Call(b, message);
            drawing = new List<string>();
            foreach (MonoBehaviour b in all)
                if (Runs(b)) Call(b, "OnGUI");
            Drawn = drawing;
            guiClick = null;
            // Queued destroys run only after OnGUI, so LateUpdate, the camera messages and OnGUI
            // of the same frame still see the object, while Unity finishes destruction after the
            // Update loop and before rendering.
            foreach (Object o in destroyQueue.ToArray())
            {
                // Only GameObjects are handled here: a component passed to Destroy is dropped when
                // the queue is cleared and stays attached, whereas Unity removes that component.
                if (o is GameObject go && !go.destroyed)
                {
                    if (go.activeInHierarchy) Deactivate(go);
                    if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
                    Kill(go);
                }
            }
            destroyQueue.Clear();
            Input.EndFrame();
            LoadPending();
        }

        static void LoadPending()
        {
            if (pendingLevel < 0) return;
            int level = pendingLevel;
            pendingLevel = -1;
            foreach (GameObject go in objects.ToArray())
                if (!go.persistent && go.transform.parent == null && go.activeInHierarchy) Deactivate(go);
            foreach (GameObject go in objects.ToArray())
                if (!go.persistent) Kill(go);
            Application.loadedLevel = level;
            Console.WriteLine("LoadLevel " + level);
            deferAwake++;
            builders[level]();
            deferAwake--;
            foreach (GameObject go in objects.ToArray())
                if (!go.persistent && go.activeInHierarchy)
                    foreach (Component c in go.components.ToArray())
                        if (c is MonoBehaviour b) Wake(b);
            foreach (GameObject go in objects.ToArray())
                if (go.persistent)
                    foreach (Component c in go.components.ToArray())
                        if (c is MonoBehaviour b) Call(b, "OnLevelWasLoaded", level);
        }

        /// <summary>
        /// Marks the object, its components and its children destroyed without sending OnDestroy,
        /// which Unity sends to the MonoBehaviours it destroys.
        /// </summary>
        static void Kill(GameObject go)
        {
            go.destroyed = true;
            foreach (Component c in go.components) c.destroyed = true;
            objects.Remove(go);
            foreach (Transform child in go.transform.children.ToArray()) Kill(child.gameObject);
        }

        internal static void Wake(MonoBehaviour b)
        {
            if (!b.awoken)
            {
                b.awoken = true;
                Call(b, "Awake");
            }
            if (b.enabled && !b.destroyed && b.gameObject.activeInHierarchy) Call(b, "OnEnable");
        }

        internal static void Activate(GameObject go)
        {
            if (!go.inScene) return;
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour b) Wake(b);
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.activeSelf) Activate(child.gameObject);
        }

        internal static void Deactivate(GameObject go)
        {
            if (!go.inScene) return;
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour b)
                {
                    if (b.enabled && b.awoken) Call(b, "OnDisable");
                    b.StopAllCoroutines();
                }
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.activeSelf) Deactivate(child.gameObject);
        }

        /// <summary>Calls a message by name, private methods included; an exception is logged, as Unity does, and the frame goes on.</summary>
        internal static bool Call(MonoBehaviour b, string method, params object[] args)
        {
            Type type = b.GetType();
            string key = type.FullName + "." + method + "/" + args.Length;
            if (!methods.TryGetValue(key, out MethodInfo m))
            {
                for (Type t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    foreach (MethodInfo candidate in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (candidate.Name == method && candidate.GetParameters().Length == args.Length) m = candidate;
                methods[key] = m;
            }
            if (m == null) return false;
            try
            {
                if (m.Invoke(b, args) is IEnumerator routine) b.StartCoroutine(routine);
            }
            catch (TargetInvocationException e)
            {
                Console.WriteLine("Exception in " + type.Name + "." + method + ": " + e.InnerException);
            }
            return true;
        }

        internal static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            // An original that is neither a GameObject nor a Component, such as an AudioClip,
            // fails this cast with an InvalidCastException, while Unity copies such assets too.
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            deferAwake++;
            GameObject copy = CloneTree(source, null, map);
            deferAwake--;
            copy.name = source.name + "(Clone)";
            foreach (Object o in map.Values)
                if (o is Component c && !(c is Transform)) Remap(c, map);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            if (copy.activeInHierarchy) Activate(copy);
            return map[original];
        }

        static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(source.name) { tag = source.tag };
            if (!source.activeSelf) go.SetActive(false);
            map[source] = go;
            map[source.transform] = go.transform;
            go.transform.parent = parent;
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localRotation = source.transform.localRotation;
            foreach (Component c in source.components)
            {
                if (c is Transform) continue;
                Component copy = (Component)c.Copy();
                copy.AfterCopy();
                go.Attach(copy);
                map[c] = copy;
            }
            foreach (Transform child in source.transform.children) CloneTree(child.gameObject, go.transform, map);
            return go;
        }

        /// <summary>References that point into the prefab are pointed into the copy.</summary>
        static void Remap(Component c, Dictionary<Object, Object> map)
        {
            for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (typeof(Object).IsAssignableFrom(f.FieldType))
                    {
                        if (f.GetValue(c) is Object value && map.TryGetValue(value, out Object mapped)) f.SetValue(c, mapped);
                    }
                    else if (f.FieldType.IsArray && typeof(Object).IsAssignableFrom(f.FieldType.GetElementType()) && f.GetValue(c) is Array array)
                    {
                        Array copy = (Array)array.Clone();
                        for (int i = 0; i < copy.Length; i++)
                            if (copy.GetValue(i) is Object value && map.TryGetValue(value, out Object mapped)) copy.SetValue(mapped, i);
                        f.SetValue(c, copy);
                    }
                }
        }
    }
}
