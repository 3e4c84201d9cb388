// Stand-in for Unity's Material and Shader (engine stub): a material keeps its shader, textures, texture scales and colours by name.
using System.Collections.Generic;
using System.Collections.Immutable;

namespace UnityEngine
{
    public class Shader : Object
    {
        static readonly Dictionary<string, Shader> found = new Dictionary<string, Shader>();

        public static Shader Find(string name)
        {
            if (!found.TryGetValue(name, out Shader s)) found[name] = s = new Shader { name = name };
            return s;
        }
    }

    // The tables are immutable and replaced on each change, so a field-by-field copy of a material never shares changes with it.
    public class Material : Object
    {
        ImmutableDictionary<string, Color> colors = ImmutableDictionary<string, Color>.Empty;
        ImmutableDictionary<string, Texture> textures = ImmutableDictionary<string, Texture>.Empty;
        ImmutableDictionary<string, Vector2> scales = ImmutableDictionary<string, Vector2>.Empty;
        internal Renderer instanceOwner; // the renderer that made this copy through Renderer.material

        public Shader shader { get; set; }

        public Material(Shader shader) { this.shader = shader; }

        public Material(Material source)
        {
            name = source.name;
            shader = source.shader;
            colors = source.colors;
            textures = source.textures;
            scales = source.scales;
        }

        public Texture mainTexture { get => GetTexture("_MainTex"); set => SetTexture("_MainTex", value); }
        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }

        // A colour never set reads white, the usual default of a shader's colour property.
        public Color GetColor(string name) => colors.TryGetValue(name, out Color c) ? c : Color.white;
        public void SetColor(string name, Color value) => colors = colors.SetItem(name, value);
        public Texture GetTexture(string name) => textures.TryGetValue(name, out Texture t) ? t : null;
        public void SetTexture(string name, Texture value) => textures = textures.SetItem(name, value);
        public void SetTextureScale(string name, Vector2 value) => scales = scales.SetItem(name, value);
    }
}
