// Plain stand-in for the Unity engine, written from what these scripts call: objects, components
// and the transform hierarchy. Nothing renders.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        // A destroyed object compares equal to null, as in Unity.
        public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
        public static bool operator ==(Object a, Object b) => !a || !b ? !a && !b : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);

        // Takes effect at the end of the frame, with the object's children.
        public static void Destroy(GameObject obj)
        {
            if (obj && !Engine.pendingDestroy.Contains(obj)) Engine.pendingDestroy.Add(obj);
        }

        public static T FindObjectOfType<T>() where T : Component => Engine.Active<T>().FirstOrDefault();

        // Copies the whole hierarchy; references into it point at the copy, others are kept.
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<Object, Object>();
            GameObject copy = Clone(original, null, map);
            foreach (var pair in map)
                if (pair.Key is Component c && !(c is Transform)) CopyFields(c, (Component)pair.Value, map);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            copy.activeSelf = true;
            Engine.SetActiveTree(copy, true);
            return copy;
        }

        static GameObject Clone(GameObject original, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(original.name) { tag = original.tag, layer = original.layer, activeSelf = original.activeSelf };
            Transform from = original.transform, to = copy.transform;
            if (parent != null) to.SetParent(parent);
            to.localPosition = from.localPosition;
            to.localAngle = from.localAngle;
            to.localScale = from.localScale;
            map[original] = copy;
            map[from] = to;
            foreach (var c in original.components.Where(c => !(c is Transform)))
                map[c] = copy.Attach((Component)Activator.CreateInstance(c.GetType()));
            foreach (var child in from.children) Clone(child.gameObject, to, map);
            return copy;
        }

        // Serialized fields (public or [SerializeField]) are copied, as Unity does.
        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != null; t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (f.IsPublic || f.IsDefined(typeof(SerializeField)))
                    {
                        object value = f.GetValue(from);
                        if (value is Object o && map.TryGetValue(o, out var mapped)) value = mapped;
                        f.SetValue(to, value);
                    }
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public int layer;
        public bool activeSelf { get; internal set; } = true;
        public Transform transform { get; }
        public GameObject gameObject => this;
        public bool activeInHierarchy => activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            transform = (Transform)Attach(new Transform());
            Engine.objects.Add(this);
        }

        internal Component Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public T AddComponent<T>() where T : Component
        {
            var c = (T)Attach(Activator.CreateInstance<T>());
            if (activeInHierarchy) Engine.Wake(c);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T GetComponentInChildren<T>()
        {
            T found = GetComponent<T>();
            foreach (var child in transform.children)
                if (found == null) found = child.gameObject.GetComponentInChildren<T>();
            return found;
        }

        public bool CompareTag(string tag) => this.tag == tag;

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            activeSelf = value;
            if (was != activeInHierarchy) Engine.SetActiveTree(this, value);
        }

        public static GameObject[] FindGameObjectsWithTag(string tag) =>
            Engine.objects.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
    }

    public class Component : Object
    {
        internal bool awoken, started;
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    // Rotation is about z only; children follow their parent.
    public class Transform : Component
    {
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        internal Vector3 localPosition;
        internal float localAngle;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 p = position;
                float a = angle;
                SetParent(value);
                position = p;
                angle = a;
            }
        }

        internal void SetParent(Transform value)
        {
            parentTransform?.children.Remove(this);
            parentTransform = value;
            value?.children.Add(this);
        }

        public Transform root => parentTransform == null ? this : parentTransform.root;

        public Vector3 position
        {
            get => parentTransform == null ? localPosition : parentTransform.position + Turn(localPosition, parentTransform.angle);
            set => localPosition = parentTransform == null ? value : Turn(value - parentTransform.position, -parentTransform.angle);
        }

        internal float angle
        {
            get => localAngle + (parentTransform == null ? 0 : parentTransform.angle);
            set => localAngle = value - (parentTransform == null ? 0 : parentTransform.angle);
        }

        public Quaternion rotation
        {
            get => new Quaternion { z = angle };
            set => angle = value.z;
        }

        public Vector3 eulerAngles
        {
            get => new Vector3(0, 0, angle);
            set => angle = value.z;
        }

        public Vector3 up => Turn(new Vector3(0, 1), angle);

        public void Rotate(float x, float y, float z) => localAngle += z;

        public Transform Find(string name) => children.FirstOrDefault(c => c.gameObject.name == name);

        static Vector3 Turn(Vector3 v, float degrees)
        {
            double r = degrees * Math.PI / 180;
            float cos = (float)Math.Cos(r), sin = (float)Math.Sin(r);
            return new Vector3(v.x * cos - v.y * sin, v.x * sin + v.y * cos, v.z);
        }
    }

    public class Behaviour : Component
    {
        [SerializeField] bool isEnabled = true;

        // OnEnable and OnDisable run on a live component whose state changes.
        public bool enabled
        {
            get => isEnabled;
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                if (awoken && gameObject.activeInHierarchy) Engine.Send(this, value ? "OnEnable" : "OnDisable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public void StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);

        public void Invoke(string methodName, float time) => StartCoroutine(Engine.Invoke(this, methodName, time, -1));

        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            StartCoroutine(Engine.Invoke(this, methodName, time, repeatRate));
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject, new() => new T();
    }
}
