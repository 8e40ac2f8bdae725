// Stand-in for UnityEngine's Material, MaterialPropertyBlock, Shader, Texture, Texture2D and Sprite (the
// real engine is not here): property stores keyed by Shader.PropertyToID ids; nothing is rendered.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public partial class Shader : Object
    {
        static readonly Dictionary<string, int> s_Ids = new Dictionary<string, int>();
        static readonly Dictionary<string, Shader> s_Shaders = new Dictionary<string, Shader>();
        /// <summary>The shader's queue (Geometry = 2000 unless set).</summary>
        public int renderQueue = 2000;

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
                if (!s_Shaders.TryGetValue(name, out Shader s) || (Object)s == (Object)null) { s = new Shader { name = name }; s_Shaders[name] = s; }
                return s;
            }
        }
    }

    public partial class Material : Object
    {
        internal readonly Dictionary<int, object> m_Props = new Dictionary<int, object>();
        int m_RenderQueue = -1;
        public Shader shader;
        static readonly int s_Color = Shader.PropertyToID("_Color"), s_MainTex = Shader.PropertyToID("_MainTex");

        public Material(Shader shader) { this.shader = shader; name = ""; }
        public Material(Material source)
        {
            shader = source.shader;
            name = source.name;
            m_RenderQueue = source.m_RenderQueue;
            foreach (var kv in source.m_Props) m_Props[kv.Key] = kv.Value;
        }
        public void CopyPropertiesFromMaterial(Material m) { foreach (var kv in m.m_Props) m_Props[kv.Key] = kv.Value; }

        public Color color { get => GetColor(s_Color); set => SetColor(s_Color, value); }
        public Texture mainTexture { get => GetTexture(s_MainTex); set => SetTexture(s_MainTex, value); }
        /// <summary>-1 (unset) reads as the shader's queue, as in Unity.</summary>
        public int renderQueue
        {
            get => m_RenderQueue >= 0 ? m_RenderQueue : ((Object)shader != (Object)null ? shader.renderQueue : 2000);
            set => m_RenderQueue = value;
        }

        T Get<T>(int id, T fallback) => m_Props.TryGetValue(id, out object v) && v is T t ? t : fallback;

        public bool HasProperty(int id) => m_Props.ContainsKey(id) || id == s_Color || id == s_MainTex;
        public bool HasProperty(string name) => HasProperty(Shader.PropertyToID(name));
        public void SetColor(int id, Color c) => m_Props[id] = c;
        public void SetColor(string name, Color c) => SetColor(Shader.PropertyToID(name), c);
        public Color GetColor(int id) => Get(id, id == s_Color ? Color.white : Color.clear);
        public Color GetColor(string name) => GetColor(Shader.PropertyToID(name));
        public void SetFloat(int id, float f) => m_Props[id] = f;
        public void SetFloat(string name, float f) => SetFloat(Shader.PropertyToID(name), f);
        public float GetFloat(int id) => m_Props.TryGetValue(id, out object v) ? (v is float f ? f : v is int i ? i : 0f) : 0f;
        public float GetFloat(string name) => GetFloat(Shader.PropertyToID(name));
        public void SetInt(int id, int v) => m_Props[id] = (float)v;
        public void SetInt(string name, int v) => SetInt(Shader.PropertyToID(name), v);
        public int GetInt(int id) => (int)GetFloat(id);
        public int GetInt(string name) => GetInt(Shader.PropertyToID(name));
        public void SetVector(int id, Vector4 v) => m_Props[id] = v;
        public void SetVector(string name, Vector4 v) => SetVector(Shader.PropertyToID(name), v);
        public Vector4 GetVector(int id) => Get(id, Vector4.zero);
        public Vector4 GetVector(string name) => GetVector(Shader.PropertyToID(name));
        public void SetTexture(int id, Texture t) => m_Props[id] = t;
        public void SetTexture(string name, Texture t) => SetTexture(Shader.PropertyToID(name), t);
        public Texture GetTexture(int id) => Get<Texture>(id, null);
        public Texture GetTexture(string name) => GetTexture(Shader.PropertyToID(name));
    }

    public sealed partial class MaterialPropertyBlock
    {
        internal readonly Dictionary<int, object> m_Props = new Dictionary<int, object>();
        public bool isEmpty => m_Props.Count == 0;
        public void Clear() => m_Props.Clear();
        public void SetColor(int id, Color c) => m_Props[id] = c;
        public void SetColor(string name, Color c) => SetColor(Shader.PropertyToID(name), c);
        public Color GetColor(int id) => m_Props.TryGetValue(id, out object v) && v is Color c ? c : Color.clear;
        public Color GetColor(string name) => GetColor(Shader.PropertyToID(name));
        public void SetFloat(int id, float f) => m_Props[id] = f;
        public void SetFloat(string name, float f) => SetFloat(Shader.PropertyToID(name), f);
        public float GetFloat(int id) => m_Props.TryGetValue(id, out object v) && v is float f ? f : 0f;
        public float GetFloat(string name) => GetFloat(Shader.PropertyToID(name));
        public void SetVector(int id, Vector4 v) => m_Props[id] = v;
        public void SetVector(string name, Vector4 v) => SetVector(Shader.PropertyToID(name), v);
        public void SetTexture(int id, Texture t) => m_Props[id] = t;
        public void SetTexture(string name, Texture t) => SetTexture(Shader.PropertyToID(name), t);
        public Texture GetTexture(int id) => m_Props.TryGetValue(id, out object v) ? v as Texture : null;
        public Texture GetTexture(string name) => GetTexture(Shader.PropertyToID(name));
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
    }

    public sealed partial class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public Vector2 pivot { get; private set; }
        public float pixelsPerUnit { get; private set; } = 100f;
        /// <summary>Local bounds in world units, centred by the pivot.</summary>
        public Bounds bounds
        {
            get
            {
                Vector2 size = new Vector2(rect.width, rect.height) / pixelsPerUnit;
                Vector2 c = (new Vector2(rect.width * 0.5f, rect.height * 0.5f) - pivot) / pixelsPerUnit;
                return new Bounds(c, new Vector3(size.x, size.y, 0.2f));
            }
        }
        /// <summary>pivot is normalized (0..1) as in Unity's Sprite.Create.</summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f) =>
            new Sprite { texture = texture, rect = rect, pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height), pixelsPerUnit = pixelsPerUnit, name = "" };
    }
}
