// Stands in for the Unity engine: textures and PNGs, WWW/WWWForm over HttpClient, and AndroidJavaObject.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Threading.Tasks;

namespace UnityEngine
{
    /// <summary>
    /// Builds the engine's textures, web requests and Java bridge on plain .NET: a texture holds
    /// only a size, WWW starts its request on a thread-pool task when constructed and each getter
    /// blocks until that task ends, and AndroidJavaObject creates and calls a .NET object by
    /// reflection.
    /// </summary>
    public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    /// <summary>Keeps only its size: LoadImage reads a PNG's size, EncodeToPNG writes a blank PNG of that size.</summary>
    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        public Texture2D(int width, int height, TextureFormat format, bool mipChain) : this(width, height) { }

        /// <summary>
        /// Accepts only PNG data and reads just the header's width and height, unlike Unity, which
        /// also loads JPG and decodes the pixels.
        /// </summary>
        public bool LoadImage(byte[] data)
        {
            if (data == null || data.Length < 24 || data[1] != 'P' || data[2] != 'N' || data[3] != 'G') return false;
            width = BE(data, 16); height = BE(data, 20);
            return true;
        }
        static int BE(byte[] d, int i) { return d[i] << 24 | d[i + 1] << 16 | d[i + 2] << 8 | d[i + 3]; }

        /// <summary>
        /// Pixels are not kept in this stub: GetPixels gives a fresh default array and SetPixels
        /// and Apply do nothing, whereas Unity stores and uploads them.
        /// </summary>
        public Color[] GetPixels() { return new Color[width * height]; }
        public void SetPixels(int x, int y, int blockWidth, int blockHeight, Color[] colors) { }
        public void Apply() { }

        public byte[] EncodeToPNG()
        {
            var png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            Chunk(png, "IHDR", Bytes(width).Concat(Bytes(height)).Concat(new byte[] { 8, 6, 0, 0, 0 }).ToArray());
            var z = new MemoryStream();
            using (var zs = new ZLibStream(z, CompressionLevel.Optimal, true)) zs.Write(new byte[(width * 4 + 1) * height]);
            Chunk(png, "IDAT", z.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }
        static byte[] Bytes(int v) { return new[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v }; }
        static void Chunk(Stream s, string type, byte[] data)
        {
            byte[] body = type.Select(ch => (byte)ch).Concat(data).ToArray();
            uint c = 0xFFFFFFFF;
            foreach (byte b in body) { c ^= b; for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1; }
            s.Write(Bytes(data.Length)); s.Write(body); s.Write(Bytes((int)~c));
        }
    }

    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> mFields = new List<KeyValuePair<string, string>>();
        public void AddField(string fieldName, string value) { mFields.Add(new KeyValuePair<string, string>(fieldName, value)); }
        public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
    }

    /// <summary>A real HTTP request (a new HttpClient each, so the proxy setting applies); a coroutine that yields it resumes when it is done.</summary>
    public class WWW : IDisposable
    {
        readonly Task mTask;
        byte[] mBytes = new byte[0];
        string mError;
        readonly Dictionary<string, string> mHeaders = new Dictionary<string, string>();
        public string url { get; }

        public WWW(string url) : this(url, (HttpContent)null) { }
        public WWW(string url, WWWForm form) : this(url, new FormUrlEncodedContent(form.mFields)) { }
        WWW(string url, HttpContent content)
        {
            this.url = url;
            mTask = Task.Run(() => Fetch(content));
        }

        async Task Fetch(HttpContent content)
        {
            try
            {
                using var client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
                using var resp = content == null ? await client.GetAsync(url) : await client.PostAsync(url, content);
                mBytes = await resp.Content.ReadAsByteArrayAsync();
                foreach (var h in resp.Headers.Concat(resp.Content.Headers)) mHeaders[h.Key] = string.Join(", ", h.Value);
                mHeaders["STATUS"] = "HTTP/" + resp.Version + " " + (int)resp.StatusCode + " " + resp.ReasonPhrase;
                if (!resp.IsSuccessStatusCode) mError = (int)resp.StatusCode + " " + resp.ReasonPhrase;
            }
            catch (Exception e) { mError = e.GetBaseException().Message; }
        }

        internal bool Wait() { mTask.Wait(); return true; }
        public string error { get { Wait(); return mError; } }
        public byte[] bytes { get { Wait(); return mBytes; } }
        public string text { get { return System.Text.Encoding.UTF8.GetString(bytes); } }
        public Dictionary<string, string> responseHeaders { get { Wait(); return mHeaders; } }
        public Texture2D texture { get { var t = new Texture2D(8, 8); t.LoadImage(bytes); return t; } }
        public void Dispose() { }
    }

    /// <summary>An instance of the stand-in class whose full name is className; Call/Call&lt;T&gt; invoke its methods by name.</summary>
    public class AndroidJavaObject
    {
        readonly object mTarget;
        public AndroidJavaObject(string className, params object[] args)
        {
            Type t = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(className)).FirstOrDefault(x => x != null)
                ?? throw new Exception("java.lang.ClassNotFoundException: " + className);
            mTarget = Activator.CreateInstance(t, args);
        }
        public void Call(string methodName, params object[] args) { Invoke(methodName, args); }
        public T Call<T>(string methodName, params object[] args)
        {
            object r = Invoke(methodName, args);
            return r == null ? default(T) : r is T x ? x : (T)Convert.ChangeType(r, typeof(T));
        }
        object Invoke(string name, object[] args)
        {
            args = args ?? new object[0];
            MethodInfo m = mTarget.GetType().GetMethods().FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args.Length)
                ?? throw new Exception("java.lang.NoSuchMethodError: " + name);
            ParameterInfo[] ps = m.GetParameters();
            for (int i = 0; i < args.Length; i++)
                if (args[i] != null && !ps[i].ParameterType.IsInstanceOfType(args[i])) args[i] = Convert.ChangeType(args[i], ps[i].ParameterType);
            try { return m.Invoke(m.IsStatic ? null : mTarget, args); }
            catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Throw(e.InnerException); throw; }
        }
    }
}
