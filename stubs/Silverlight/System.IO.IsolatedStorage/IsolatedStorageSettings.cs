// Stand-in for Silverlight's System.IO.IsolatedStorage.IsolatedStorageSettings: a dictionary saved as JSON to
// $SILVERLIGHT_STORAGE/<application assembly>.settings (default directory ./.isolated-storage/).
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Windows;

namespace System.IO.IsolatedStorage
{
    public sealed class IsolatedStorageSettings
    {
        private static IsolatedStorageSettings applicationSettings;
        private static readonly JsonSerializerOptions Options = new JsonSerializerOptions { IncludeFields = true };

        private readonly Dictionary<string, object> items = new Dictionary<string, object>();
        private readonly string file;

        private IsolatedStorageSettings(string file)
        {
            this.file = file;
            if (!File.Exists(file))
                return;
            JsonObject root = JsonNode.Parse(File.ReadAllText(file)).AsObject();
            foreach (KeyValuePair<string, JsonNode> entry in root)
            {
                Type type = entry.Value["type"] == null ? null : FindType((string)entry.Value["type"]);
                // A key saved with a null value, or whose type cannot be found, is dropped on load
                // here, whereas Silverlight restores a null-valued key.
                if (type != null)
                    items[entry.Key] = entry.Value["value"].Deserialize(type, Options);
            }
        }

        private static Type FindType(string assemblyQualifiedName)
        {
            Type type = Type.GetType(assemblyQualifiedName);
            if (type != null)
                return type;
            string name = assemblyQualifiedName.Split(',')[0];
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                type = assembly.GetType(name);
                if (type != null)
                    return type;
            }
            return null;
        }

        public static IsolatedStorageSettings ApplicationSettings
        {
            get
            {
                if (applicationSettings == null)
                {
                    string dir = Environment.GetEnvironmentVariable("SILVERLIGHT_STORAGE");
                    if (string.IsNullOrEmpty(dir))
                        dir = ".isolated-storage";
                    Assembly app = Application.Current != null ? Application.Current.GetType().Assembly : Assembly.GetEntryAssembly();
                    applicationSettings = new IsolatedStorageSettings(Path.Combine(dir, app.GetName().Name + ".settings"));
                }
                return applicationSettings;
            }
        }

        public object this[string key]
        {
            get { return items[key]; }
            set { items[key] = value; }
        }

        public void Add(string key, object value)
        {
            items.Add(key, value);
        }

        public bool Contains(string key)
        {
            return items.ContainsKey(key);
        }

        // Silverlight saves the settings when the application shuts down.
        internal static void SaveOnExit()
        {
            if (applicationSettings != null)
                applicationSettings.Save();
        }

        /// <summary>
        /// No storage quota is checked here; Silverlight's Save throws an IsolatedStorageException
        /// when the store has no room left.
        /// </summary>
        public void Save()
        {
            JsonObject root = new JsonObject();
            foreach (KeyValuePair<string, object> item in items)
            {
                JsonObject entry = new JsonObject();
                entry["type"] = item.Value == null ? null : item.Value.GetType().AssemblyQualifiedName;
                entry["value"] = item.Value == null ? null : JsonSerializer.SerializeToNode(item.Value, item.Value.GetType(), Options);
                root[item.Key] = entry;
            }
            string dir = Path.GetDirectoryName(Path.GetFullPath(file));
            Directory.CreateDirectory(dir);
            File.WriteAllText(file, root.ToJsonString(new JsonSerializerOptions { WriteIndented = true }));
        }
    }
}
