// Stand-in for Unity's rendering assets: Shader, Material, Texture, Texture2D, RenderTexture, Graphics.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Shader : Object
    {
        static readonly Dictionary<string, int> ids = new Dictionary<string, int>();
        public Shader(string name) { this.name = name; }
        // No shader files: every name finds a blank shader of that name.
        public static Shader Find(string name) => new Shader(name);

        public static int PropertyToID(string name)
        {
            if (!ids.TryGetValue(name, out int id)) ids[name] = id = ids.Count + 1;
            return id;
        }
    }

    public class Material : Object
    {
        readonly Dictionary<string, object> props = new Dictionary<string, object> { ["_Color"] = Color.white, ["_MainTex"] = null };
        readonly HashSet<string> keywords = new HashSet<string>();
        int queue = -1;
        internal Renderer owner;

        public Shader shader { get; set; }
        Material() : this((Shader)null) { }
        public Material(Shader shader) { this.shader = shader; name = ""; }
        public Material(Material source)
        {
            shader = source.shader; name = source.name; queue = source.queue;
            props = new Dictionary<string, object>(source.props);
            keywords = new HashSet<string>(source.keywords);
        }

        /// <summary>
        /// An unset queue reads as a fixed 2000 in this stub, whereas Unity gives the shader's own
        /// render queue.
        /// </summary>
        public int renderQueue { get => queue >= 0 ? queue : 2000; set => queue = value; }
        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
        public Texture mainTexture { get => GetTexture("_MainTex"); set => SetTexture("_MainTex", value); }

        /// <summary>
        /// This stub reports only properties that have been set, plus _Color and _MainTex; Unity
        /// asks the shader whether it declares the property.
        /// </summary>
        public bool HasProperty(string name) => props.ContainsKey(name);
        T Get<T>(string name) => props.TryGetValue(name, out object v) && v is T t ? t : default;
        public void SetFloat(string name, float value) => props[name] = value;
        public float GetFloat(string name) => Get<float>(name);
        public void SetInt(string name, int value) => props[name] = (float)value;
        public int GetInt(string name) => (int)Get<float>(name);
        public void SetColor(string name, Color value) => props[name] = value;
        public Color GetColor(string name) => Get<Color>(name);
        public void SetVector(string name, Vector4 value) => props[name] = value;
        public Vector4 GetVector(string name) => Get<Vector4>(name);
        public void SetTexture(string name, Texture value) => props[name] = value;
        public Texture GetTexture(string name) => Get<Texture>(name);
        public void EnableKeyword(string keyword) => keywords.Add(keyword);
        public void DisableKeyword(string keyword) => keywords.Remove(keyword);
        public bool IsKeywordEnabled(string keyword) => keywords.Contains(keyword);
    }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class RenderTexture : Texture
    {
        public int depth;
        public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; this.depth = depth; }
    }

    public static class Graphics
    {
        // Nothing is drawn: a blit has no visible result.
        public static void Blit(Texture source, RenderTexture dest, Material mat) { }
    }
}
