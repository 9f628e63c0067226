// Stand-in for Unity's UnityEngine.Resources: loads Sprites and TextAssets from the "Resources" folder beside the program.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        // Loaded assets by type and path: loading again gives the same object until it is unloaded.
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        public static T Load<T>(string path) where T : Object
        {
            string key = typeof(T).Name + ":" + path;
            if (loaded.TryGetValue(key, out var asset) && asset != null)
                return (T)asset;

            string file = null;
            if (typeof(T) == typeof(TextAsset) && (file = Find(path, ".txt", ".json", ".bytes")) != null)
                asset = new TextAsset(File.ReadAllBytes(file));
            else if (typeof(T) == typeof(Sprite) && (file = Find(path, ".png", ".jpg")) != null)
                asset = new Sprite();
            else
                return null;

            asset.name = Path.GetFileNameWithoutExtension(file);
            loaded[key] = asset;
            return (T)asset;
        }

        static string Find(string path, params string[] extensions)
        {
            foreach (var extension in extensions)
            {
                string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + extension);
                if (File.Exists(file)) return file;
            }
            return null;
        }

        // Frees the asset from memory: a later Load reads it again as a new object.
        public static void UnloadAsset(Object assetToUnload)
        {
            foreach (var pair in new List<KeyValuePair<string, Object>>(loaded))
                if (ReferenceEquals(pair.Value, assetToUnload))
                    loaded.Remove(pair.Key);
        }
    }
}
