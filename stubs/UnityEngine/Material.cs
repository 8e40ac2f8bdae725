// Stand-in for UnityEngine's Material, MaterialPropertyBlock, Shader, Texture and Texture2D (the real
// engine is not here): property stores keyed by Shader.PropertyToID ids; nothing is rendered.
using System.Collections.Generic;

namespace UnityEngine
{
    public partial class Shader : Object
    {
        static readonly Dictionary<string, int> s_Ids = new Dictionary<string, int>();
        static readonly Dictionary<string, Shader> s_Shaders = new Dictionary<string, Shader>();
        /// <summary>Stable id per property name (same name, same id, for the whole run).</summary>
        public static int PropertyToID(string name)
        {
            lock (s_Ids)
            {
                if (!s_Ids.TryGetValue(name, out int id)) { id = 1000 + s_Ids.Count; s_Ids[name] = id; }
                return id;
            }
        }
        /// <summary>A shader by name (the stand-in makes one for any name and keeps it).</summary>
        public static Shader Find(string name)
        {
            if (name == null) return null;
            lock (s_Shaders)
            {
                if (!s_Shaders.TryGetValue(name, out Shader s) || s == null) { s = new Shader { name = name }; s_Shaders[name] = s; }
                return s;
            }
        }
    }

    public partial class Material : Object
    {
        internal readonly Dictionary<int, object> m_Props = new Dictionary<int, object>();
        public Shader shader;
        static readonly int s_Color = Shader.PropertyToID("_Color"), s_MainTex = Shader.PropertyToID("_MainTex");

        public Material(Shader shader) { this.shader = shader; name = ""; }
        public Material(Material source)
        {
            shader = source.shader;
            name = source.name;
            renderQueue = source.renderQueue;
            foreach (var kv in source.m_Props) m_Props[kv.Key] = kv.Value;
        }

        public Color color { get => GetColor(s_Color); set => SetColor(s_Color, value); }
        public Texture mainTexture { get => GetTexture(s_MainTex); set => SetTexture(s_MainTex, value); }
        /// <summary>The shader's queue (Geometry = 2000) unless set, as in Unity.</summary>
        public int renderQueue { get; set; } = 2000;

        T Get<T>(int id, T fallback) => m_Props.TryGetValue(id, out object v) && v is T t ? t : fallback;

        public void SetColor(int id, Color c) => m_Props[id] = c;
        public void SetColor(string name, Color c) => SetColor(Shader.PropertyToID(name), c);
        public Color GetColor(int id) => Get(id, id == s_Color ? Color.white : Color.clear);
        public Color GetColor(string name) => GetColor(Shader.PropertyToID(name));
        public void SetFloat(int id, float f) => m_Props[id] = f;
        public void SetTexture(int id, Texture t) => m_Props[id] = t;
        public void SetTexture(string name, Texture t) => SetTexture(Shader.PropertyToID(name), t);
        public Texture GetTexture(int id) => Get<Texture>(id, null);
    }

    public sealed partial class MaterialPropertyBlock
    {
        internal readonly Dictionary<int, object> m_Props = new Dictionary<int, object>();
        public void SetColor(int id, Color c) => m_Props[id] = c;
        public void SetColor(string name, Color c) => SetColor(Shader.PropertyToID(name), c);
    }

    public partial class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    /// <summary>Blank texture: only its size (no pixels in the stand-in).</summary>
    public sealed partial class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; name = ""; }
        // Reading the screen into the texture keeps nothing, since nothing is drawn.
        public void ReadPixels(Rect source, int destX, int destY) { }
        public void Apply() { }
    }
}
