// Stand-in for the Unity engine (not rebuilt): Resources.Load from a "Resources" folder beside the running assembly.
using System;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Resources
    {
        /// <summary>path has no extension: TextAsset from .txt/.json, Texture2D or Sprite from .png; null if absent.</summary>
        public static T Load<T>(string path) where T : Object
        {
            string stem = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            string name = Path.GetFileName(path);
            if (typeof(T).IsAssignableFrom(typeof(TextAsset)) && FirstFile(stem, ".txt", ".json") is string text)
                return new TextAsset(File.ReadAllText(text)) { name = name } as T;
            string image = FirstFile(stem, ".png");
            if (image == null) return null;
            if (typeof(T).IsAssignableFrom(typeof(Texture2D))) return Texture2D.FromFile(image) as T;
            if (typeof(T) == typeof(Sprite)) return new Sprite { name = name } as T;
            return null;
        }

        static string FirstFile(string stem, params string[] extensions) =>
            extensions.Select(e => stem + e).FirstOrDefault(File.Exists);
    }
}
