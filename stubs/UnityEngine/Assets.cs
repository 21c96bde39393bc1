// Stand-in for the Unity engine (not rebuilt): asset types (TextAsset, Texture2D, Sprite, Rect, Material), renderers and Animator.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }
        public string text { get; }
    }

    public class Texture : Object { }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        public int width { get; }
        public int height { get; }

        /// <summary>A texture named after the file, sized from its PNG or JPEG header (0x0 if unknown).</summary>
        internal static Texture2D FromFile(string file)
        {
            var (w, h) = ImageSize(File.ReadAllBytes(file));
            return new Texture2D(w, h) { name = Path.GetFileNameWithoutExtension(file) };
        }

        static (int, int) ImageSize(byte[] b)
        {
            if (b.Length >= 24 && b[0] == 0x89 && b[1] == (byte)'P' && b[2] == (byte)'N' && b[3] == (byte)'G')
                return ((b[16] << 24) | (b[17] << 16) | (b[18] << 8) | b[19], (b[20] << 24) | (b[21] << 16) | (b[22] << 8) | b[23]);
            if (b.Length < 4 || b[0] != 0xFF || b[1] != 0xD8) return (0, 0);
            for (int i = 2; i + 8 < b.Length && b[i] == 0xFF; i += 2 + ((b[i + 2] << 8) | b[i + 3]))
            {   // JPEG: walk the segments to a start-of-frame marker (FFC0..FFCF except C4, C8, CC)
                byte m = b[i + 1];
                if (m >= 0xC0 && m <= 0xCF && m != 0xC4 && m != 0xC8 && m != 0xCC)
                    return ((b[i + 7] << 8) | b[i + 8], (b[i + 5] << 8) | b[i + 6]);
            }
            return (0, 0);
        }
    }

    [Serializable]
    public struct Rect
    {
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
        public float x { get; set; }
        public float y { get; set; }
        public float width { get; set; }
        public float height { get; set; }
    }

    public class Sprite : Object
    {
        internal Sprite(Texture2D texture) { this.texture = texture; }
        public Texture2D texture { get; }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite(texture);
    }

    public class Material : Object
    {
        public Material(string name) { this.name = name; }
        public Material(Material source) { name = source.name; mainTexture = source.mainTexture; }
        public Texture mainTexture { get; set; }
    }

    public class Renderer : Component
    {
        Material[] _materials = new Material[0];
        [NoClone] bool _instanced;   // the shared materials were already replaced by this renderer's own copies

        public Material[] sharedMaterials
        {
            get => (Material[])_materials.Clone();
            set { _materials = value == null ? new Material[0] : (Material[])value.Clone(); _instanced = false; }
        }

        /// <summary>On first access each shared material is replaced by an instance copy "&lt;name&gt; (Instance)".</summary>
        public Material[] materials
        {
            get
            {
                if (!_instanced)
                {
                    for (int i = 0; i < _materials.Length; i++)
                        if (_materials[i] is not null) _materials[i] = new Material(_materials[i]) { name = _materials[i].name + " (Instance)" };
                    _instanced = true;
                }
                return (Material[])_materials.Clone();
            }
        }

        public Material material { get { var all = materials; return all.Length > 0 ? all[0] : null; } }
    }

    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }

    /// <summary>Parameter store only (no state machine): a trigger, once set, stays set.</summary>
    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public float speed { get; set; } = 1f;

        public void SetTrigger(string name) => bools[name] = true;
        public bool GetBool(string name) => bools.TryGetValue(name, out var v) && v;
        public void SetInteger(string name, int value) => ints[name] = value;
    }
}
