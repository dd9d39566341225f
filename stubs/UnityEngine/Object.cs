// Stands in for the game engine: objects, components and the scene graph that the scripts use.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        static bool Alive(Object o) => !(o is null) && !o.destroyed;
        // A destroyed object compares equal to null, as in the engine.
        public static bool operator ==(Object a, Object b) => Alive(a) ? ReferenceEquals(a, b) : !Alive(b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => Alive(o);
        public override bool Equals(object other) => ReferenceEquals(this, other);
        public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        internal Object CopyFields() => (Object)MemberwiseClone();

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) => Engine.Copy(original, position, rotation, null);
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation, Transform parent) => Engine.Copy(original, position, rotation, parent);
        /// <summary>
        /// Puts the copy at the parent's world position with the original's world rotation. Unity's
        /// Instantiate(original, parent) instead keeps the original's local position and rotation
        /// under the parent.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Transform parent) => Engine.Copy(original, parent.position, original.transform.rotation, parent);
        public static void Destroy(Object obj, float t = 0f) => Engine.Destroy(obj, t);
        public static void DontDestroyOnLoad(Object target) => ((target as Component)?.gameObject ?? (GameObject)target).kept = true;
        public static T FindObjectOfType<T>() where T : Object => Engine.components.OfType<T>().FirstOrDefault(c => Engine.Live(c as Component));
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool prefab, kept;
        bool active = true;
        public string tag = "Untagged";
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
        }

        public bool activeSelf => active;
        internal bool activeInHierarchy => active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);
        public void SetActive(bool value) => active = value;
        public bool CompareTag(string tag) => this.tag == tag;
        public T GetComponent<T>() => components.Where(c => !c.destroyed).OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            Engine.components.Add(component);
            return component;
        }
    }

    public class Component : Object
    {
        internal bool awoken, started;
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>
        /// Returns nothing here, where Unity's StartCoroutine returns the Coroutine it started.
        /// </summary>
        public void StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
        public void InvokeRepeating(string methodName, float time, float repeatRate) => Engine.InvokeRepeating(this, methodName, time, repeatRate);
        public void CancelInvoke() => Engine.CancelInvoke(this);
    }

    /// <summary>World position and rotation; children keep their offset when their parent moves or turns.</summary>
    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;
        Vector3 place;
        Quaternion turn = Quaternion.identity;
        /// <summary>
        /// Only stored: no position or child follows it, unlike Unity, where a parent's scale
        /// scales and spaces its children.
        /// </summary>
        public Vector3 localScale = new Vector3(1f, 1f, 1f);

        public Vector3 position { get => place; set => Move(value, turn); }
        public Quaternion rotation { get => turn; set => Move(place, value); }

        void Move(Vector3 newPlace, Quaternion newTurn)
        {
            bool turned = newTurn.x != turn.x || newTurn.y != turn.y || newTurn.z != turn.z || newTurn.w != turn.w;
            var delta = turned ? newTurn * turn.Inverse() : Quaternion.identity;
            foreach (var child in children)
                child.Move(newPlace + delta * (child.place - place), delta * child.turn);
            place = newPlace;
            turn = newTurn;
        }

        public Vector3 eulerAngles => rotation.eulerAngles;
        public Vector3 up => rotation * new Vector3(0f, 1f, 0f);
        public Vector3 right => rotation * new Vector3(1f, 0f, 0f);
        public Vector3 forward => rotation * new Vector3(0f, 0f, 1f);
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }
    }
}
