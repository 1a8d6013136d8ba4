// Stand-in for Unity's engine: prefabs built from the manifest Resources/Prefabs.txt (format at the top of that file).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.RegularExpressions;

namespace UnityEngine
{
    internal static class Prefabs
    {
        const int MaxFillDepth = 4;

        sealed class Entry
        {
            public string name;
            public int line;
            public readonly List<string> tokens = new List<string>();
        }

        static readonly Regex s_Child = new Regex(@"^\+(?<path>[^=@:]+)(=(?<prefab>[^@:]+))?(@(?<pos>[^:]+))?(:(?<types>.+))?$");
        static readonly Regex s_Field = new Regex(@"^(?:(?<path>/[^:=]*):)?(?:(?<type>[A-Za-z_]\w*)\.)?(?<field>[A-Za-z_]\w*)=(?<value>.*)$");

        static Dictionary<string, Entry> s_Manifest;
        static readonly Dictionary<string, GameObject> s_Templates = new Dictionary<string, GameObject>();
        static readonly HashSet<string> s_Building = new HashSet<string>();
        static Dictionary<string, Type> s_Types;
        // Reference fields a line set to null: left empty, as an unset reference in Unity, not filled.
        static readonly ConditionalWeakTable<Component, HashSet<string>> s_LeftEmpty = new ConditionalWeakTable<Component, HashSet<string>>();

        internal static void ClearCache()
        {
            s_Manifest = null;
            s_Templates.Clear();
            s_Building.Clear();
        }

        static Dictionary<string, Entry> Manifest
        {
            get
            {
                if (s_Manifest == null)
                {
                    s_Manifest = Parse(Path.Combine(Engine.resourcesPath, "Prefabs.txt"));
                }
                return s_Manifest;
            }
        }

        static Entry Find(string path)
        {
            Dictionary<string, Entry> m = Manifest;
            if (m.TryGetValue(path.ToLowerInvariant(), out Entry e) || m.TryGetValue(Resources.LastPart(path).ToLowerInvariant(), out e))
            {
                return e;
            }
            return null;
        }

        internal static bool Has(string path)
        {
            return Find(path) != null;
        }

        /// <summary>The prefab (a template outside the scene), built once; a blank object when the manifest lacks the name.</summary>
        internal static GameObject Get(string path)
        {
            string key = path.ToLowerInvariant();
            if (s_Templates.TryGetValue(key, out GameObject go) && !go.m_Destroyed)
            {
                return go;
            }
            Entry e = Find(path);
            if (e == null)
            {
                go = new GameObject(Resources.LastPart(path), true);
            }
            else if (!s_Building.Add(e.name.ToLowerInvariant()))
            {
                Debug.LogError("Prefabs.txt line " + e.line + ": " + e.name + " contains itself");
                return new GameObject(e.name, true);
            }
            else
            {
                try
                {
                    go = Build(e);
                }
                finally
                {
                    s_Building.Remove(e.name.ToLowerInvariant());
                }
            }
            s_Templates[key] = go;
            return go;
        }

        static Dictionary<string, Entry> Parse(string file)
        {
            Dictionary<string, Entry> result = new Dictionary<string, Entry>();
            Entry current = null;
            int n = 0;
            foreach (string raw in File.ReadAllLines(file))
            {
                n++;
                if (raw.TrimStart().StartsWith("#") || raw.Trim().Length == 0)
                {
                    continue;
                }
                List<string> tokens = Tokenize(raw);
                if (tokens.Count == 0)
                {
                    continue;
                }
                if (char.IsWhiteSpace(raw[0]) && current != null)
                {
                    current.tokens.AddRange(tokens);
                    continue;
                }
                current = new Entry { name = tokens[0], line = n };
                current.tokens.AddRange(tokens.GetRange(1, tokens.Count - 1));
                result[current.name.ToLowerInvariant()] = current;
            }
            return result;
        }

        /// <summary>Splits on blanks; "double quotes" keep blanks; a token starting with # ends the line.</summary>
        static List<string> Tokenize(string line)
        {
            List<string> tokens = new List<string>();
            StringBuilder sb = new StringBuilder();
            bool quoted = false;
            bool any = false;
            foreach (char ch in line)
            {
                if (ch == '"')
                {
                    quoted = !quoted;
                    any = true;
                    continue;
                }
                if (!quoted && char.IsWhiteSpace(ch))
                {
                    if (any)
                    {
                        tokens.Add(sb.ToString());
                    }
                    sb.Clear();
                    any = false;
                    continue;
                }
                if (!quoted && ch == '#' && !any)
                {
                    break;
                }
                sb.Append(ch);
                any = true;
            }
            if (any)
            {
                tokens.Add(sb.ToString());
            }
            return tokens;
        }

