// Stand-in for UnityEngine's object model (Object, Component, Behaviour, MonoBehaviour, GameObject,
// Transform): not Unity, only the members that the project and the example call.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum HideFlags { HideInInspector = 2 }

    public class Object
    {
        public string name;
        public HideFlags hideFlags;

        // As in Unity, an object reference tests as a bool for null.
        public static implicit operator bool(Object o) { return !ReferenceEquals(o, null); }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
        public Camera camera { get { return GetComponent<Camera>(); } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public void StartCoroutine(IEnumerator routine) { Engine.StartCoroutine(this, routine); }
        public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.InvokeRepeating(this, methodName, time, repeatRate); }
    }

    public class GameObject : Object
    {
        readonly List<Component> components = new List<Component>();
        bool active = true;
        public string tag = "Untagged";
        public Transform transform { get; private set; }

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            Engine.objects.Add(this);
            transform = AddComponent<Transform>();
        }

        public static GameObject Find(string name) { return Engine.objects.FirstOrDefault(o => o.active && o.name == name); }
        public bool activeSelf { get { return active; } }
        /// <summary>
        /// This stub only flips a flag; Unity also calls OnEnable or OnDisable on the object's
        /// scripts.
        /// </summary>
        public void SetActive(bool value) { active = value; }
        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

        public T AddComponent<T>() where T : Component, new()
        {
            // Unity runs Awake (and OnEnable) inside AddComponent when the object is active; in
            // this stub they wait for the next Engine.Frame.
            T c = new T { gameObject = this, name = name };
            components.Add(c);
            Engine.components.Add(c);
            return c;
        }

        // Calls the named method on every MonoBehaviour of this object that has it.
        public void SendMessage(string methodName, object value)
        {
            // With no receiver this stub does nothing, unlike Unity, whose default RequireReceiver
            // option logs an error.
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>())
                Engine.Call(b, methodName, value);
        }
    }

    // No parents: position and rotation are the world ones, and the scale is 1.
    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;

        public Vector3 localEulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value.x, value.y, value.z); }
        }
        public Vector3 up { get { return rotation * Vector3.up; } }
        public Vector3 InverseTransformPoint(Vector3 p) { return Quaternion.Inverse(rotation) * (p - position); }
        public void Rotate(float x, float y, float z) { rotation = rotation * Quaternion.Euler(x, y, z); }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class SerializeField : System.Attribute { }

    public sealed class AddComponentMenu : System.Attribute
    {
        public AddComponentMenu(string menuName) { }
    }
}
