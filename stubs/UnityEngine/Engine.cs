// Stand-in for the Unity engine: the host's side of it. Scenes are registered and built in code,
// frames are stepped by the host, and behaviours get their messages in Unity's order.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

    public static class Engine {
        /// <summary>
        /// Every frame advances exactly 1/60 second before time scaling, unlike Unity, where
        /// deltaTime follows the real frame length.
        /// </summary>
        public const float FrameTime = 1 / 60f;
        const float Due = 1e-4f;

        internal class Call { public MonoBehaviour owner; public string method; public float at, rate; }
        internal class Routine { public MonoBehaviour owner; public IEnumerator body; public float at; public int frame; }

        internal static readonly List<GameObject> objects = new();
        internal static readonly List<MonoBehaviour> live = new();
        internal static readonly List<MonoBehaviour> pending = new();
        internal static readonly List<Call> invokes = new();
        internal static readonly List<Routine> routines = new();
        internal static readonly List<(GameObject obj, float at)> destroys = new();
        internal static readonly HashSet<KeyCode> keys = new();
        internal static bool mouseDown, mouseUp;
        internal static int? request;
        static readonly List<(int index, string name, Action build)> scenes = new();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new();
        static HashSet<(Collider, Collider)> touching = new();
        static bool building;
        static int frame;
        static double clock;

        /// <summary>The objects of the current scene.</summary>
        public static IEnumerable<GameObject> Objects => objects;

        public static void AddScene(int index, string name, Action build) => scenes.Add((index, name, build));

        internal static int SceneIndex(string name) => scenes.First(s => s.name == name).index;

        public static string SceneName => scenes.First(s => s.index == Application.loadedLevel).name;

        /// <summary>Marks a built object and its children as an asset: never awakened, updated or found.</summary>
        public static GameObject Prefab(GameObject go) {
            foreach (var o in Tree(go)) { o.asset = true; objects.Remove(o); }
            return go;
        }

        /// <summary>PlayerPrefs start from this file, or empty when it is null, and are written back to it.</summary>
        public static void OpenPrefs(string path) => PlayerPrefs.Open(path);

        /// <summary>Input for the next frame.</summary>
        public static void Key(KeyCode key) => keys.Add(key);

        public static void Mouse(bool down, Vector3 position) {
            if (down) mouseDown = true; else mouseUp = true;
            Input.mousePosition = position;
        }

        /// <summary>Drops every object of the current scene, builds the scene and wakes its active objects.</summary>
        public static void Load(int index) {
            // The old scene's behaviours are only marked destroyed here, while Unity sends them
            // OnDisable and OnDestroy when it unloads a scene.
            foreach (var o in objects) Kill(o);
            objects.Clear(); live.Clear(); pending.Clear(); invokes.Clear(); routines.Clear(); destroys.Clear(); touching.Clear();
            Application.loadedLevel = index;
            building = true;
            scenes.First(s => s.index == index).build();
            building = false;
            foreach (var o in objects.ToArray())
                if (o.transform.parent == null && o.activeSelf) Activate(o);
        }

        /// <summary>One frame: Starts still pending run at the frame's start, before the clock moves.</summary>
        public static void Step() {
            frame++;
            while (pending.Count > 0) {
                var b = pending[0];
                pending.RemoveAt(0);
                if (b.enabledNow && !b.started) { b.started = true; Send(b, "Start"); }
            }
            Time.deltaTime = FrameTime * Time.timeScale;
            Time.time = (float)(clock += (double)FrameTime * Time.timeScale);
            foreach (var b in live.ToArray()) if (b.enabledNow && b.started) Send(b, "Update");
            for (Call c; (c = invokes.Where(i => i.at <= Time.time + Due).OrderBy(i => i.at).FirstOrDefault()) != null;) {
                if (c.rate > 0) c.at += c.rate; else invokes.Remove(c);
                Send(c.owner, c.method);
            }
            foreach (var r in routines.ToArray())
                if (r.frame <= frame && r.at <= Time.time + Due && routines.Remove(r)) Resume(r);
            foreach (var b in live.ToArray()) if (b.enabledNow && b.started) Send(b, "LateUpdate");
            // Unity sends trigger messages from its physics step before Update. Here they come
            // after LateUpdate, and there is no OnTriggerStay or OnTriggerExit.
            Triggers();
            foreach (var d in destroys.Where(d => d.at <= Time.time + Due).ToArray()) {
                destroys.Remove(d);
                if (!d.obj.destroyed) Destroy(d.obj);
            }
            keys.Clear();
            mouseDown = mouseUp = false;
            if (request is int next) { request = null; Load(next); }
        }

        internal static GameObject Clone(GameObject original, Vector3 position) {
            var map = new Dictionary<Object, Object>();
            var copy = Copy(original, null, map);
            copy.name += "(Clone)";
            foreach (var c in map.Values.OfType<Component>().Where(c => c is not Transform)) Repoint(c, map);
            copy.transform.position = position;
            if (copy.activeSelf) Activate(copy);
            return copy;
        }

        static GameObject Copy(GameObject o, Transform parent, Dictionary<Object, Object> map) {
            var g = new GameObject(o.name) { tag = o.tag, activeSelf = o.activeSelf };
            map[o] = g;
            map[o.transform] = g.transform;
            g.transform.parent = parent;
            g.transform.local = o.transform.local;
            g.transform.yaw = o.transform.yaw;
            foreach (var c in o.components.Where(c => c is not Transform)) {
                var k = c.Copy();
                g.components.Add(k);
                map[c] = k;
            }
            foreach (var child in o.transform.children) Copy(child.gameObject, g.transform, map);
            return g;
        }

        // Fields that point into the original's hierarchy point at the copy's counterparts.
        static void Repoint(Component c, Dictionary<Object, Object> map) {
            for (var t = c.GetType(); t != typeof(Object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
                    var v = f.GetValue(c);
                    if (v is Object o && map.TryGetValue(o, out var m)) f.SetValue(c, m);
                    else if (v is Array a) {
                        var n = (Array)a.Clone();
                        for (int i = 0; i < n.Length; i++)
                            if (n.GetValue(i) is Object e && map.TryGetValue(e, out var me)) n.SetValue(me, i);
                        f.SetValue(c, n);
                    }
                }
        }

        static IEnumerable<GameObject> Tree(GameObject go) =>
            go.transform.children.SelectMany(c => Tree(c.gameObject)).Prepend(go).ToArray();

        static IEnumerable<MonoBehaviour> Behaviours(GameObject go) => go.components.OfType<MonoBehaviour>().ToArray();

        internal static void Changed(GameObject go, bool nowActive) {
            if (building || go.asset || go.destroyed) return;
            if (nowActive) Activate(go); else Deactivate(go);
        }

        static void Activate(GameObject go) {
            foreach (var b in Behaviours(go)) {
                // Awake is sent even to an object activated under an inactive parent, which Unity
                // holds back until the object is active in the hierarchy.
                if (!b.awoken) { b.awoken = true; Send(b, "Awake"); }
                if (b.enabledNow || !go.activeInHierarchy) continue;
                b.enabledNow = true;
                live.Add(b);
                Send(b, "OnEnable");
                if (!b.started) pending.Add(b);
            }
            foreach (var c in go.transform.children.ToArray()) if (c.gameObject.activeSelf) Activate(c.gameObject);
        }

        static void Deactivate(GameObject go) {
            foreach (var b in Behaviours(go)) {
                if (!b.enabledNow) continue;
                b.enabledNow = false;
                live.Remove(b);
                routines.RemoveAll(r => r.owner == b);
                Send(b, "OnDisable");
            }
            foreach (var c in go.transform.children.ToArray()) if (c.gameObject.activeSelf) Deactivate(c.gameObject);
        }

        static void Destroy(GameObject go) {
            if (go.activeInHierarchy) Deactivate(go);
            go.transform.parent = null;
            foreach (var o in Tree(go)) {
                Kill(o);
                objects.Remove(o);
                invokes.RemoveAll(c => c.owner.gameObject == o);
            }
        }

        static void Kill(GameObject o) {
            o.destroyed = true;
            foreach (var c in o.components) c.destroyed = true;
        }

        internal static void Resume(Routine r) {
            if (!r.body.MoveNext()) return;
            r.frame = frame + 1;
            r.at = Time.time + (r.body.Current is WaitForSeconds w ? w.seconds : 0);
            routines.Add(r);
        }

        /// <summary>Calls a message or method by name, whatever its access.</summary>
        internal static object Send(MonoBehaviour b, string name, params object[] args) {
            var key = (b.GetType(), name);
            if (!methods.TryGetValue(key, out var m)) {
                for (var t = key.Item1; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args.Length);
                methods[key] = m;
            }
            // Unity logs an exception thrown by a message and goes on with the frame. Here it
            // leaves Send and ends the whole Step.
            try {
                return m?.Invoke(b, args);
            } catch (TargetInvocationException e) {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Throw(e.InnerException);
                throw;
            }
        }

        // A pair of boxes, exactly one of them in the runner's hierarchy, that overlap now and did
        // not in the frame before, gets OnTriggerEnter on each box's own object.
        static void Triggers() {
            // Boxes overlap by bounds alone, and only pairs with exactly one box in the runner's
            // hierarchy are checked. Unity also reports triggers between other colliders when a
            // Rigidbody is involved.
            var boxes = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Collider>()).ToArray();
            var runner = boxes.Where(c => InRunner(c.transform)).ToArray();
            var now = new HashSet<(Collider, Collider)>();
            var enter = new List<(Collider, Collider)>();
            foreach (var r in runner)
                foreach (var o in boxes.Except(runner))
                    if (r.Overlaps(o) && now.Add((r, o)) && !touching.Contains((r, o))) enter.Add((r, o));
            touching = now;
            foreach (var (r, o) in enter) {
                foreach (var b in Behaviours(r.gameObject)) if (b.enabledNow) Send(b, "OnTriggerEnter", o);
                foreach (var b in Behaviours(o.gameObject)) if (b.enabledNow) Send(b, "OnTriggerEnter", r);
            }
        }

        static bool InRunner(Transform t) => t != null && (t.GetComponent<CharacterController>() != null || InRunner(t.parent));
    }
}