        static GameObject Build(Entry e)
        {
            GameObject root = new GameObject(e.name, true);
            List<string> children = new List<string>();
            List<string> fields = new List<string>();
            foreach (string tok in e.tokens)
            {
                if (tok.StartsWith("+"))
                {
                    children.Add(tok);
                }
                else if (tok.Contains("="))
                {
                    fields.Add(tok);
                }
                else
                {
                    AddComponent(root, tok, e);
                }
            }
            foreach (string tok in children)
            {
                BuildChild(root, tok, e);
            }
            foreach (string tok in fields)
            {
                SetField(root, tok, e);
            }
            foreach (Component c in root.GetComponentsInChildren<Component>(true))
            {
                Fill(c, 0);
            }
            return root;
        }

        static void AddComponent(GameObject go, string typeName, Entry e)
        {
            Type t = FindType(typeName);
            if (t == null)
            {
                Debug.LogWarning("Prefabs.txt line " + e.line + ": no component type " + typeName);
                return;
            }
            go.AddComponent(t);
        }

        static void BuildChild(GameObject root, string tok, Entry e)
        {
            Match m = s_Child.Match(tok);
            if (!m.Success)
            {
                Debug.LogWarning("Prefabs.txt line " + e.line + ": cannot read " + tok);
                return;
            }
            string[] parts = m.Groups["path"].Value.Trim('/').Split('/');
            Transform parent = root.m_Transform;
            for (int i = 0; i < parts.Length - 1; i++)
            {
                parent = ChildNamed(parent, parts[i]);
            }
            string name = parts[parts.Length - 1];
            GameObject child;
            if (m.Groups["prefab"].Success)
            {
                GameObject prefab = Get(m.Groups["prefab"].Value);
                child = Cloner.CloneTree(prefab, true, new Dictionary<Object, Object>());
                child.name = name;
                child.m_Transform.SetParentCore(parent, false);
            }
            else
            {
                child = ChildNamed(parent, name).m_GameObject;
            }
            if (m.Groups["pos"].Success)
            {
                child.m_Transform.m_LocalPosition = (Vector3)ParseValue(m.Groups["pos"].Value, typeof(Vector3), root, e);
            }
            if (m.Groups["types"].Success)
            {
                foreach (string typeName in m.Groups["types"].Value.Split(','))
                {
                    AddComponent(child, typeName.Trim(), e);
                }
            }
        }

        static Transform ChildNamed(Transform parent, string name)
        {
            Transform t = parent.Find(name);
            if (t != null)
            {
                return t;
            }
            return NewChild(parent, name).m_Transform;
        }

        static GameObject NewChild(Transform parent, string name)
        {
            GameObject go = new GameObject(name, true);
            go.m_Transform.SetParentCore(parent, false);
            return go;
        }

        static void SetField(GameObject root, string tok, Entry e)
        {
            Match m = s_Field.Match(tok);
            if (!m.Success)
            {
                Debug.LogWarning("Prefabs.txt line " + e.line + ": cannot read " + tok);
                return;
            }
            GameObject target = root;
            if (m.Groups["path"].Success)
            {
                Transform t = Resolve(root, m.Groups["path"].Value);
                if (t == null)
                {
                    Debug.LogWarning("Prefabs.txt line " + e.line + ": no child " + m.Groups["path"].Value);
                    return;
                }
                target = t.m_GameObject;
            }
            string typeName = m.Groups["type"].Success ? m.Groups["type"].Value : null;
            string fieldName = m.Groups["field"].Value;
            string value = m.Groups["value"].Value;
            foreach (Component c in target.m_Components)
            {
                if (typeName != null && !IsOfTypeName(c.GetType(), typeName))
                {
                    continue;
                }
                foreach (FieldInfo f in Cloner.SerializedFields(c.GetType()))
                {
                    if (f.Name == fieldName)
                    {
                        if (value == "null" && typeof(Object).IsAssignableFrom(f.FieldType))
                        {
                            f.SetValue(c, null);
                            s_LeftEmpty.GetOrCreateValue(c).Add(f.Name);
                            return;
                        }
                        f.SetValue(c, ParseField(value, f.FieldType, root, e));
                        return;
                    }
                }
            }
            if (typeName == null && SetObjectProperty(target, fieldName, value, root, e))
            {
                return;
            }
            // outer.field: a field of a plain [Serializable] object held in a component's field named outer.
            foreach (Component c in target.m_Components)
            {
                foreach (FieldInfo outer in Cloner.SerializedFields(c.GetType()))
                {
                    if (outer.Name != typeName || outer.FieldType.IsValueType || typeof(Object).IsAssignableFrom(outer.FieldType))
                    {
                        continue;
                    }
                    object holder = outer.GetValue(c) ?? Activator.CreateInstance(outer.FieldType);
                    outer.SetValue(c, holder);
                    foreach (FieldInfo f in Cloner.SerializedFields(outer.FieldType))
                    {
                        if (f.Name == fieldName)
                        {
                            f.SetValue(holder, ParseField(value, f.FieldType, root, e));
                            return;
                        }
                    }
                }
            }
            Debug.LogWarning("Prefabs.txt line " + e.line + ": no serialized field " + tok.Substring(0, tok.IndexOf('=')) + " on " + e.name);
        }

