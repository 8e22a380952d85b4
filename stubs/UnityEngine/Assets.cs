// Stand-in for Unity's assets and files: Resources (read from the game's Resources folder next to the program),
// TextAsset, Sprite (missing art is a blank placeholder), Texture2D (real PNG bytes of its size), RenderTexture,
// Application, PlayerPrefs (a JSON file in persistentDataPath) and WWW on a local file.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        Android,
        IPhonePlayer
    }

    public enum SystemLanguage
    {
        English
    }

    public enum TextureFormat
    {
        RGB24
    }

    public static class Application
    {
        private static string persistent;

        /// <summary>Set by the host; PlayerPrefs are read from there.</summary>
        public static string persistentDataPath
        {
            get { return persistent; }
            // Unity's persistentDataPath is read-only; setting it here creates the folder and
            // replaces all PlayerPrefs with the file's contents.
            set
            {
                persistent = value;
                Directory.CreateDirectory(value);
                PlayerPrefs.Load(Path.Combine(value, "PlayerPrefs.json"));
            }
        }

        public static string dataPath
        {
            get { return AppContext.BaseDirectory.TrimEnd('/'); }
        }

        public static string streamingAssetsPath
        {
            get { return dataPath + "/StreamingAssets"; }
        }

        public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;

        public static bool isMobilePlatform
        {
            get { return platform == RuntimePlatform.Android || platform == RuntimePlatform.IPhonePlayer; }
        }

        public static bool isEditor
        {
            get { return false; }
        }

        public static string installerName
        {
            // Fixed at null, where Unity on Android gives the installing store's package name.
            get { return null; }
        }
    }

    public static class PlayerPrefs
    {
        private class Store
        {
            public Dictionary<string, int> Ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, float> Floats { get; set; } = new Dictionary<string, float>();
            public Dictionary<string, string> Strings { get; set; } = new Dictionary<string, string>();
        }

        private static Store store = new Store();
        private static string file;

        internal static void Load(string path)
        {
            file = path;
            store = File.Exists(path) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(path)) : new Store();
        }

        private static void Save()
        {
            if (file != null)
                File.WriteAllText(file, JsonSerializer.Serialize(store));
        }

        public static bool HasKey(string key)
        {
            return store.Ints.ContainsKey(key) || store.Floats.ContainsKey(key) || store.Strings.ContainsKey(key);
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return store.Ints.TryGetValue(key, out var v) ? v : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            // Each Set rewrites the file at once, where Unity waits for Save or quit; types keep
            // separate keys, so one name can hold an int and a string.
            store.Ints[key] = value;
            Save();
        }

        public static float GetFloat(string key, float defaultValue = 0)
        {
            return store.Floats.TryGetValue(key, out var v) ? v : defaultValue;
        }

        public static void SetFloat(string key, float value)
        {
            store.Floats[key] = value;
            Save();
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return store.Strings.TryGetValue(key, out var v) ? v : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            store.Strings[key] = value;
            Save();
        }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public class Sprite : Object
    {
        public Rect rect { get; private set; }
        public Texture2D texture { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
        {
            // Pivot and pixelsPerUnit are ignored.
            return new Sprite { name = texture.name, texture = texture, rect = rect };
        }

        internal static Sprite Blank(string name)
        {
            return new Sprite { name = name, rect = new Rect(0, 0, 100, 100) };
        }
    }

    public class AudioClip : Object
    {
        /// <summary>
        /// Every clip reports the same 0.3 seconds, whatever its sound.
        /// </summary>
        public float length = 0.3f;

        public AudioClip(string name)
        {
            this.name = name;
        }
    }

    public static class Resources
    {
        private static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();
        private static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

        /// <summary>The host registers its prefabs under the paths that the game loads them from.</summary>
        public static void Register(string path, GameObject prefab)
        {
            prefabs[path] = prefab;
        }

        internal static void Clear()
        {
            loaded.Clear();
            prefabs.Clear();
        }

        public static string Folder
        {
            get { return Path.Combine(Application.dataPath, "Resources"); }
        }

        public static T Load<T>(string path) where T : Object
        {
            if (path == null)
                return null;
            if (typeof(T) == typeof(GameObject))
                return prefabs.TryGetValue(path, out var prefab) ? prefab as T : null;
            string key = typeof(T).Name + ":" + path;
            if (!loaded.TryGetValue(key, out var asset))
            {
                asset = LoadAsset(typeof(T), path);
                if (asset != null)
                    loaded[key] = asset;
            }
            return asset as T;
        }

        private static Object LoadAsset(Type type, string path)
        {
            string name = path.Split('/').Last();
            string file = new[] { ".json", ".txt" }.Select(e => Path.Combine(Folder, path + e)).FirstOrDefault(File.Exists);
            // A sprite is never null: any path, even one without a file, yields a blank 100 by 100
            // sprite, where Unity returns null.
            if (type == typeof(Sprite))
                return Sprite.Blank(name);
            if (file == null)
                return null;
            if (type == typeof(TextAsset))
                return new TextAsset { name = name, text = File.ReadAllText(file) };
            if (!typeof(ScriptableObject).IsAssignableFrom(type))
                return null;
            var asset = ScriptableObject.CreateInstance(type);
            asset.name = name;
            using (var doc = JsonDocument.Parse(File.ReadAllText(file)))
            {
                foreach (var p in doc.RootElement.EnumerateObject())
                {
                    // Only public instance fields are filled; Unity would also read private fields
                    // marked SerializeField.
                    var field = type.GetField(p.Name, BindingFlags.Public | BindingFlags.Instance);
                    if (field != null)
                        field.SetValue(asset, Read(p.Value, field.FieldType));
                }
            }
            return asset;
        }

        /// <summary>Colours are {"r","g","b","a"} (0..255 for Color32, 0..1 for Color); sprites are paths.</summary>
        private static object Read(JsonElement e, Type type)
        {
            if (type == typeof(Color32))
                return new Color32(e.GetProperty("r").GetByte(), e.GetProperty("g").GetByte(), e.GetProperty("b").GetByte(), e.GetProperty("a").GetByte());
            if (type == typeof(Color))
                return new Color(e.GetProperty("r").GetSingle(), e.GetProperty("g").GetSingle(), e.GetProperty("b").GetSingle(), e.GetProperty("a").GetSingle());
            if (type == typeof(Sprite))
                return Load<Sprite>(e.GetString());
            if (type.IsArray)
            {
                var items = e.EnumerateArray().Select(i => Read(i, type.GetElementType())).ToArray();
                var array = Array.CreateInstance(type.GetElementType(), items.Length);
                Array.Copy(items, array, items.Length);
                return array;
            }
            return JsonSerializer.Deserialize(e.GetRawText(), type);
        }
    }

    public class Texture2D : Object
    {
        public int width { get; private set; }
        public int height { get; private set; }

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
            name = "Texture2D";
        }

        public Texture2D(int width, int height, TextureFormat format, bool mipChain) : this(width, height)
        {
        }

        /// <summary>
        /// ReadPixels and Apply do nothing, so no pixels are ever taken from the screen.
        /// </summary>
        public void ReadPixels(Rect source, int destX, int destY)
        {
        }

        public void Apply()
        {
        }

        /// <summary>A blank (black) PNG of the texture's size.</summary>
        public byte[] EncodeToPNG()
        {
            var raw = new MemoryStream();
            for (int y = 0; y < height; y++)
            {
                raw.WriteByte(0);
                raw.Write(new byte[width * 3], 0, width * 3);
            }
            var packed = new MemoryStream();
            using (var z = new ZLibStream(packed, CompressionLevel.Fastest, true))
                raw.WriteTo(z);
            var png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
            var header = new byte[13];
            BigEndian(header, 0, width);
            BigEndian(header, 4, height);
            header[8] = 8;
            header[9] = 2;
            Chunk(png, "IHDR", header);
            Chunk(png, "IDAT", packed.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        /// <summary>Takes the PNG's size from its header.</summary>
        public bool LoadImage(byte[] data)
        {
            // Only the width and height in the PNG header are read, and any 24 bytes pass, where
            // Unity decodes the image and fails on bad data.
            if (data.Length < 24)
                return false;
            width = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
            height = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
            return true;
        }

        private static void BigEndian(byte[] b, int at, int value)
        {
            b[at] = (byte)(value >> 24);
            b[at + 1] = (byte)(value >> 16);
            b[at + 2] = (byte)(value >> 8);
            b[at + 3] = (byte)value;
        }

        private static void Chunk(Stream s, string type, byte[] data)
        {
            var b = new byte[12 + data.Length];
            BigEndian(b, 0, data.Length);
            for (int i = 0; i < 4; i++)
                b[4 + i] = (byte)type[i];
            Array.Copy(data, 0, b, 8, data.Length);
            uint crc = 0xFFFFFFFF;
            for (int i = 4; i < 8 + data.Length; i++)
            {
                crc ^= b[i];
                for (int k = 0; k < 8; k++)
                    crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
            }
            BigEndian(b, 8 + data.Length, (int)~crc);
            s.Write(b, 0, b.Length);
        }
    }

    public class RenderTexture : Object
    {
        public static RenderTexture active;

        /// <summary>
        /// Width, height and depth are ignored.
        /// </summary>
        public RenderTexture(int width, int height, int depth)
        {
            name = "RenderTexture";
        }
    }

    public class WWW : IDisposable
    {
        public bool isDone { get; private set; }
        public byte[] bytes { get; private set; }

        /// <summary>A local file is read at once.</summary>
        public WWW(string url)
        {
            // The url is read as a local path at once; a missing file throws, where Unity's WWW
            // reports it in error.
            bytes = File.ReadAllBytes(url);
            isDone = true;
        }

        public void Dispose()
        {
        }
    }
}
