// Stand-in for Unity's engine: Instantiate as a deep copy of an object's hierarchy and its serialized fields.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class Cloner
    {
        const int MaxDepth = 10;

        internal static GameObject Instantiate(GameObject srcGo, Transform parent, bool worldSpace)
        {
            GameObject clone = CloneTree(srcGo, false, new Dictionary<Object, Object>());
            clone.name = srcGo.name + "(Clone)";
            Transform t = clone.m_Transform;
            if (parent == null || worldSpace)
            {
                t.m_LocalPosition = srcGo.m_Transform.position;
                t.m_LocalRotation = srcGo.m_Transform.rotation;
                t.m_LocalScale = srcGo.m_Transform.lossyScale;
            }
            if (parent != null)
            {
                t.SetParentCore(parent, worldSpace);
            }
            clone.SyncHierarchy();
            return clone;
        }

        /// <summary>Copies a hierarchy; a template copy stays outside the scene, a scene copy is registered (but not yet woken).</summary>
        internal static GameObject CloneTree(GameObject src, bool template, Dictionary<Object, Object> map)
        {
            List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
            List<GameObject> made = new List<GameObject>();
            GameObject root = CopyNode(src, null, map, pairs, made);
            foreach (KeyValuePair<Component, Component> p in pairs)
            {
                CopyFields(p.Key, p.Value, p.Key.GetType(), map, 0);
            }
            if (!template)
            {
                foreach (GameObject go in made)
                {
                    go.m_IsTemplate = false;
                    Engine.RegisterObject(go);
                    foreach (Component c in go.m_Components)
                    {
                        Engine.RegisterComponent(c);
                    }
                }
            }
            return root;
        }

        static GameObject CopyNode(GameObject s, Transform parent, Dictionary<Object, Object> map,
            List<KeyValuePair<Component, Component>> pairs, List<GameObject> made)
        {
            GameObject d = new GameObject(s.name, true);
            made.Add(d);
            d.m_ActiveSelf = s.m_ActiveSelf;
            d.tag = s.tag;
            Transform st = s.m_Transform;
            Transform dt = d.m_Transform;
            dt.m_LocalPosition = st.m_LocalPosition;
            dt.m_LocalRotation = st.m_LocalRotation;
            dt.m_LocalScale = st.m_LocalScale;
            if (parent != null)
            {
                dt.m_Parent = parent;
                parent.m_Children.Add(dt);
            }
            map[s] = d;
            map[st] = dt;
            foreach (Component c in s.m_Components)
            {
                if (c is Transform || c.m_Destroyed)
                {
                    continue;
                }
                Component n = Lifecycle.Create(c.GetType());
                n.m_GameObject = d;
                d.m_Components.Add(n);
                map[c] = n;
                pairs.Add(new KeyValuePair<Component, Component>(c, n));
            }
            foreach (Transform child in st.m_Children)
            {
                CopyNode(child.m_GameObject, dt, map, pairs, made);
            }
            return d;
        }

        /// <summary>The fields Unity serializes: public or [SerializeField], not [NonSerialized], static, const or readonly, of a serializable type.</summary>
        internal static bool IsSerialized(FieldInfo f)
        {
            if (f.IsStatic || f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false))
            {
                return false;
            }
            if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false))
            {
                return false;
            }
            return IsSerializableType(f.FieldType);
        }

        internal static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (Type t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (IsSerialized(f))
                    {
                        yield return f;
                    }
                }
            }
        }

        internal static bool IsSerializableType(Type t)
        {
            if (t.IsPrimitive || t == typeof(string) || t.IsEnum)
            {
                return true;
            }
            if (typeof(Object).IsAssignableFrom(t))
            {
                return true;
            }
            if (t.IsArray)
            {
                Type e = t.GetElementType();
                return t.GetArrayRank() == 1 && !e.IsArray && !IsList(e) && IsSerializableType(e);
            }
            if (IsList(t))
            {
                Type e = t.GetGenericArguments()[0];
                return !e.IsArray && !IsList(e) && IsSerializableType(e);
            }
            if (t.Assembly == typeof(object).Assembly || typeof(Delegate).IsAssignableFrom(t) || t.IsPointer)
            {
                return false;
            }
            return t.IsDefined(typeof(SerializableAttribute), false) && !t.IsAbstract && !t.IsInterface && !t.ContainsGenericParameters;
        }

        internal static bool IsList(Type t)
        {
            return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);
        }

        internal static void CopyFields(object src, object dst, Type type, Dictionary<Object, Object> map, int depth)
        {
            foreach (FieldInfo f in SerializedFields(type))
            {
                f.SetValue(dst, CopyValue(f.GetValue(src), f.FieldType, map, depth));
            }
        }

        static object CopyValue(object value, Type type, Dictionary<Object, Object> map, int depth)
        {
            if (value == null || (value is Object destroyed && Object.IsNull(destroyed)))
            {
                return DefaultFor(type, depth);
            }
            if (value is Object o)
            {
                return map != null && map.TryGetValue(o, out Object mapped) ? mapped : o;
            }
            Type vt = value.GetType();
            // A struct is returned as a boxed copy, so any list, array or object reference inside
            // it stays shared with the source and still points at source objects. Unity's copy
            // gives the clone its own values and remaps references into the clone.
            if (vt.IsPrimitive || vt.IsEnum || value is string || vt.IsValueType)
            {
                return value;
            }
            if (value is Array arr)
            {
                Type e = vt.GetElementType();
                Array copy = Array.CreateInstance(e, arr.Length);
                for (int i = 0; i < arr.Length; i++)
                {
                    copy.SetValue(CopyValue(arr.GetValue(i), e, map, depth), i);
                }
                return copy;
            }
            if (IsList(vt))
            {
                Type e = vt.GetGenericArguments()[0];
                IList copy = (IList)Activator.CreateInstance(vt);
                foreach (object item in (IList)value)
                {
                    copy.Add(CopyValue(item, e, map, depth));
                }
                return copy;
            }
            if (depth >= MaxDepth || !IsSerializableType(vt))
            {
                return null;
            }
            // The copy is built from the value's own runtime type, so a subclass instance held in
            // a field of its base type keeps its subclass and its extra fields. Unity, without
            // [SerializeReference], stores such a field as its declared type.
            object inst = NewInstance(vt);
            CopyFields(value, inst, vt, map, depth + 1);
            return inst;
        }

        /// <summary>What a serialized field holds when it was left empty: "" for strings, empty collections, new plain objects.</summary>
        internal static object DefaultFor(Type type, int depth)
        {
            if (type == typeof(string))
            {
                return "";
            }
            if (type.IsArray)
            {
                return Array.CreateInstance(type.GetElementType(), 0);
            }
            if (IsList(type))
            {
                return Activator.CreateInstance(type);
            }
            if (type.IsValueType)
            {
                return Activator.CreateInstance(type);
            }
            if (!typeof(Object).IsAssignableFrom(type) && depth < MaxDepth && IsSerializableType(type))
            {
                return NewInstance(type);
            }
            return null;
        }

        internal static object NewInstance(Type t)
        {
            if (t.IsValueType || t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
            {
                return Activator.CreateInstance(t, true);
            }
            return RuntimeHelpers.GetUninitializedObject(t);
        }
    }
}
