// Stand-in for the Unity engine: objects, components and behaviours, without rendering.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

    public class Object {
        internal bool destroyed;

        // Unity treats a destroyed object as false, like null.
        public static implicit operator bool(Object o) => o is not null && !o.destroyed;

        public static GameObject Instantiate(GameObject original) => Engine.Clone(original, original.transform.position);

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) =>
            Engine.Clone(original, position);

        /// <summary>Removes the object and its children at the end of the frame that is t seconds away.</summary>
        public static void Destroy(GameObject obj, float t = 0) => Engine.destroys.Add((obj, Time.time + t));
    }

    public sealed class GameObject : Object {
        public string name;
        public string tag = "Untagged";
        public Transform transform { get; }
        internal readonly List<Component> components = new();
        internal bool asset;

        public GameObject(string name) {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Engine.objects.Add(this);
        }

        public GameObject gameObject => this;
        public bool activeSelf { get; internal set; } = true;

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();

        /// <summary>Host side: components are added while a scene or prefab is built.</summary>
        public T AddComponent<T>() where T : Component, new() {
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        public bool CompareTag(string t) => tag == t;

        public void SetActive(bool value) {
            if (value == activeSelf) return;
            bool was = activeInHierarchy;
            activeSelf = value;
            if (was != activeInHierarchy) Engine.Changed(this, !was);
        }

        /// <summary>An active object of the current scene by name.</summary>
        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
    }

    public class Component : Object {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
        public bool CompareTag(string t) => gameObject.CompareTag(t);

        internal Component Copy() {
            var c = (Component)MemberwiseClone();
            c.Cloned();
            return c;
        }

        internal virtual void Cloned() { }
    }

    /// <summary>Enumerates its direct children.</summary>
    public sealed class Transform : Component, IEnumerable {
        internal Vector3 local;
        internal float yaw;
        Transform up;
        internal readonly List<Transform> children = new();

        /// <summary>World position: children follow their parent.</summary>
        public Vector3 position {
            get => up == null ? local : up.position + local;
            set => local = up == null ? value : value - up.position;
        }

        /// <summary>Setting it keeps the world position.</summary>
        public Transform parent {
            get => up;
            set {
                var p = position;
                up?.children.Remove(this);
                up = value;
                value?.children.Add(this);
                position = p;
            }
        }

        public IEnumerator GetEnumerator() => children.GetEnumerator();

        public Transform FindChild(string name) => children.FirstOrDefault(c => c.gameObject.name == name);

        /// <summary>Turns about the vertical axis, the only turn the game makes.</summary>
        public void Rotate(Vector3 eulerAngles) => yaw += eulerAngles.y;

        public Vector3 TransformDirection(Vector3 d) {
            float a = yaw * (float)System.Math.PI / 180, cos = (float)System.Math.Cos(a), sin = (float)System.Math.Sin(a);
            return new Vector3(d.x * cos + d.z * sin, d.y, d.z * cos - d.x * sin);
        }
    }

    public class Behaviour : Component { }

    public class MonoBehaviour : Behaviour {
        internal bool awoken, started, enabledNow;

        internal override void Cloned() => awoken = started = enabledNow = false;

        public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, 0);

        /// <summary>Calls the method by name, whatever its access, after time and then every rate seconds of game time.</summary>
        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            Engine.invokes.Add(new Engine.Call { owner = this, method = methodName, at = Time.time + time, rate = repeatRate });

        public void CancelInvoke(string methodName) => Engine.invokes.RemoveAll(c => c.owner == this && c.method == methodName);

        public void StartCoroutine(string methodName) => StartCoroutine((IEnumerator)Engine.Send(this, methodName));

        /// <summary>Runs to the first yield at once; the rest runs in later frames.</summary>
        public void StartCoroutine(IEnumerator routine) => Engine.Resume(new Engine.Routine { owner = this, body = routine });

        public static void print(object message) => Debug.Log(message);
    }
}
