// Stand-in for the Unity engine's Resources and asset types: registered prefabs, TextAssets read from dataPath/Resources, blank art placeholders.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly string content;

        public TextAsset()
            : this("")
        {
        }

        public TextAsset(string text)
        {
            content = text;
        }

        public string text
        {
            get { return content; }
        }

        public override string ToString()
        {
            return content;
        }
    }

    public sealed class Sprite : Object
    {
    }

    public sealed class Resources
    {
        static readonly string[] DataExtensions = { ".xml", ".txt", ".json", ".bytes" };
        static readonly Dictionary<string, Object> registered = new Dictionary<string, Object>();
        static readonly Dictionary<string, Object> placeholders = new Dictionary<string, Object>();

        internal static void Register(string path, Object asset)
        {
            registered[path] = asset;
        }

        internal static void Reset()
        {
            registered.Clear();
            placeholders.Clear();
        }

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        // A registered asset, else a TextAsset from a data file, else a blank placeholder for art; null when missing.
        public static Object Load(string path, Type systemTypeInstance)
        {
            Object asset;
            if (registered.TryGetValue(path, out asset) && !Object.IsNull(asset) && systemTypeInstance.IsInstanceOfType(asset))
            {
                return asset;
            }
            if (systemTypeInstance.IsAssignableFrom(typeof(TextAsset)))
            {
                foreach (string extension in DataExtensions)
                {
                    string file = Path.Combine(Application.dataPath, "Resources", path + extension);
                    if (File.Exists(file))
                    {
                        TextAsset text = new TextAsset(File.ReadAllText(file));
                        text.name = Path.GetFileName(path);
                        return text;
                    }
                }
            }
            if (systemTypeInstance == typeof(Object) || systemTypeInstance == typeof(TextAsset) || typeof(Component).IsAssignableFrom(systemTypeInstance))
            {
                return null;
            }
            // In this stub, a missing asset of any other type, such as a Sprite or a GameObject,
            // gives a blank placeholder named after the path's last part, and the same object
            // again for the same type and path; Unity's Resources.Load returns null instead.
            return Placeholder(path, systemTypeInstance);
        }

        static Object Placeholder(string path, Type type)
        {
            string key = type.FullName + ":" + path;
            Object asset;
            if (placeholders.TryGetValue(key, out asset) && !Object.IsNull(asset))
            {
                return asset;
            }
            if (type == typeof(GameObject))
            {
                asset = EngineHost.NewPrefab(Path.GetFileName(path));
            }
            else
            {
                asset = (Object)Activator.CreateInstance(type, true);
                asset.name = Path.GetFileName(path);
            }
            placeholders[key] = asset;
            return asset;
        }

        // The request is done on the next frame.
        public static ResourceRequest LoadAsync(string path)
        {
            ResourceRequest request = new ResourceRequest();
            // This stub loads the asset at once, inside this call; Unity loads it in the
            // background.
            request.loaded = Load(path);
            Engine.operations.Add(request);
            return request;
        }
    }
}
