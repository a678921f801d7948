// Stand-in for UnityEngine's rendering types (no engine here, nothing is drawn): Renderer, Material, SpriteRenderer, TextMesh, Sprite, Texture2D, Gizmos.
namespace UnityEngine
{
    public class Texture : Object
    {
    }

    public class Texture2D : Texture
    {
        internal Texture2D()
        {
        }
    }

    public class Sprite : Object
    {
        internal Sprite(Texture2D texture)
        {
            this.texture = texture;
            name = texture.name;
        }

        public Texture2D texture { get; private set; }
    }

    public class Material : Object
    {
        public Material(Material source)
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

        public Texture mainTexture { get; set; }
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
            set
            {
                _sharedMaterial = value;
                _ownsMaterial = true;
            }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SpriteRenderer : Renderer
    {
        [SerializeField] private Sprite _sprite;
        [SerializeField] private Color _color = Color.white;

        public Sprite sprite
        {
            get { return _sprite; }
            set { _sprite = value; }
        }

        public Color color
        {
            get { return _color; }
            set { _color = value; }
        }
    }

    public class TextMesh : Component
    {
        [SerializeField] private string _text = string.Empty;
        [SerializeField] private Color _color = Color.white;

        public string text
        {
            get { return _text; }
            set { _text = value; }
        }

        public Color color
        {
            get { return _color; }
            set { _color = value; }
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
