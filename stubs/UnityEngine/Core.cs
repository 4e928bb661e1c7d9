// Stand-in of the Unity engine: the object model (objects, components, transforms) that the game's
// scripts call, written from those calls. No rendering; the player loop is in PlayerLoop.cs.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
    public class Object {
        public string name;
        internal bool destroyed;

        public static T FindObjectOfType<T>() where T : Object {
            foreach (GameObject go in GameObject.all) {
                T found = go.activeInHierarchy ? go.GetComponent<T>() : null;
                if (found != null) return found;
            }
            return null;
        }

        /// <summary>As in Unity, a destroyed object equals null.</summary>
        public static bool operator ==(Object a, Object b) {
            bool aNull = ReferenceEquals(a, null) || a.destroyed;
            bool bNull = ReferenceEquals(b, null) || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => other is Object o && this == o;
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name;
    }

    public class GameObject : Object {
        internal static readonly List<GameObject> all = new List<GameObject>();
        readonly List<Component> components = new List<Component>();

        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>With typeof(RectTransform) among the types the object gets a RectTransform, as a UI object does.</summary>
        public GameObject(string name, params Type[] components) {
            this.name = name;
            all.Add(this);
            transform = (Transform)Attach(components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform());
            foreach (Type type in components.Where(t => t != typeof(RectTransform))) AddComponent(type);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type) {
            Component component = Attach((Component)Activator.CreateInstance(type));
            if (component is MonoBehaviour behaviour) PlayerLoop.Register(behaviour);
            return component;
        }

        Component Attach(Component component) {
            component.gameObject = this;
            component.name = name;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public T GetComponentInParent<T>() {
            // Unlike Unity, which skips inactive objects here by default, this stub checks every
            // object up the chain, active or not.
            for (Transform t = transform; t != null; t = t.parent) {
                T found = t.gameObject.GetComponent<T>();
                if (found != null) return found;
            }
            return default;
        }

        /// <summary>Calls the named method on every script of this object that has it.</summary>
        public void SendMessage(string methodName, object value) {
            foreach (MonoBehaviour behaviour in GetComponents<MonoBehaviour>()) PlayerLoop.Send(behaviour, methodName, value);
        }

        public void SetActive(bool value) {
            if (activeSelf == value) return;
            activeSelf = value;
            PlayerLoop.OnActiveChanged();
        }

        internal void Destroy() {
            destroyed = true;
            foreach (Component component in components) component.destroyed = true;
        }
    }

    public class Component : Object {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponents<T>() => gameObject.GetComponents<T>();
        public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();
    }

    public class Behaviour : Component {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour {
        internal bool awoken, started;
        public Coroutine StartCoroutine(System.Collections.IEnumerator routine) => PlayerLoop.StartCoroutine(this, routine);
    }

    /// <summary>
    /// Local position, rotation and scale, with a parent chain: position is the local position carried
    /// through every parent's scale, rotation and position.
    /// </summary>
    public class Transform : Component {
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;
        readonly List<Transform> children = new List<Transform>();

        public Transform parent { get; private set; }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        /// <summary>Keeps the world position, as Unity does by default.</summary>
        public void SetParent(Transform newParent) {
            // Only the world position is kept: Unity's SetParent also keeps world rotation and
            // scale, while this stub leaves localRotation and localScale unchanged, so under a
            // rotated or scaled parent they change in world terms.
            Vector3 world = position;
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
            position = world;
        }

        public Quaternion rotation => parent == null ? localRotation : parent.rotation * localRotation;

        public Vector3 position {
            get => parent == null ? localPosition : parent.TransformPoint(localPosition);
            set => localPosition = parent == null ? value : parent.InverseTransformPoint(value);
        }

        public Vector3 TransformPoint(Vector3 point) {
            Vector3 inParent = localPosition + localRotation * Vector3.Scale(localScale, point);
            return parent == null ? inParent : parent.TransformPoint(inParent);
        }

        public Vector3 InverseTransformPoint(Vector3 point) {
            Vector3 inParent = parent == null ? point : parent.InverseTransformPoint(point);
            Vector3 unscaled = Quaternion.Inverse(localRotation) * (inParent - localPosition);
            return new Vector3(Divide(unscaled.x, localScale.x), Divide(unscaled.y, localScale.y), Divide(unscaled.z, localScale.z));
        }

        static float Divide(float value, float scale) => scale == 0 ? 0 : value / scale;
    }

    /// <summary>Anchors and pivot are at the centre, so the anchored position is the local x and y.</summary>
    public class RectTransform : Transform {
        public Vector2 sizeDelta;
        public Vector2 anchoredPosition {
            get => localPosition;
            set => localPosition = new Vector3(value.x, value.y, localPosition.z);
        }
    }

    // Inspector attributes: markers only.
    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    public class SpaceAttribute : Attribute { public SpaceAttribute(float height) { } }
    public class HideInInspector : Attribute { }
    public class ExecuteInEditMode : Attribute { }
}
