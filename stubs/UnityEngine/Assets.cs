// Stand-in for the Unity engine (not rebuilt): asset types (TextAsset, Texture2D, Sprite, Rect, Material), renderers and Animator.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        internal TextAsset(string text) { this.text = text; }
        public string text { get; }
    }

    public class Texture : Object { }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { }

        /// <summary>A texture named after the file.</summary>
        internal static Texture2D FromFile(string file) => new Texture2D(0, 0) { name = Path.GetFileNameWithoutExtension(file) };
    }

    [Serializable]
    public struct Rect
    {
        public Rect(float x, float y, float width, float height) { }
    }

    public class Sprite : Object
    {
        internal Sprite() { }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite();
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
