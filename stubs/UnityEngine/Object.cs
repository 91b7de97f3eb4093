// Stands in for the Unity engine's objects: Object, GameObject, the components and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        string objectName;
        internal bool destroyed;

        public virtual string name { get => objectName; set => objectName = value; }

        internal virtual bool alive => !destroyed;

        static bool Gone(Object o) => o is null || !o.alive;

        // As the engine's: a destroyed object compares equal to null and is false.
        public static bool operator ==(Object a, Object b) => Gone(a) || Gone(b) ? Gone(a) && Gone(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !Gone(o);

        public override bool Equals(object other) => ReferenceEquals(this, other);
        public override int GetHashCode() => RuntimeHelpers.GetHashCode(this);
        public override string ToString() => name;

        /// <summary>Clones the object with its components' public field values and its children.</summary>
        public static GameObject Instantiate(GameObject original)
        {
            if (original is null) throw new ArgumentException("The Object you want to instantiate is null.");
            var clones = new Dictionary<Object, Object>();
            GameObject copy = original.Clone(clones);
            copy.name = original.name + "(Clone)";
            copy.transform.localPosition = original.transform.position;
            // References inside the cloned hierarchy point at the clones, as the engine's do.
            foreach (Component c in clones.Values.OfType<Component>())
                foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                    if (f.GetValue(c) is Object o && clones.TryGetValue(o, out Object clone))
                        f.SetValue(c, clone);
            return copy;
        }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = Instantiate(original);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }

        /// <summary>A GameObject goes with its children, or one component goes, at the end of the frame.</summary>
        public static void Destroy(Object obj) => Engine.doomed.Add(obj);
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        internal bool active = true;
        internal List<Component> components = new List<Component>();

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public Transform transform => (Transform)components[0];
        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value) => active = value;
        public bool CompareTag(string t) => tag == t;

        /// <summary>A RectTransform takes the place of the Transform.</summary>
        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            if (c is Transform && components.Count > 0) components[0] = c;
            else components.Add(c);
            return c;
        }

        /// <summary>The first component assignable to T, or null.</summary>
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        internal GameObject Clone(Dictionary<Object, Object> clones)
        {
            var copy = new GameObject(name) { tag = tag, layer = layer, active = active };
            clones[this] = copy;
            copy.components.Clear();
            foreach (Component c in components)
            {
                var k = (Component)Activator.CreateInstance(c.GetType());
                // Each public field is copied as it stands, so a list or array is shared by the
                // original and the clone. Unity instead gives the clone its own copy of serialized
                // lists and arrays, and also copies private [SerializeField] fields, which here
                // keep a new instance's values.
                foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                    f.SetValue(k, f.GetValue(c));
                k.on = c.on;
                k.gameObject = copy;
                copy.components.Add(k);
                clones[c] = k;
            }
            foreach (Transform child in transform.children)
            {
                Transform t = child.gameObject.Clone(clones).transform;
                t.up = copy.transform;
                copy.transform.children.Add(t);
            }
            return copy;
        }
    }

    public class Component : Object
    {
        internal bool on = true;

        public GameObject gameObject { get; internal set; }
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        internal override bool alive => !destroyed && gameObject is not null && !gameObject.destroyed;

        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public bool CompareTag(string t) => gameObject.CompareTag(t);
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled { get => on; set => on = value; }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        /// <summary>Runs to the first yield at once; it stops when this object goes or is made inactive.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var coroutine = new Coroutine { owner = this, body = routine };
            Engine.Run(coroutine);
            return coroutine;
        }
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion rotation = Quaternion.identity;
        internal Transform up;
        internal List<Transform> children = new List<Transform>();

        /// <summary>World position: children follow their parent.</summary>
        public Vector3 position
        {
            // World position here is the parent's position plus localPosition, with no rotation or
            // scale. In Unity a parent's rotation and scale also turn and stretch the child's
            // offset. Likewise, rotation here is a plain field that a parent's rotation doesn't
            // change.
            get => up is null ? localPosition : up.position + localPosition;
            set => localPosition = up is null ? value : value - up.position;
        }

        /// <summary>Setting it keeps the world position.</summary>
        public Transform parent
        {
            get => up;
            set
            {
                Vector3 p = position;
                up?.children.Remove(this);
                up = value;
                value?.children.Add(this);
                position = p;
            }
        }

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public void Rotate(Vector3 eulers) => rotation = Quaternion.Euler(rotation.eulerAngles + eulers);
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition;
    }

    public class YieldInstruction { }

    public class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitForFixedUpdate : YieldInstruction { }

    public class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator body;
        internal double until;
        internal bool afterPhysics;
        internal int frame;
    }
}
