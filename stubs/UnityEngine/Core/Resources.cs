// Stands in for Unity's UnityEngine.Resources: text files from the output folder's Resources/, prefabs the host registered, blank art placeholders.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        internal static readonly Dictionary<string, Object> s_placeholders = new Dictionary<string, Object>();

        private static string Root => Path.Combine(AppContext.BaseDirectory, "Resources");

        internal static string Normalize(string path) => path.Replace('\\', '/').Trim('/');

        public static T Load<T>(string path) where T : Object
        {
            // Only a TextAsset is ever returned, and a type that cannot hold one gives null,
            // whereas Unity loads assets of any type from a Resources folder.
            if (!typeof(T).IsAssignableFrom(typeof(TextAsset)))
                return null;
            path = Normalize(path);
            string dir = Path.Combine(Root, Path.GetDirectoryName(path) ?? "");
            string name = Path.GetFileName(path);
            if (!Directory.Exists(dir))
                return null;
            foreach (string file in Directory.GetFiles(dir))
                if (Path.GetFileNameWithoutExtension(file) == name && Path.GetExtension(file) != ".meta")
                    return (T)(Object)new TextAsset(File.ReadAllText(file)) { name = name };
            return null;
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            path = Normalize(path);
            List<T> found = new List<T>();
            if (typeof(T) == typeof(Sprite) || typeof(T) == typeof(AudioClip) || typeof(T) == typeof(Font))
            {
                string dir = Path.Combine(Root, path);
                if (Directory.Exists(dir))
                    foreach (string file in Directory.GetFiles(dir))
                        if (Path.GetExtension(file) != ".meta")
                            found.Add((T)Placeholder(typeof(T), file));
                return found.ToArray();
            }
            foreach (GameObject root in Engine.PrefabRoots(path))
            {
                if (root is T g)
                    found.Add(g);
                else if (root.GetComponent(typeof(T)) is T c)
                    found.Add(c);
            }
            return found.ToArray();
        }

        private static Object Placeholder(Type type, string file)
        {
            string key = type.Name + ":" + file;
            if (!s_placeholders.TryGetValue(key, out Object art))
            {
                art = (Object)Activator.CreateInstance(type, true);
                art.name = Path.GetFileNameWithoutExtension(file);
                s_placeholders[key] = art;
            }
            return art;
        }
    }
}
