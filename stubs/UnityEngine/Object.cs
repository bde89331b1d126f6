// Engine stand-in: the game engine is not in the project and cannot be had, so this plain
// replacement gives the scripts its objects, components and their lifecycle (see Engine.cs).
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
        /// <summary>
        /// Only the bool conversion reads this flag, and there is no == overload. So a destroyed
        /// object compared with null gives false here, while Unity's overloaded == gives true.
        /// </summary>
        internal bool destroyed;
        internal Object Clone() => (Object)MemberwiseClone();

        /// <summary>An object tests false once destroyed, as `if (Devil)` expects.</summary>
        public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.destroyed;

        public static void Destroy(Object o, float t = 0f) => Engine.Destroy(o, t);
        public static void DestroyImmediate(Object o) => Engine.DestroyNow(o);
        public static void DontDestroyOnLoad(Object o) => Engine.Owner(o).keep = true;

        /// <summary>
        /// The copy's GameObject is returned even when original is a component, whereas Unity
        /// returns the matching component of the copy.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = Engine.Copy(Engine.Owner(original));
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            Engine.Activated(copy);
            return copy;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        internal bool activeSelf = true;
        internal bool keep;
        internal List<Component> components = new List<Component>();
        public Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool active { get { return activeSelf; } set { SetActive(value); } }

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            activeSelf = value;
            if (value) Engine.Activated(this);
            else Engine.Deactivated(this);
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            c.gameObject = this;
            components.Add(c);
            // As the engine's serializer does: a null field of a [Serializable] class gets an instance.
            foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance))
            {
                Type t = f.FieldType;
                if ((f.Attributes & FieldAttributes.NotSerialized) != 0 || !t.IsClass || (t.Attributes & TypeAttributes.Serializable) == 0 || t == typeof(string) || t.IsArray
                    || typeof(Object).IsAssignableFrom(t) || f.GetValue(c) != null) continue;
                f.SetValue(c, Activator.CreateInstance(t));
            }
            if (activeSelf) Engine.Wake(c);
            return c;
        }

        public static GameObject FindWithTag(string tag) =>
            Engine.objects.FirstOrDefault(o => o.activeSelf && !o.destroyed && o.tag == tag);

        /// <summary>Calls the method of that name on each script of the object.</summary>
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList())
            {
                MethodInfo m = b.GetType().GetMethod(methodName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
                if (m == null) continue;
                m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { value });
                received = true;
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.Log("SendMessage " + methodName + " has no receiver");
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);

        static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>Calls a script's own message method (Awake, Start, Update, ...) when it has one.</summary>
        internal void Call(string method, params object[] args)
        {
            if (!methods.TryGetValue((GetType(), method), out MethodInfo m))
                methods[(GetType(), method)] = m = GetType().GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
            m?.Invoke(this, m.GetParameters().Length == 0 ? null : args);
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        /// <summary>
        /// With no parents, local and world rotation are one field, as they are in Unity only for
        /// an object at the root.
        /// </summary>
        public Quaternion localRotation { get { return rotation; } set { rotation = value; } }
        public Vector3 forward => rotation * new Vector3(0, 0, 1);
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }
}
