// Stand-in for UnityEngine's rendering types (no engine here, nothing is drawn): Renderer, Material, SpriteRenderer, TextMesh, Sprite, Texture2D, Gizmos.
namespace UnityEngine
{
    public class Texture2D : Object
    {
        internal Texture2D()
        {
        }
    }

    public class Sprite : Object
    {
        public Sprite()
        {
        }
    }

    public class Material : Object
    {
        internal Material(Material source)
        {
            name = source.name;
            color = source.color;
            mainTexture = source.mainTexture;
        }

        internal Material(string name)
        {
            this.name = name;
        }

        public Color color { get; set; } = Color.white;

        public Texture2D mainTexture { get; set; }
    }

    public class Renderer : Component
    {
        [SerializeField] private Material _sharedMaterial = new Material("Default-Material");
        private bool _ownsMaterial;

        /// <summary>As in Unity, the first use gives this renderer its own copy of the shared material.</summary>
        public Material material
        {
            get
            {
                if (!_ownsMaterial && _sharedMaterial != null)
                {
                    _sharedMaterial = new Material(_sharedMaterial);
                    _sharedMaterial.name += " (Instance)";
                    _ownsMaterial = true;
                }
                return _sharedMaterial;
            }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SpriteRenderer : Renderer
    {
        [SerializeField] private Color _color = Color.white;

        public Color color
        {
            get { return _color; }
            set { _color = value; }
        }
    }

    public class TextMesh : Component
    {
        [SerializeField] private string _text = string.Empty;

        public string text
        {
            get { return _text; }
            set { _text = value; }
        }
    }

    /// <summary>Editor drawing aids: nothing to draw on here.</summary>
    public static class Gizmos
    {
        public static void DrawWireCube(Vector3 center, Vector3 size)
        {
        }
    }
}
