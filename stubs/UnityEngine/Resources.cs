// Stand-in for Unity's engine: Resources (text files, blank assets, prefabs from the manifest).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Object> s_Assets = new Dictionary<string, Object>();

        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        /// <summary>
        /// TextAsset: the file Resources/&lt;path&gt;.txt, null when missing.
        /// GameObject: the prefab from the manifest, else a blank object of that name.
        /// Other assets: a blank placeholder named after the last part of the path.
        /// </summary>
        public static Object Load(string path, Type type)
        {
            if (string.IsNullOrEmpty(path))
            {
                return null;
            }
            if (type == typeof(TextAsset))
            {
                return LoadText(path);
            }
            if (type == typeof(GameObject))
            {
                return Prefabs.Get(path);
            }
            if (type == typeof(Object))
            {
                if (Prefabs.Has(path))
                {
                    return Prefabs.Get(path);
                }
                TextAsset text = LoadText(path);
                return text != null ? text : Prefabs.Get(path);
            }
            string key = type.FullName + ":" + path.ToLowerInvariant();
            if (!s_Assets.TryGetValue(key, out Object asset))
            {
                asset = (Object)Activator.CreateInstance(type, true);
                asset.name = LastPart(path);
                s_Assets[key] = asset;
            }
            return asset;
        }

        static TextAsset LoadText(string path)
        {
            string file = Path.Combine(Engine.resourcesPath, path + ".txt");
            if (!File.Exists(file))
            {
                return null;
            }
            TextAsset t = new TextAsset(File.ReadAllBytes(file));
            t.name = LastPart(path);
            return t;
        }

        internal static string LastPart(string path)
        {
            return path.Substring(path.LastIndexOf('/') + 1);
        }

        internal static void ClearCache()
        {
            s_Assets.Clear();
            Prefabs.ClearCache();
        }
    }
}
