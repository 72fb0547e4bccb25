// Stand-in for Unity 4's audio and download classes, not Unity itself. AudioSource is the audio
// device's stand-in: it prints what plays. WWW stands in for the game's asset server: an http(s)
// address is served from the folder named by the environment variable WWW_ROOT, by the address's
// last path segment, and a file:// address reads that file. An asset bundle here is plain text,
// one asset name a line.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool loop;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            Console.WriteLine("Play " + (clip == null ? "nothing" : clip.name) + " at volume " + volume.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
        }

        public void Pause()
        {
            isPlaying = false;
            Console.WriteLine("Pause " + (clip == null ? "nothing" : clip.name));
        }
    }

    public static class Caching
    {
        public static bool ready { get { return true; } }
    }

    public static class Resources
    {
        /// <summary>Nothing is held that could be freed here.</summary>
        public static void UnloadUnusedAssets() { }
    }

    /// <summary>A download that is done from the frame after it starts.</summary>
    public sealed class WWW : IDisposable, IAsync
    {
        readonly string url;
        readonly int startFrame = Time.frameCount;
        bool loaded;
        string failure;
        AssetBundle bundle;

        WWW(string url) { this.url = url; }

        public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url); }

        public bool isDone
        {
            get
            {
                if (Time.frameCount <= startFrame) return false;
                if (!loaded) Load();
                return true;
            }
        }

        public float progress { get { return isDone ? 1 : 0; } }
        public string error { get { return isDone ? failure : null; } }
        public AssetBundle assetBundle { get { return isDone ? bundle : null; } }

        void Load()
        {
            loaded = true;
            string path = url.StartsWith("file://")
                ? url.Substring("file://".Length)
                : Path.Combine(Environment.GetEnvironmentVariable("WWW_ROOT") ?? "", url.Substring(url.LastIndexOf('/') + 1));
            if (File.Exists(path)) bundle = new AssetBundle(File.ReadAllLines(path));
            else failure = "Couldn't open file " + Path.GetFullPath(path);
        }

        public void Dispose() { }
    }

    public sealed class AssetBundle : Object
    {
        readonly List<string> assets = new List<string>();

        internal AssetBundle(IEnumerable<string> lines)
        {
            foreach (string line in lines)
                if (line.Trim().Length > 0) assets.Add(line.Trim());
        }

        public Object Load(string name) { return Find(name, typeof(Object)); }

        public AssetBundleRequest LoadAsync(string name, Type type) { return new AssetBundleRequest(Find(name, type)); }

        Object Find(string name, Type type)
        {
            if (!assets.Contains(name)) return null;
            return type == typeof(AudioClip) ? new AudioClip { name = name } : new Object { name = name };
        }
    }

    /// <summary>Done from the frame after the load starts.</summary>
    public sealed class AssetBundleRequest : YieldInstruction, IAsync
    {
        readonly int startFrame = Time.frameCount;
        readonly Object loaded;

        internal AssetBundleRequest(Object asset) { loaded = asset; }

        public bool isDone { get { return Time.frameCount > startFrame; } }
        public float progress { get { return isDone ? 1 : 0; } }
        public Object asset { get { return isDone ? loaded : null; } }
    }
}
