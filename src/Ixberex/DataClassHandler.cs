using System.IO;
using System.Text.Json;
using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// Keeps one save object of type T as JSON in Application.persistentDataPath/&lt;T&gt;.json
    /// (public fields, lists and dictionaries).
    /// </summary>
    public class DataClassHandler<T> where T : IDataClass, new()
    {
        private const float AUTO_SAVE_INTERVAL = 5.0f;

        private static readonly JsonSerializerOptions m_JsonOptions = new JsonSerializerOptions
        {
            IncludeFields = true,
            WriteIndented = true,
        };

        protected static T m_Data;

        public static T data
        {
            get
            {
                return m_Data;
            }
        }

        public static string filePath
        {
            get
            {
                return Path.Combine(Application.persistentDataPath, typeof(T).Name + ".json");
            }
        }

        /// <summary>
        /// Reads the save file; with no file, starts a new save (InitWithEmptyData). Either way
        /// OnDataLoadFinish runs after, so the parts get their recorders.
        /// </summary>
        public static void Load()
        {
            T loaded = ReadFile();
            bool isNew = loaded == null;
            if (isNew)
            {
                loaded = new T();
                loaded.InitWithEmptyData();
            }

            m_Data = loaded;
            m_Data.OnDataLoadFinish();

            if (isNew)
            {
                m_Data.SetDataDirty();
            }
            else
            {
                m_Data.GetDirtyRecorder().Clear();
            }
        }

        /// <summary>
        /// Writes the save file and clears the dirty flag.
        /// </summary>
        public static void Save()
        {
            string path = filePath;
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, JsonSerializer.Serialize(m_Data, m_JsonOptions));
            m_Data.GetDirtyRecorder().Clear();
        }

        /// <summary>
        /// Saves every few seconds while the data is dirty, and once more when the application
        /// quits.
        /// </summary>
        public static void EnableAutoSave()
        {
            Application.quitting -= OnApplicationQuitting;
            Application.quitting += OnApplicationQuitting;
            Timer.S.Post2Really(OnAutoSaveTick, AUTO_SAVE_INTERVAL, -1);
        }

        private static void OnAutoSaveTick(int tick)
        {
            if (m_Data.GetDirtyRecorder().isDirty)
            {
                Save();
            }
        }

        private static void OnApplicationQuitting()
        {
            Save();
        }

        private static T ReadFile()
        {
            string path = filePath;
            if (!File.Exists(path))
            {
                return null;
            }

            return JsonSerializer.Deserialize<T>(File.ReadAllText(path), m_JsonOptions);
        }
    }
}
