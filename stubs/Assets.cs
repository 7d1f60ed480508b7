// Stand-in for the Unity engine (not Unity itself): the asset database, saved preferences,
// textures and the other assets that the game's scripts call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>The engine's asset database: what the host registered under a path.</summary>
    public static class Resources
    {
        static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        /// <summary>The host's call: a prefab registered here leaves the scene and becomes an asset.</summary>
        public static void Register(string path, Object asset)
        {
            if (asset is GameObject g) Engine.MarkAsset(g);
            assets[path] = asset;
        }

        /// <summary>A path nothing registered gives a blank placeholder of that type (missing art).</summary>
        public static T Load<T>(string path) where T : Object
        {
            if (assets.TryGetValue(path, out Object found) && found is T asset) return asset;
            if (typeof(T) == typeof(GameObject))
            {
                GameObject placeholder = new GameObject(path);
                Engine.MarkAsset(placeholder);
                return placeholder as T;
            }
            T blank = (T)Activator.CreateInstance(typeof(T), true);
            blank.name = path;
            return blank;
        }
    }

    /// <summary>Saved preferences; Save() writes them to the file at path, read back when path is set.</summary>
    public static class PlayerPrefs
    {
        class Store
        {
            public Dictionary<string, int> Ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, float> Floats { get; set; } = new Dictionary<string, float>();
            public Dictionary<string, string> Strings { get; set; } = new Dictionary<string, string>();
        }

        static string file;
        static Store store;

        static PlayerPrefs() { path = Path.Combine(Path.GetTempPath(), "playerprefs.json"); }

        public static string path
        {
            get { return file; }
            set
            {
                file = value;
                store = File.Exists(file) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(file)) : new Store();
            }
        }

        public static int GetInt(string key) { return store.Ints.TryGetValue(key, out int v) ? v : 0; }
        public static float GetFloat(string key) { return store.Floats.TryGetValue(key, out float v) ? v : 0f; }
        public static string GetString(string key) { return store.Strings.TryGetValue(key, out string v) ? v : ""; }
        public static void SetInt(string key, int value) { store.Ints[key] = value; }
        public static void SetFloat(string key, float value) { store.Floats[key] = value; }
        public static void SetString(string key, string value) { store.Strings[key] = value; }
        public static void Save() { File.WriteAllText(file, JsonSerializer.Serialize(store)); }
    }

    public class Texture : Object
    {
        public virtual int width { get; protected set; }
        public virtual int height { get; protected set; }
    }

    /// <summary>Pixels with y = 0 the bottom row; LoadImage decodes a PNG with StbImageSharp.</summary>
    public class Texture2D : Texture
    {
        Color[] pixels;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
            pixels = new Color[width * height];
        }

        int Index(int x, int y) { return Mathf.Clamp(y, 0, height - 1) * width + Mathf.Clamp(x, 0, width - 1); }
        public Color GetPixel(int x, int y) { return pixels[Index(x, y)]; }
        public void SetPixel(int x, int y, Color color) { pixels[Index(x, y)] = color; }

        public bool LoadImage(byte[] data)
        {
            StbImageSharp.ImageResult image;
            try { image = StbImageSharp.ImageResult.FromMemory(data, StbImageSharp.ColorComponents.RedGreenBlueAlpha); }
            catch (Exception) { return false; }
            width = image.Width;
            height = image.Height;
            pixels = new Color[width * height];
            for (int y = 0; y < height; y++)
                for (int x = 0; x < width; x++)
                {
                    int i = ((height - 1 - y) * width + x) * 4;
                    pixels[y * width + x] = new Color32(image.Data[i], image.Data[i + 1], image.Data[i + 2], image.Data[i + 3]);
                }
            return true;
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { texture = texture }; }
    }

    public class Shader : Object { }

    public class Material : Object
    {
        public Color color = Color.white;
        public Texture mainTexture;
    }

    /// <summary>A clip is only its length here; nothing is heard.</summary>
    public class AudioClip : Object
    {
        public float length { get; private set; }
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = (float)lengthSamples / frequency };
        }
    }
}
