// Stand-in for the Unity engine (UnityEngine), which can't be had here: Application, PlayerPrefs
// (kept in a file), Resources (read from the output's Resources folder), textures and sound that
// keep their bytes, and WWW/WWWForm doing real HTTP through HttpClient.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    /// <summary>
    /// Imitates Unity's application, preference, resource, texture, sound and WWW classes using the
    /// local file system and HttpClient, so that game code can run without the engine.
    /// </summary>
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        static string dataPath;
        /// <summary>A setting of the player: a folder of this machine's, made when first asked for.</summary>
        public static string persistentDataPath
        {
            get
            {
                if (dataPath == null) persistentDataPath = Path.Combine(Environment.CurrentDirectory, "persistent");
                return dataPath;
            }
            set { dataPath = value; Directory.CreateDirectory(value); }
        }
        public static string version = "1.0.0";
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static string loadedLevelName { get; internal set; }
        public static readonly List<string> OpenedUrls = new List<string>();

        /// <summary>The level loads at the end of the frame, dropping every object that was not kept.</summary>
        public static void LoadLevel(string name) { Engine.RequestLoad(name); }
        public static AsyncOperation LoadLevelAsync(string name) { return Engine.RequestLoad(name); }
        public static void Quit()
        {
            Debug.Log("Application.Quit");
            foreach (MonoBehaviour b in Engine.behaviours.ToArray()) Engine.Lifecycle(b, "OnApplicationQuit");
            Engine.QuitRequested = true;
        }
        /// <summary>
        /// Unlike Unity, which opens the URL in the system browser, this stub only logs the URL and
        /// records it in OpenedUrls.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("OpenURL " + url); OpenedUrls.Add(url); }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;
        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, string>();
                    if (File.Exists(FilePath))
                        foreach (string line in File.ReadAllLines(FilePath))
                        {
                            int tab = line.IndexOf('\t');
                            if (tab > 0) values[Uri.UnescapeDataString(line.Substring(0, tab))] = Uri.UnescapeDataString(line.Substring(tab + 1));
                        }
                }
                return values;
            }
        }
        /// <summary>
        /// Every change is written to the file at once, unlike Unity, which keeps preferences in
        /// memory until Save or quit.
        /// </summary>
        static void Set(string key, string value) { Values[key] = value; Save(); }
        public static void Save()
        {
            File.WriteAllLines(FilePath, Values.Select(p => Uri.EscapeDataString(p.Key) + "\t" + Uri.EscapeDataString(p.Value)));
        }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static void DeleteKey(string key) { Values.Remove(key); Save(); }
        public static void DeleteAll() { Values.Clear(); Save(); }
        public static void SetString(string key, string value) { Set(key, value); }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string dflt) { return Values.TryGetValue(key, out string v) ? v : dflt; }
        public static void SetInt(string key, int value) { Set(key, value.ToString()); }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int dflt) { return Values.TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : dflt; }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
        public byte[] bytes { get; internal set; }
    }

    public static class Resources
    {
        /// <summary>The Resources folder of the output; a setting.</summary>
        public static string Root = Path.Combine(AppContext.BaseDirectory, "Resources");

        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
        public static Object Load(string path, Type type)
        {
            string dir = Path.GetDirectoryName(Path.Combine(Root, path));
            string file = Path.GetFileName(path);
            if (!Directory.Exists(dir)) return null;
            string found = Directory.GetFiles(dir).FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == file);
            if (found == null) return null;
            byte[] bytes = File.ReadAllBytes(found);
            string ext = Path.GetExtension(found).ToLowerInvariant();
            if (ext == ".png" || ext == ".jpg" || typeof(Texture).IsAssignableFrom(type))
            {
                if (!type.IsAssignableFrom(typeof(Texture2D))) return null;
                Texture2D tex = new Texture2D(2, 2) { name = file };
                tex.LoadImage(bytes);
                return tex;
            }
            if (!type.IsAssignableFrom(typeof(TextAsset))) return null;
            return new TextAsset { name = file, bytes = bytes, text = Encoding.UTF8.GetString(bytes).TrimStart('\uFEFF') };
        }
    }

    public static class Caching
    {
        public static readonly List<DateTime> Cleaned = new List<DateTime>();
        /// <summary>
        /// Unlike Unity, which clears its asset cache, this stub deletes nothing; it records the
        /// time and always returns true.
        /// </summary>
        public static bool CleanCache() { Cleaned.Add(DateTime.Now); Debug.Log("Caching.CleanCache"); return true; }
    }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    /// <summary>Keeps the bytes it was given; the size is read from a PNG header, and what isn't a picture is refused.</summary>
    public class Texture2D : Texture
    {
        internal byte[] data;
        public FilterMode filterMode = FilterMode.Bilinear;
        public Texture2D(int width, int height) { this.width = width; this.height = height; }

        public bool LoadImage(byte[] bytes)
        {
            if (bytes == null || bytes.Length < 8) return false;
            bool png = bytes[0] == 0x89 && bytes[1] == (byte)'P' && bytes[2] == (byte)'N' && bytes[3] == (byte)'G';
            bool jpg = bytes[0] == 0xFF && bytes[1] == 0xD8;
            if (!png && !jpg) return false;
            data = bytes;
            // Only a PNG changes the size here; a JPG keeps the constructor's width and height,
            // unlike Unity, which decodes both formats.
            if (png && bytes.Length >= 24)
            {
                width = (bytes[16] << 24) | (bytes[17] << 16) | (bytes[18] << 8) | bytes[19];
                height = (bytes[20] << 24) | (bytes[21] << 16) | (bytes[22] << 8) | bytes[23];
            }
            return true;
        }
        // A texture with no image loaded (as WWW.texture's 8x8 error image) still encodes, as in Unity: a small PNG of its size.
        public byte[] EncodeToPNG() { return data ?? new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G', 13, 10, 26, 10, 0, 0, 0, 13, (byte)'I', (byte)'H', (byte)'D', (byte)'R', 0, 0, 0, (byte)width, 0, 0, 0, (byte)height }; }
    }
    public enum FilterMode { Point = 0, Bilinear = 1, Trilinear = 2 }

    public enum AudioType { UNKNOWN = 0, MPEG = 13, WAV = 20, OGGVORBIS = 14 }

    public class AudioClip : Object
    {
        public byte[] data { get; internal set; }
        /// <summary>
        /// The length is the byte count divided by 16000, not a decoded duration as in Unity.
        /// </summary>
        public float length { get { return data == null ? 0 : data.Length / 16000f; } }
    }

    public class AudioSource : Behaviour
    {
        public static readonly List<AudioClip> Played = new List<AudioClip>();
        public AudioClip clip;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// Nothing is heard; the clip is only recorded in Played.
        /// </summary>
        public void Play() { isPlaying = clip != null; if (clip != null) Played.Add(clip); }
        public void Stop() { isPlaying = false; }
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
        {
            if (clip == null) return;
            Debug.Log("Play sound " + clip.name + " (" + (clip.data == null ? 0 : clip.data.Length) + " bytes)");
            Played.Add(clip);
        }
    }

    public sealed class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value ?? "")); }
        public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
    }

    /// <summary>Real HTTP through HttpClient: a GET, or a POST of a form or of raw bytes with headers.</summary>
    public sealed class WWW : IDisposable
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
        internal readonly Task task;
        byte[] result;
        string failure;

        public string url { get; private set; }
        public bool isDone { get { return task.IsCompleted; } }
        /// <summary>
        /// Progress jumps from 0 to 1, unlike Unity's, which reports partial progress.
        /// </summary>
        public float progress { get { return isDone ? 1f : 0f; } }
        public string error { get { Wait(); return failure; } }
        public byte[] bytes { get { Wait(); return result ?? new byte[0]; } }
        public string text { get { Wait(); return result == null ? "" : Encoding.UTF8.GetString(result); } }
        public Texture2D texture
        {
            get
            {
                Texture2D tex = new Texture2D(8, 8) { name = url };
                if (!tex.LoadImage(bytes)) Debug.LogWarning("WWW.texture: not an image: " + url);
                return tex;
            }
        }

        public WWW(string url) : this(url, new HttpRequestMessage(HttpMethod.Get, url)) { }
        public WWW(string url, WWWForm form) : this(url, FormRequest(url, form)) { }
        public WWW(string url, byte[] postData) : this(url, postData, new Dictionary<string, string>()) { }
        public WWW(string url, byte[] postData, Dictionary<string, string> headers) : this(url, RawRequest(url, postData, headers)) { }

        WWW(string url, HttpRequestMessage request)
        {
            this.url = url;
            task = url.StartsWith("file://") ? Task.Run(() => ReadFile(url.Substring(7))) : Send(request);
        }

        /// <summary>A file:// url reads a local file, as Unity's WWW does (the cached images).</summary>
        void ReadFile(string path)
        {
            try { result = File.ReadAllBytes("/" + path.TrimStart('/')); }
            catch (Exception e) { failure = e.Message; }
        }

        static HttpRequestMessage FormRequest(string url, WWWForm form)
        {
            HttpRequestMessage req = new HttpRequestMessage(HttpMethod.Post, url);
            req.Content = new FormUrlEncodedContent(form.fields);
            return req;
        }

        static HttpRequestMessage RawRequest(string url, byte[] postData, Dictionary<string, string> headers)
        {
            HttpRequestMessage req = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, url);
            if (postData != null) req.Content = new ByteArrayContent(postData);
            foreach (var h in headers ?? new Dictionary<string, string>())
            {
                if (h.Key.Equals("Content-Type", StringComparison.OrdinalIgnoreCase)) { if (req.Content != null) req.Content.Headers.TryAddWithoutValidation(h.Key, h.Value); }
                else req.Headers.TryAddWithoutValidation(h.Key, h.Value);
            }
            return req;
        }

        async Task Send(HttpRequestMessage request)
        {
            try
            {
                using (HttpResponseMessage resp = await client.SendAsync(request).ConfigureAwait(false))
                {
                    result = await resp.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                    if (!resp.IsSuccessStatusCode) failure = (int)resp.StatusCode + " " + resp.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                failure = e.InnerException?.Message ?? e.Message;
            }
        }

        void Wait() { task.Wait(); }

        /// <summary>
        /// The AudioType and the other arguments are ignored: the raw bytes are kept as they
        /// arrived, where Unity decodes them by type.
        /// </summary>
        public AudioClip GetAudioClip(bool threeD, bool stream, AudioType audioType) { return new AudioClip { name = url, data = bytes }; }
        public AudioClip GetAudioClip(bool threeD, bool stream) { return GetAudioClip(threeD, stream, AudioType.UNKNOWN); }
        public AudioClip GetAudioClip(bool threeD) { return GetAudioClip(threeD, false, AudioType.UNKNOWN); }
        public AudioClip audioClip { get { return GetAudioClip(false); } }
        public void Dispose() { }
    }
}
