using UnityEngine;

/// <summary>
/// One particle-like sprite (an aim point, a blob shadow) whose colour its owner sets every frame.
/// </summary>
public class ParticlesRenderElement : MonoBehaviour
{
    [SerializeField] private Color _color = Color.white;

    public Color Color
    {
        get
        {
            return _color;
        }
        set
        {
            _color = value;
        }
    }
}
