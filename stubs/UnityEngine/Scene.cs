/*
 * Stand-in for Unity: the one open scene. It keeps the scene objects, runs the callbacks by name
 * (Awake, OnEnable, Start, FixedUpdate, Update, LateUpdate, OnDisable, OnDestroy), destroys
 * objects and makes the deep copies of Instantiate.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Holds the scene's GameObjects in creation order and runs script callbacks by reflection.
    /// Each callback is a parameterless instance method declared on the script's class or on a base
    /// class below Object. The calls depend on play mode and on the object still being in the
    /// scene, so objects taken out as prefabs are not updated.
    /// </summary>
    internal static class Scene
    {
        internal static readonly List<GameObject> s_Objects = new List<GameObject>();
        internal static readonly List<Object> s_PendingDestroy = new List<Object>();
        internal static bool s_Playing;
        static long s_Counter;

        internal static void Register(GameObject g)
        {
            g.m_Order = ++s_Counter;
            s_Objects.Add(g);
        }

        internal static List<GameObject> Roots() => s_Objects.Where(g => g.transform.parent == null).ToList();

        internal static List<GameObject> Tree(GameObject root)
        {
            var list = new List<GameObject>();
            void Walk(Transform t)
            {
                list.Add(t.gameObject);
                foreach (var c in t.m_Children.ToArray())
                    Walk(c);
            }
            Walk(root.transform);
            return list;
        }

        /// <summary>Active scene objects, roots in creation order, each followed by its children.</summary>
        internal static List<GameObject> Traverse() => Roots().SelectMany(Tree).Where(g => g.activeInHierarchy).ToList();

        /// <summary>The components of type T on active scene objects, in traversal order.</summary>
        internal static List<T> Components<T>() => Traverse().SelectMany(g => g.m_Components).OfType<T>().ToList();

        #region Callbacks
        static readonly Dictionary<(Type, string), MethodInfo> s_Methods = new Dictionary<(Type, string), MethodInfo>();

        static MethodInfo Find(Type type, string name)
        {
            if (s_Methods.TryGetValue((type, name), out var m))
                return m;
            for (var t = type; m == null && t != null && t != typeof(Object); t = t.BaseType)
                m = t.GetMethod(name, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            return s_Methods[(type, name)] = m;
        }

        internal static void Call(object target, MethodInfo m, params object[] args)
        {
            try
            {
                m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }

        static void Call(Component c, string name)
        {
            var m = Find(c.GetType(), name);
            if (m != null)
                Call(c, m);
        }

        static void Wake(Behaviour b)
        {
            if (b.m_Destroyed || !b.gameObject.activeInHierarchy)
                return;
            if (!b.m_Awoken)
            {
                b.m_Awoken = true;
                Call(b, "Awake");
            }
            if (b.enabled && !b.m_EnableCalled && !b.m_Destroyed && b.gameObject.activeInHierarchy)
            {
                b.m_EnableCalled = true;
                Call(b, "OnEnable");
            }
        }

        static void Wake(GameObject root)
        {
            foreach (var g in Tree(root))
                foreach (var b in g.m_Components.OfType<Behaviour>().ToArray())
                    Wake(b);
        }

        static void Sleep(Behaviour b)
        {
            if (!b.m_EnableCalled)
                return;
            b.m_EnableCalled = false;
            Call(b, "OnDisable");
        }

        static bool Live(GameObject g) => s_Playing && g.m_InScene && !g.m_Destroyed;

        internal static void ActivityChanged(GameObject g, bool was)
        {
            if (!Live(g) || was == g.activeInHierarchy)
                return;
            if (was)
                foreach (var x in Tree(g))
                    foreach (var b in x.m_Components.OfType<Behaviour>().ToArray())
                        Sleep(b);
            else
                Wake(g);
        }

        internal static void Reparented(GameObject g, bool was)
        {
            var p = g.transform.parent;
            bool inScene = p == null ? g.m_InScene : p.gameObject.m_InScene;
            if (inScene != g.m_InScene)
                SetInScene(g, inScene);
            ActivityChanged(g, was);
        }

        internal static void SetInScene(GameObject root, bool inScene)
        {
            foreach (var g in Tree(root))
            {
                g.m_InScene = inScene;
                s_Objects.Remove(g);
                if (inScene)
                    s_Objects.Add(g);
            }
            if (inScene)
                s_Objects.Sort((a, b) => a.m_Order.CompareTo(b.m_Order));
        }

        internal static void ComponentAdded(Component c)
        {
            if (!s_Playing)
                FillNulls(c);
            if (c is Behaviour b && Live(c.gameObject))
                Wake(b);
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (!Live(b.gameObject))
                return;
            if (b.enabled)
                Wake(b);
            else
                Sleep(b);
        }

        internal static void Play()
        {
            s_Playing = true;
            foreach (var root in Roots())
                if (root.activeInHierarchy)
                    Wake(root);
        }

        internal static void Frame()
        {
            bool started = true;
            while (started)
            {
                started = false;
                foreach (var b in Components<Behaviour>())
                    if (!b.m_Started && b.isActiveAndEnabled && !b.m_Destroyed)
                    {
                        b.m_Started = started = true;
                        // Start is invoked like any other method and its return value is dropped,
                        // so a Start declared as IEnumerator never runs its body here, while Unity
                        // runs such a Start as a coroutine.
                        Call(b, "Start");
                    }
            }
            // Each phase runs exactly once per Frame whatever the deltaTime, whereas Unity calls
            // FixedUpdate on its fixed timestep, which can mean zero or several calls in one
            // frame.
            foreach (var phase in new[] { "FixedUpdate", "Update", "LateUpdate" })
                foreach (var b in Components<Behaviour>())
                    if (b.m_Started && b.isActiveAndEnabled && !b.m_Destroyed)
                        Call(b, phase);
            FlushDestroys();
        }
        #endregion

        #region Destroy
        /// <summary>
        /// A deferred destroy is queued even outside play mode, whereas Unity in edit mode logs an
        /// error telling the caller to use DestroyImmediate instead.
        /// </summary>
        internal static void Destroy(Object obj, bool immediate)
        {
            if (ReferenceEquals(obj, null) || obj.m_Destroyed)
                return;
            if (immediate)
                DestroyNow(obj);
            else if (!s_PendingDestroy.Contains(obj))
                s_PendingDestroy.Add(obj);
        }

        internal static void FlushDestroys()
        {
            while (s_PendingDestroy.Count > 0)
            {
                var list = s_PendingDestroy.ToArray();
                s_PendingDestroy.Clear();
                foreach (var o in list)
                    DestroyNow(o);
            }
        }

        /// <summary>
        /// A Transform that reaches here is left untouched and no message is given, where Unity
        /// logs an error that destroying the Transform component is not allowed.
        /// </summary>
        static void DestroyNow(Object obj)
        {
            if (obj.m_Destroyed)
                return;
            if (obj is GameObject g)
            {
                var behaviours = Tree(g).SelectMany(x => x.m_Components).OfType<Behaviour>().ToArray();
                foreach (var b in behaviours)
                    Sleep(b);
                foreach (var b in behaviours)
                    if (s_Playing && b.m_Awoken && !b.m_Destroyed)
                        Call(b, "OnDestroy");
                foreach (var x in Tree(g))
                {
                    x.m_Destroyed = true;
                    foreach (var c in x.m_Components)
                        c.m_Destroyed = true;
                    s_Objects.Remove(x);
                }
                g.transform.parent?.m_Children.Remove(g.transform);
            }
            else if (obj is Component c && !(c is Transform))
            {
                if (c is Behaviour b && Live(c.gameObject))
                {
                    Sleep(b);
                    if (b.m_Awoken)
                        Call(b, "OnDestroy");
                }
                c.m_Destroyed = true;
                c.gameObject.m_Components.Remove(c);
            }
            else if (!(obj is Component))
                obj.m_Destroyed = true;
        }
        #endregion

        #region Instantiate
        internal static Object Instantiate(Object original)
        {
            var src = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            var root = CloneTree(src, null, map);
            root.name = src.name + "(Clone)";
            foreach (var pair in map)
                if (pair.Key is Component from)
                {
                    CopyFields(from, pair.Value, map);
                    ((Component)pair.Value).CopyFrom(from);
                }
            root.transform.localPosition = src.transform.position;
            if (Live(root) && root.activeInHierarchy)
                Wake(root);
            return map[original];
        }

        static GameObject CloneTree(GameObject src, GameObject parent, Dictionary<Object, Object> map)
        {
            var g = new GameObject(src.name) { m_Active = src.m_Active, layer = src.layer, tag = src.tag };
            map[src] = g;
            if (src.transform is RectTransform)
            {
                var rt = new RectTransform();
                g.m_Components[0] = rt;
                rt.m_GameObject = g;
            }
            map[src.transform] = g.transform;
            foreach (var c in src.m_Components.Skip(1))
            {
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                g.Attach(copy);
                map[c] = copy;
            }
            if (parent != null)
            {
                g.transform.m_Parent = parent.transform;
                parent.transform.m_Children.Add(g.transform);
            }
            foreach (var child in src.transform.m_Children)
                CloneTree(child.gameObject, g, map);
            return g;
        }

        static readonly Dictionary<Type, FieldInfo[]> s_Fields = new Dictionary<Type, FieldInfo[]>();

        /// <summary>The fields Unity serializes: public or [SerializeField], of a serializable type.</summary>
        internal static FieldInfo[] SerializedFields(Type type)
        {
            if (s_Fields.TryGetValue(type, out var fields))
                return fields;
            var list = new List<FieldInfo>();
            var types = new List<Type>();
            for (var t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
                types.Insert(0, t);
            foreach (var t in types)
                foreach (var f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && (f.Attributes & FieldAttributes.NotSerialized) == 0 && !f.IsInitOnly && IsSerializable(f.FieldType))
                        list.Add(f);
            return s_Fields[type] = list.ToArray();
        }

        internal static Type ListItem(Type t) => t.IsArray ? t.GetElementType()
            : t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) ? t.GetGenericArguments()[0] : null;

        internal static bool IsSerializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t))
                return true;
            var item = ListItem(t);
            if (item != null)
                return ListItem(item) == null && IsSerializable(item);
            if (typeof(Delegate).IsAssignableFrom(t) || t.Assembly == typeof(object).Assembly)
                return false;
            // Any struct passes here even without [Serializable], whereas Unity serializes a
            // user-defined struct only when it carries that attribute.
            return t.IsValueType || t.IsDefined(typeof(SerializableAttribute), false);
        }

        static void CopyFields(object from, object to, Dictionary<Object, Object> map, int depth = 0)
        {
            foreach (var f in SerializedFields(from.GetType()))
                f.SetValue(to, CopyValue(f.GetValue(from), f.FieldType, map, depth));
        }

        /// <summary>
        /// As Unity's serializer does, a null field of a list, array or [Serializable] class type
        /// becomes an empty one.
        /// </summary>
        internal static void FillNulls(object obj, int depth = 0)
        {
            foreach (var f in SerializedFields(obj.GetType()))
                if (f.GetValue(obj) == null)
                    f.SetValue(obj, CopyValue(null, f.FieldType, null, depth));
        }

        static object CopyValue(object v, Type type, Dictionary<Object, Object> map, int depth)
        {
            if (v == null)
            {
                if (type == typeof(string))
                    return "";
                if (typeof(Object).IsAssignableFrom(type) || depth > 7)
                    return null;
                if (type.IsArray)
                    return Array.CreateInstance(type.GetElementType(), 0);
                var empty = New(type);
                if (ListItem(type) == null)
                    FillNulls(empty, depth + 1);
                return empty;
            }
            if (v is string || v.GetType().IsValueType)
                return v;
            if (v is Object o)
                return map.TryGetValue(o, out var mapped) ? mapped : o;
            if (v is Array a)
            {
                var copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++)
                    copy.SetValue(CopyValue(a.GetValue(i), a.GetType().GetElementType(), map, depth), i);
                return copy;
            }
            if (ListItem(v.GetType()) != null)
            {
                var copy = (IList)Activator.CreateInstance(v.GetType());
                foreach (var x in (IList)v)
                    copy.Add(CopyValue(x, ListItem(v.GetType()), map, depth));
                return copy;
            }
            var obj = New(v.GetType());
            CopyFields(v, obj, map, depth + 1);
            return obj;
        }

        internal static object New(Type t) => t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
            ? Activator.CreateInstance(t, true) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
        #endregion
    }
}
