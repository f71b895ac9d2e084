/*
 * Stand-in for Unity: Object, GameObject, Component, Behaviour, MonoBehaviour, ScriptableObject
 * and the attributes the scripts put on their classes and fields. A destroyed object compares
 * equal to null and is false as a bool, but its members can still be used.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Gives Object Unity's null semantics: once m_Destroyed is set, a reference compares equal to
    /// null and converts to false, while its hash still comes from the reference itself. Unity
    /// throws a MissingReferenceException when engine members such as transform or GetComponent are
    /// used on a destroyed object; here those members keep working because they only read plain
    /// fields.
    /// </summary>
    public class Object
    {
        internal bool m_Destroyed;
        string m_Name = "";
        public virtual string name { get => m_Name; set => m_Name = value; }

        static bool IsNull(Object o) => ReferenceEquals(o, null) || o.m_Destroyed;
        public static implicit operator bool(Object o) => !IsNull(o);
        public static bool operator ==(Object a, Object b)
        {
            if (IsNull(a) || IsNull(b))
                return IsNull(a) && IsNull(b);
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => other is Object o ? this == o : other == null && IsNull(this);
        public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        public override string ToString() => name + " (" + GetType().FullName + ")";

        public static void Destroy(Object obj) => Scene.Destroy(obj, false);
        public static void DestroyImmediate(Object obj) => Scene.Destroy(obj, true);
        public static T Instantiate<T>(T original) where T : Object => (T)Scene.Instantiate(original);
        public static T FindObjectOfType<T>() where T : Object => Scene.Components<T>().FirstOrDefault();
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal bool m_Active = true;
        internal bool m_InScene = true;
        internal long m_Order;
        public int layer;
        /// <summary>
        /// Any string is accepted as a tag here, while Unity throws when the tag is not defined in
        /// the project's tag list.
        /// </summary>
        public string tag = "Untagged";

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            this.name = name;
            Attach(new Transform());
            Scene.Register(this);
        }

        public Transform transform => (Transform)m_Components[0];
        public GameObject gameObject => this;
        public bool activeSelf => m_Active;
        public bool activeInHierarchy => m_Active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (m_Active == value)
                return;
            bool was = activeInHierarchy;
            m_Active = value;
            Scene.ActivityChanged(this, was);
        }

        internal void Attach(Component c)
        {
            c.m_GameObject = this;
            m_Components.Add(c);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            if (m_Destroyed)
                return null;
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(r.m_Type) == null)
                    AddComponent(r.m_Type);
            var c = (Component)Activator.CreateInstance(type, true);
            if (c is Transform t)
            {
                // A RectTransform takes the place of the Transform and keeps its place in the tree.
                transform.MoveTo(t);
                m_Components[0] = t;
                t.m_GameObject = this;
                return t;
            }
            Attach(c);
            Scene.ComponentAdded(c);
            return c;
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public Component GetComponent(Type type) => m_Components.FirstOrDefault(c => type.IsInstanceOfType(c));
        public T[] GetComponents<T>() => m_Components.OfType<T>().ToArray();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) =>
            Scene.Tree(this).Where(g => includeInactive || g.activeInHierarchy).SelectMany(g => g.m_Components).OfType<T>().ToArray();
    }

    public class Component : Object
    {
        internal GameObject m_GameObject;
        public GameObject gameObject => m_GameObject;
        public Transform transform => m_GameObject.transform;
        public override string name { get => m_GameObject.name; set => m_GameObject.name = value; }
        public string tag { get => m_GameObject.tag; set => m_GameObject.tag = value; }
        public T GetComponent<T>() => m_GameObject.GetComponent<T>();
        public Component GetComponent(Type type) => m_GameObject.GetComponent(type);
        public T[] GetComponents<T>() => m_GameObject.GetComponents<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => m_GameObject.GetComponentsInChildren<T>(includeInactive);
        /// <summary>Copies what the field copy of Instantiate cannot reach.</summary>
        internal virtual void CopyFrom(Component source) { }
    }

    public class Behaviour : Component
    {
        [SerializeField]
        bool m_Enabled = true;
        internal bool m_Awoken, m_EnableCalled, m_Started;
        public bool enabled
        {
            get => m_Enabled;
            set
            {
                if (m_Enabled == value)
                    return;
                m_Enabled = value;
                Scene.EnabledChanged(this);
            }
        }
        public bool isActiveAndEnabled => m_Enabled && m_GameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour { }

    public class ScriptableObject : Object
    {
        /// <summary>Marks the asset as changed for the editor; nothing is saved here.</summary>
        public void SetDirty() { }
        public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));
        public static ScriptableObject CreateInstance(Type type)
        {
            var o = (ScriptableObject)Activator.CreateInstance(type, true);
            o.name = type.Name;
            return o;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        internal readonly Type m_Type;
        public RequireComponent(Type type) { m_Type = type; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class CreateAssetMenuAttribute : Attribute
    {
        public string fileName { get; set; }
        public string menuName { get; set; }
    }
}

namespace UnityEngine.Serialization
{
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public sealed class FormerlySerializedAsAttribute : Attribute
    {
        public FormerlySerializedAsAttribute(string oldName) { }
    }
}