        /// <summary>The values that belong to the object itself: active and tag.</summary>
        static bool SetObjectProperty(GameObject go, string name, string value, GameObject root, Entry e)
        {
            if (name == "tag")
            {
                go.tag = value;
                return true;
            }
            if (name != "active")
            {
                return false;
            }
            go.m_ActiveSelf = (bool)ParseValue(value, typeof(bool), root, e);
            return true;
        }

        static bool IsOfTypeName(Type t, string name)
        {
            for (; t != null; t = t.BaseType)
            {
                if (t.Name == name)
                {
                    return true;
                }
            }
            return false;
        }

        static Transform Resolve(GameObject root, string path)
        {
            string p = path.Trim().Trim('/');
            return p.Length == 0 ? root.m_Transform : root.m_Transform.Find(p);
        }

        /// <summary>A field's value: a collection from a length N or a list [a,b,...] (or a,b for references); otherwise one value.</summary>
        static object ParseField(string value, Type type, GameObject root, Entry e)
        {
            bool isList = Cloner.IsList(type);
            if (type.IsArray || isList)
            {
                Type elem = isList ? type.GetGenericArguments()[0] : type.GetElementType();
                List<object> items = new List<object>();
                if (int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out int count))
                {
                    for (int i = 0; i < count; i++)
                    {
                        items.Add(elem.IsValueType ? Activator.CreateInstance(elem) : (elem == typeof(string) ? "" : null));
                    }
                }
                else
                {
                    string inner = value.Trim();
                    if (inner.StartsWith("[") && inner.EndsWith("]"))
                    {
                        inner = inner.Substring(1, inner.Length - 2);
                    }
                    foreach (string part in inner.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                    {
                        items.Add(ParseValue(part.Trim(), elem, root, e));
                    }
                }
                if (isList)
                {
                    IList list = (IList)Activator.CreateInstance(type);
                    foreach (object o in items)
                    {
                        list.Add(o);
                    }
                    return list;
                }
                Array arr = Array.CreateInstance(elem, items.Count);
                for (int i = 0; i < items.Count; i++)
                {
                    arr.SetValue(items[i], i);
                }
                return arr;
            }
            return ParseValue(value, type, root, e);
        }

        static object ParseValue(string value, Type type, GameObject root, Entry e)
        {
            try
            {
                if (type == typeof(string))
                {
                    return value;
                }
                if (type == typeof(bool))
                {
                    return value == "1" || value.Equals("true", StringComparison.OrdinalIgnoreCase);
                }
                if (type.IsEnum)
                {
                    return Enum.Parse(type, value, true);
                }
                if (type.IsPrimitive)
                {
                    return Convert.ChangeType(double.Parse(value, CultureInfo.InvariantCulture), type, CultureInfo.InvariantCulture);
                }
                if (type == typeof(Vector3))
                {
                    float[] f = Floats(value);
                    return new Vector3(f[0], f[1], f[2]);
                }
                if (typeof(Object).IsAssignableFrom(type))
                {
                    return ParseReference(value, type, root, e);
                }
            }
            catch (Exception ex)
            {
                Debug.LogWarning("Prefabs.txt line " + e.line + ": cannot read '" + value + "' as " + type.Name + ": " + ex.Message);
                return type.IsValueType ? Activator.CreateInstance(type) : null;
            }
            Debug.LogWarning("Prefabs.txt line " + e.line + ": cannot set a " + type.Name + " from the manifest");
            return type.IsValueType ? Activator.CreateInstance(type) : null;
        }

