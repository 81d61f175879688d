// Stand-in for the Unity engine: objects, components and transforms, only what the game's scripts
// call. A destroyed object compares equal to null and converts to false, as in Unity.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public virtual string name { get; set; }
        internal virtual bool dead => destroyed;

        public static void Destroy(Object obj) { Engine.Destroy(obj); }
        public static void DontDestroyOnLoad(Object target) { Engine.KeepOnLoad(target); }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject go in Engine.objects.ToArray())
                if (go.activeInHierarchy && go.GetComponent<T>() is T found) return found;
            return null;
        }

        static bool Alive(Object o) { return !(o is null) && !o.dead; }
        public static bool operator ==(Object a, Object b) { return ReferenceEquals(a, b) || (!Alive(a) && !Alive(b)); }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return Alive(o); }
        public override bool Equals(object other) { return this == other as Object; }
        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return name; }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true, keep;
        public string tag = "Untagged";
        public Transform transform { get; }
        public GameObject gameObject => this;

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            transform = new Transform();
            Attach(transform);
            Engine.objects.Add(this);
        }

        void Attach(Component c) { c.gameObject = this; components.Add(c); }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && !destroyed && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (active != value) Engine.Activate(this, value);
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T found) return found;
            return default;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            Attach(c);
            Engine.Wake(this);
            return c;
        }

        public bool CompareTag(string value) { return tag == value; }

        public void SendMessage(string methodName, object value)
        {
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour) Engine.Call(c, methodName, value);
        }

        public static GameObject Find(string name)
        {
            // Matches the name exactly; unlike Unity, a name with '/' is not read as a path
            // through the hierarchy.
            return Engine.objects.Find(o => o.name == name && o.activeInHierarchy);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        internal override bool dead => destroyed || gameObject.destroyed;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public bool CompareTag(string value) { return gameObject.CompareTag(value); }
        public void SendMessage(string methodName, object value) { gameObject.SendMessage(methodName, value); }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;
        public bool enabled
        {
            get => isEnabled;
            set { if (isEnabled != value) { isEnabled = value; Engine.Wake(gameObject); Engine.Sleep(gameObject); } }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, live;

        public void StartCoroutine(IEnumerator routine) { Engine.StartCoroutine(this, routine); }
        public void StartCoroutine(string methodName) { Engine.StartCoroutine(this, (IEnumerator)Engine.Call(this, methodName, null), methodName); }
        public void StopCoroutine(string methodName) { Engine.StopCoroutine(this, methodName); }
        public static void print(object message) { Debug.Log(message); }
    }

    public class Transform : Component
    {
        Vector3 euler;
        /// <summary>
        /// A plain field, not combined with any parent's, so moving a parent does not move its
        /// children as it would in Unity.
        /// </summary>
        public Vector3 position;
        public Vector3 localScale = new Vector3(1, 1, 1);
        internal readonly List<Transform> children = new List<Transform>();
        public Transform parent { get; private set; }

        public Quaternion rotation { get => Quaternion.Euler(euler); set => euler = value.eulerAngles; }
        public Vector3 localEulerAngles { get => euler; set => euler = Quaternion.Euler(value).eulerAngles; }
        public int childCount => children.Count;
        public Transform GetChild(int index) { return children[index]; }

        public void SetParent(Transform newParent)
        {
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
        }

        /// <summary>
        /// Adds Euler angles where Unity composes rotations in local space; the results agree while
        /// only the y angle is used.
        /// </summary>
        public void Rotate(float x, float y, float z) { localEulerAngles = euler + new Vector3(x, y, z); }

        /// <summary>Moves along the object's own heading (its angle about y).</summary>
        public void Translate(float x, float y, float z)
        {
            double a = euler.y * Math.PI / 180;
            // Unity moves along the full rotation; here the x and z angles are ignored.
            position = position + new Vector3((float)(x * Math.Cos(a) + z * Math.Sin(a)), y, (float)(z * Math.Cos(a) - x * Math.Sin(a)));
        }
    }
}
