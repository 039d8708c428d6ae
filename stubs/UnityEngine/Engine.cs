// Stand-in for the Unity engine: the player loop, scene loading, Instantiate/Destroy and coroutines,
// plus the few calls the host uses to drive it (AddScene, Frame, PressKey, MarkAsset).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal int resumeFrame;
        internal float resumeTime;
    }

    public class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal int sceneIndex;
        public float progress;
        public bool isDone;
    }

    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Collider> colliders = new List<Collider>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(Object obj, float due)> destroys = new List<(Object, float)>();
        static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static bool building, inFrame;
        static int pendingScene = -1;

        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> nextKeys = new HashSet<KeyCode>();

        public static int frameCount { get; private set; }
        public static int loadedScene { get; private set; } = -1;
        public static string loadedSceneName => loadedScene < 0 ? "" : scenes[loadedScene].name;
        public static readonly List<string> guiLabels = new List<string>();
        public static readonly List<Exception> exceptions = new List<Exception>();
        public static TextWriter output = Console.Out;

        /// <summary>Registers a scene builder; the build index is the order of registration.</summary>
        public static void AddScene(string name, Action build)
        {
            int i = scenes.FindIndex(s => s.name == name);
            if (i >= 0) scenes[i] = (name, build); else scenes.Add((name, build));
        }

        internal static int SceneIndex(string name)
        {
            int i = scenes.FindIndex(s => s.name == name);
            if (i < 0) throw new ArgumentException("Scene '" + name + "' is not in the build");
            return i;
        }

        /// <summary>Loads at once outside a frame, at the end of the frame inside one.</summary>
        public static void LoadScene(int index)
        {
            if (index < 0 || index >= scenes.Count) throw new ArgumentException("Scene " + index + " is not in the build");
            if (inFrame) { pendingScene = index; return; }
            ClearScene();
            loadedScene = index;
            building = true;
            try { scenes[index].build(); }
            finally { building = false; }
            foreach (var o in objects.ToList()) if (o.transform.parent is null) AwakeTree(o);
        }

        /// <summary>Clears the scene, the saved prefs and the clock, for a fresh run.</summary>
        public static void Reset()
        {
            ClearScene();
            keys.Clear(); nextKeys.Clear(); guiLabels.Clear(); exceptions.Clear();
            PlayerPrefs.DeleteAll();
            Time.timeScale = 1f; Time.time = 0f;
            frameCount = 0; loadedScene = -1; pendingScene = -1;
        }

        static void ClearScene()
        {
            foreach (var o in objects.ToList()) DestroyNow(o);
            objects.Clear(); behaviours.Clear(); colliders.Clear();
            coroutines.Clear(); destroys.Clear(); loads.Clear(); Physics.contacts.Clear();
        }

        public static void PressKey(KeyCode key) => nextKeys.Add(key);

        /// <summary>Marks a hierarchy as an asset: never updated nor found, only a source for Instantiate.</summary>
        public static void MarkAsset(GameObject go)
        {
            go.asset = true;
            foreach (Transform c in go.transform.children) MarkAsset(c.gameObject);
        }

        /// <summary>The active scene objects, in creation order.</summary>
        public static IEnumerable<GameObject> ActiveObjects => objects.Where(o => o.activeInHierarchy).ToList();

        /// <summary>Runs one frame; duringUpdate runs after the behaviours' Update, as the event system does.</summary>
        public static void Frame(Action duringUpdate = null)
        {
            inFrame = true;
            frameCount++;
            Time.deltaTime = Time.unscaledDeltaTime * Time.timeScale;
            Time.time += Time.deltaTime;
            keys.Clear(); keys.UnionWith(nextKeys); nextKeys.Clear();
            foreach (var b in Live())
                if (b.awoken && !b.started) { b.started = true; Call(b, "Start"); }
            Physics.Step();
            Each("Update");
            if (duringUpdate != null) Guard(duringUpdate);
            StepLoads();
            StepCoroutines();
            Each("LateUpdate");
            guiLabels.Clear();
            // OnGUI runs once per frame here, while Unity calls it several times per frame, once
            // for each GUI event such as layout and repaint.
            Each("OnGUI");
            foreach (var d in destroys.ToList())
                if (d.due < 0 || Time.time >= d.due) { destroys.Remove(d); DestroyNow(d.obj); }
            objects.RemoveAll(o => o.destroyed);
            behaviours.RemoveAll(b => b.destroyed);
            colliders.RemoveAll(c => c.destroyed);
            keys.Clear();
            inFrame = false;
            if (pendingScene >= 0) { int s = pendingScene; pendingScene = -1; LoadScene(s); }
        }

        static bool IsLive(MonoBehaviour b) => !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;

        static List<MonoBehaviour> Live() => behaviours.Where(IsLive).ToList();

        // A behaviour that an earlier one destroys, disables or deactivates in this pass is skipped.
        static void Each(string method)
        {
            foreach (var b in Live())
                if (b.started && IsLive(b)) Call(b, method);
        }

        /// <summary>Runs a callback as the engine does: an exception is logged and the frame goes on.</summary>
        public static void Guard(Action action)
        {
            try { action(); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
            catch (Exception e) { Debug.LogException(e); }
        }

        static MethodInfo Method(Type type, string name, params Type[] args)
        {
            if (!methods.TryGetValue((type, name), out var m))
            {
                for (var t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                    m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, args, null);
                methods[(type, name)] = m;
            }
            return m;
        }

        internal static void Call(MonoBehaviour b, string name)
        {
            var m = Method(b.GetType(), name);
            if (m != null) Guard(() => m.Invoke(b, null));
        }

        internal static void CallTrigger(MonoBehaviour b, Collider other)
        {
            var m = Method(b.GetType(), "OnTriggerEnter", typeof(Collider));
            if (m != null) Guard(() => m.Invoke(b, new object[] { other }));
        }

        internal static void AwakeTree(GameObject go)
        {
            if (building || !go.activeInHierarchy) return;
            foreach (var c in go.components.ToList())
                if (c is MonoBehaviour b && !b.awoken && !b.destroyed) { b.awoken = true; Call(b, "Awake"); }
            foreach (var child in go.transform.children.ToList()) AwakeTree(child.gameObject);
        }

        internal static void ScheduleDestroy(Object obj, float t)
        {
            if (obj is null || obj.destroyed) return;
            destroys.Add((obj, t <= 0 ? -1f : Time.time + t));
        }

        /// <summary>
        /// Destruction only marks objects and detaches the tree, and OnDisable and OnDestroy are
        /// never called, unlike Unity.
        /// </summary>
        static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                foreach (var child in go.transform.children.ToList()) DestroyNow(child.gameObject);
                go.transform.SetParent(null, true);
                foreach (var c in go.components) c.destroyed = true;
                go.destroyed = true;
            }
            else if (obj is Component c && !(c is Transform))
            {
                c.gameObject.components.Remove(c);
                c.destroyed = true;
            }
        }

        // The serializer's defaults: null strings become "", arrays and lists empty.
        internal static void SerializedDefaults(Component c)
        {
            for (var t = c.GetType(); t != null && t.Assembly != typeof(Engine).Assembly; t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!(f.IsPublic || f.IsDefined(typeof(SerializeField))) || f.GetValue(c) != null) continue;
                    if (f.FieldType == typeof(string)) f.SetValue(c, "");
                    else if (f.FieldType.IsArray) f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
                    else if (f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>))
                        f.SetValue(c, Activator.CreateInstance(f.FieldType));
                }
        }

        internal static T Clone<T>(T original, Vector3? position, Quaternion? rotation, Transform parent) where T : Object
        {
            var src = original as GameObject ?? (original as Component).gameObject;
            var map = new Dictionary<Object, Object>();
            bool wasBuilding = building;
            building = true;
            GameObject copy;
            try
            {
                copy = CloneTree(src, map);
                foreach (var pair in map.ToList())
                    if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
            }
            finally { building = wasBuilding; }
            copy.name = src.name + "(Clone)";
            if (parent != null) copy.transform.SetParent(parent, false);
            else copy.transform.localPosition = src.transform.position;
            if (position.HasValue) copy.transform.position = position.Value;
            if (rotation.HasValue) copy.transform.rotation = rotation.Value;
            AwakeTree(copy);
            return (T)map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name) { tag = src.tag, layer = src.layer, active = src.active };
            map[src] = go;
            map[src.transform] = go.transform;
            go.transform.localPosition = src.transform.localPosition;
            go.transform.rotation = src.transform.rotation;
            foreach (var c in src.components)
            {
                if (c is Transform || c.destroyed) continue;
                var nc = (Component)Activator.CreateInstance(c.GetType());
                go.Attach(nc);
                map[c] = nc;
            }
            foreach (var child in src.transform.children)
                CloneTree(child.gameObject, map).transform.SetParent(go.transform, false);
            return go;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            // Every non-readonly field is copied, including private unserialized ones and
            // dictionaries, while Unity's Instantiate copies only serialized fields.
            for (var t = from.GetType(); t != typeof(Component) && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsInitOnly) f.SetValue(to, Remap(f.GetValue(from), map));
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case Object o: return map.TryGetValue(o, out var copy) ? copy : o;
                case Array a:
                    var arr = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) arr.SetValue(Remap(a.GetValue(i), map), i);
                    return arr;
                case IList list when value.GetType().IsGenericType:
                    var newList = (IList)Activator.CreateInstance(value.GetType());
                    foreach (var item in list) newList.Add(Remap(item, map));
                    return newList;
                case IDictionary dict:
                    return Activator.CreateInstance(value.GetType(), dict);
                case Events.UnityEvent e: return e.Copy();
                default: return value;
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine { owner = owner, routine = routine };
            if (Advance(co)) coroutines.Add(co);
            return co;
        }

        // Runs the routine to its next yield; false once it has ended or thrown.
        static bool Advance(Coroutine co)
        {
            try
            {
                if (!co.routine.MoveNext()) return false;
            }
            catch (Exception e) { Debug.LogException(e); return false; }
            co.resumeFrame = frameCount + 1;
            if (co.routine.Current is WaitForSeconds w) co.resumeTime = Time.time + w.seconds;
            return true;
        }

        static bool Ready(Coroutine co)
        {
            switch (co.routine.Current)
            {
                case WaitForSeconds _: return Time.time >= co.resumeTime;
                case AsyncOperation op: return op.isDone;
                // Anything else, including a yielded Coroutine, resumes on the next frame, whereas
                // Unity waits for a yielded coroutine to finish.
                default: return frameCount >= co.resumeFrame;
            }
        }

        static void StepCoroutines()
        {
            foreach (var co in coroutines.ToList())
            {
                var owner = co.owner;
                if (owner.destroyed || !owner.gameObject.activeInHierarchy) { coroutines.Remove(co); continue; }
                if (Ready(co) && !Advance(co)) coroutines.Remove(co);
            }
        }

        internal static AsyncOperation LoadAsync(int index)
        {
            var op = new AsyncOperation { sceneIndex = index };
            loads.Add(op);
            return op;
        }

        // An async load reports its progress over a few frames, then loads the scene at the frame's end.
        static void StepLoads()
        {
            foreach (var op in loads.ToList())
            {
                // Progress rises by 0.3 a frame up to 0.9, so a load starting at 0 reaches 0.9
                // after three steps and finishes on the fourth. The scene is then always
                // activated, since there is no allowSceneActivation to hold it back as Unity has,
                // and the progress does not reflect real loading work.
                if (op.progress < 0.9f) { op.progress = Math.Min(0.9f, op.progress + 0.3f); continue; }
                op.isDone = true;
                loads.Remove(op);
                LoadScene(op.sceneIndex);
            }
        }
    }
}