        static float[] Floats(string value)
        {
            string[] parts = value.Split(',');
            float[] f = new float[parts.Length];
            for (int i = 0; i < parts.Length; i++)
            {
                f[i] = float.Parse(parts[i].Trim(), CultureInfo.InvariantCulture);
            }
            return f;
        }

        /// <summary>"/path" is a child of the prefab ("/" the root itself); a bare name is another prefab, or a blank asset of that name.</summary>
        static Object ParseReference(string value, Type type, GameObject root, Entry e)
        {
            GameObject go;
            if (value.StartsWith("/"))
            {
                Transform t = Resolve(root, value);
                if (t == null)
                {
                    Debug.LogWarning("Prefabs.txt line " + e.line + ": no child " + value + " in " + e.name);
                    return null;
                }
                go = t.m_GameObject;
            }
            else if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                go = Get(value);
            }
            else
            {
                return Resources.Load(value, type);
            }
            if (type == typeof(GameObject) || type == typeof(Object))
            {
                return go;
            }
            return type.IsInstanceOfType(go.m_Transform) ? go.m_Transform : go.GetComponent(type);
        }

        /// <summary>Fills every serialized reference left empty with a blank placeholder named after the field.</summary>
        internal static void Fill(Component c, int depth)
        {
            foreach (FieldInfo f in Cloner.SerializedFields(c.GetType()))
            {
                Type ft = f.FieldType;
                object v = f.GetValue(c);
                bool isList = Cloner.IsList(ft);
                Type elem = ft.IsArray ? ft.GetElementType() : isList ? ft.GetGenericArguments()[0] : null;
                if (typeof(Object).IsAssignableFrom(ft))
                {
                    if ((v == null || Object.IsNull((Object)v)) && !(s_LeftEmpty.TryGetValue(c, out HashSet<string> empty) && empty.Contains(f.Name)))
                    {
                        // Unity leaves an unassigned serialized reference null, but here the field
                        // gets a new placeholder named after it, so code that reads it finds an
                        // object, unless a manifest line set it to null or the placeholder depth
                        // limit is reached.
                        f.SetValue(c, MakePlaceholder(c.m_GameObject, f.Name, ft, depth));
                    }
                }
                else if (elem != null && typeof(Object).IsAssignableFrom(elem))
                {
                    IList items = (IList)v;
                    if (items == null)
                    {
                        f.SetValue(c, Cloner.DefaultFor(ft, 0));
                        continue;
                    }
                    for (int i = 0; i < items.Count; i++)
                    {
                        if (items[i] == null || Object.IsNull((Object)items[i]))
                        {
                            items[i] = MakePlaceholder(c.m_GameObject, f.Name, elem, depth);
                        }
                    }
                }
                else if (v == null)
                {
                    f.SetValue(c, Cloner.DefaultFor(ft, 0));
                }
            }
        }

        static Object MakePlaceholder(GameObject owner, string name, Type type, int depth)
        {
            if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                if (depth >= MaxFillDepth)
                {
                    return null;
                }
                GameObject child;
                string key = type.Name.ToLowerInvariant();
                if (typeof(Component).IsAssignableFrom(type) && !typeof(Transform).IsAssignableFrom(type)
                    && Manifest.ContainsKey(key) && !s_Building.Contains(key))
                {
                    // A manifest line named after the type is the placeholder's model.
                    child = Cloner.CloneTree(Get(type.Name), true, new Dictionary<Object, Object>());
                    child.name = name;
                    child.m_Transform.SetParentCore(owner.m_Transform, false);
                    Component found = child.GetComponent(type);
                    return found != null ? found : child.AddComponent(type);
                }
                child = NewChild(owner.m_Transform, name);
                if (type == typeof(GameObject))
                {
                    return child;
                }
                if (typeof(Transform).IsAssignableFrom(type))
                {
                    return child.m_Transform;
                }
                Component added = child.AddComponent(type);
                foreach (Component c in child.m_Components.ToArray())
                {
                    Fill(c, depth + 1);
                }
                return added;
            }
            Object asset = (Object)Activator.CreateInstance(type, true);
            asset.name = name;
            return asset;
        }

        /// <summary>A component type of the game or the stand-ins by its name.</summary>
        static Type FindType(string name)
        {
            if (s_Types == null)
            {
                s_Types = new Dictionary<string, Type>();
                foreach (Type t in typeof(GameObject).Assembly.GetTypes())
                {
                    if (typeof(Component).IsAssignableFrom(t))
                    {
                        s_Types[t.Name] = t;
                    }
                }
            }
            s_Types.TryGetValue(name, out Type found);
            return found;
        }
    }
}
