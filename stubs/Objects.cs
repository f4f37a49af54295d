// Stand-in for the Unity engine (not the engine): objects, game objects, components and the
// transform hierarchy. A destroyed object compares equal to null and tests false, as in the engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string objectName = "";
        public virtual string name { get => objectName; set => objectName = value; }

        static bool Dead(Object o) => ReferenceEquals(o, null) || o.destroyed;
        public static implicit operator bool(Object o) => !Dead(o);
        public static bool operator ==(Object a, Object b) => Dead(a) || Dead(b) ? Dead(a) && Dead(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => o is Object other ? this == other : o == null && Dead(this);
        public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);

        public static void Destroy(Object obj) { if (obj) Host.destroyQueue.Add(obj); }
        public static void DontDestroyOnLoad(Object target) { Host.keptOnLoad.Add(target); }

        public static Object Instantiate(Object original)
        {
            if (original is Component c)
            {
                var copy = Host.Clone(c.gameObject);
                return copy.components[c.gameObject.components.IndexOf(c)];
            }
            return Host.Clone((GameObject)original);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            var copy = Instantiate(original);
            var t = copy is Component c ? c.transform : ((GameObject)copy).transform;
            t.position = position;
            t.rotation = rotation;
            return copy;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;
        public string tag = "Untagged";
        public Transform transform { get; private set; }

        public GameObject(string name, params Type[] types) : this(name, true)
        {
            foreach (var t in types) AddComponent(t);
        }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            if (inScene) Host.objects.Add(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        /// <summary>
        /// SetActive here only stores the flag. In Unity, changing the state also runs OnEnable or
        /// OnDisable on the object's enabled behaviours.
        /// </summary>
        public void SetActive(bool value) { active = value; }

        /// <summary>
        /// Unity runs Awake, and OnEnable when the object is active, on a new MonoBehaviour during
        /// AddComponent. This stub calls neither here; it only registers the behaviour with Host.
        /// </summary>
        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            if (c is MonoBehaviour mb)
            {
                // Serialized fields start as the engine leaves them: strings "" and arrays empty.
                foreach (var f in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
                {
                    if (f.IsNotSerialized || f.GetValue(c) != null) continue;
                    if (f.FieldType == typeof(string)) f.SetValue(c, "");
                    else if (f.FieldType.IsArray) f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
                }
                Host.behaviours.Add(mb);
            }
            return c;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component GetComponent(Type type) => components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed);
        public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));
        public Component GetComponent(string type) => components.FirstOrDefault(c => c.GetType().Name == type && !c.destroyed);

        public void SendMessage(string methodName) => SendMessage(methodName, null);

        // Calls the method on every behaviour of the object; a method returning IEnumerator runs
        // as a coroutine.
        public void SendMessage(string methodName, object value)
        {
            foreach (var mb in components.OfType<MonoBehaviour>().ToList())
            {
                var m = mb.GetType().GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)
                    .Where(x => x.Name == methodName && x.GetParameters().Length <= 1)
                    .OrderByDescending(x => x.GetParameters().Length == (value == null ? 0 : 1)).FirstOrDefault();
                // When no behaviour has the method, the call does nothing here. Unity's default
                // SendMessage logs an error that the message has no receiver.
                if (m == null || mb.destroyed) continue;
                var p = m.GetParameters();
                object[] args = p.Length == 0 ? null : new[] { value == null || p[0].ParameterType.IsInstanceOfType(value) ? value : Convert.ChangeType(value, p[0].ParameterType) };
                Host.Call(mb, m, args);
            }
        }

        /// <summary>
        /// A tag that is not defined gives null in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindWithTag(string tag) => Host.objects.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
        public static GameObject[] FindGameObjectsWithTag(string tag) => Host.objects.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();

        public Collider collider => GetComponent<Collider>();
        public Rigidbody rigidbody => GetComponent<Rigidbody>();
        public AudioSource audio => GetComponent<AudioSource>();
        public Renderer renderer => GetComponent<Renderer>();
        public Camera camera => GetComponent<Camera>();
        public ParticleSystem particleSystem => GetComponent<ParticleSystem>();
        public GUIText guiText => GetComponent<GUIText>();
        public GUITexture guiTexture => GetComponent<GUITexture>();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public Component GetComponent(Type type) => gameObject.GetComponent(type);
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
        public Component GetComponent(string type) => gameObject.GetComponent(type);
        public void SendMessage(string methodName) => gameObject.SendMessage(methodName);
        public void SendMessage(string methodName, object value) => gameObject.SendMessage(methodName, value);

        public Collider collider => gameObject.collider;
        public Rigidbody rigidbody => gameObject.rigidbody;
        public AudioSource audio => gameObject.audio;
        public Renderer renderer => gameObject.renderer;
        public Camera camera => gameObject.camera;
        public ParticleSystem particleSystem => gameObject.particleSystem;
        public GUIText guiText => gameObject.guiText;
        public GUITexture guiTexture => gameObject.guiTexture;

        internal virtual Component Copy() => (Component)MemberwiseClone();
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
        public Coroutine StartCoroutine(IEnumerator routine) => Host.StartRoutine(this, routine);
        public Coroutine StartCoroutine_Auto(IEnumerator routine) => StartCoroutine(routine);
        internal override Component Copy() { var c = (MonoBehaviour)base.Copy(); c.started = false; return c; }
    }

    public class Transform : Component, IEnumerable
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition = Vector3.zero;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get => parentTransform;
            set
            {
                // The world position, rotation and scale are kept, as the engine keeps them.
                Vector3 p = position, s = lossyScale;
                Quaternion r = rotation;
                SetParent(value);
                position = p;
                rotation = r;
                var ps = value == null ? Vector3.one : value.lossyScale;
                localScale = new Vector3(Div(s.x, ps.x), Div(s.y, ps.y), Div(s.z, ps.z));
            }
        }

        internal void SetParent(Transform value)
        {
            parentTransform?.children.Remove(this);
            parentTransform = value;
            value?.children.Add(this);
        }

        static float Div(float a, float b) => b == 0 ? 0 : a / b;
        public Transform root => parent == null ? this : parent.root;
        public Vector3 lossyScale => parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale);

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.TransformPoint(localPosition);
            set => localPosition = parent == null ? value : parent.InverseTransformPoint(value);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }
        public Vector3 forward => rotation * Vector3.forward;

        public Vector3 TransformPoint(Vector3 p) => position + rotation * Vector3.Scale(lossyScale, p);

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            var v = Quaternion.Inverse(rotation) * (p - position);
            var s = lossyScale;
            return new Vector3(Div(v.x, s.x), Div(v.y, s.y), Div(v.z, s.z));
        }

        public void Rotate(Vector3 eulers) { localRotation = localRotation * Quaternion.Euler(eulers); }
        public void LookAt(Transform target) => LookAt(target.position);
        public void LookAt(Vector3 worldPosition) { rotation = Quaternion.LookRotation(worldPosition - position); }

        // A path such as "sound/youwin" walks down the children by name.
        public Transform FindChild(string path)
        {
            var t = this;
            foreach (var part in path.Split('/'))
            {
                t = t.children.FirstOrDefault(c => c.name == part && !c.destroyed);
                if (t == null) return null;
            }
            return t;
        }

        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
    }
}
