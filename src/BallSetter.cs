using UnityEngine;

/// <summary>
/// Shows a ball's texture on a mesh.
/// </summary>
public class BallSetter : MonoBehaviour
{
    [SerializeField] private MeshRenderer _renderer;

    public Renderer Renderer
    {
        get
        {
            return _renderer;
        }
    }

    public void Set(int ball)
    {
        // Balls are named by two-digit number, so ball 3 loads "Balls/03".
        _renderer.material.mainTexture = Resources.Load<Texture2D>("Balls/" + ball.ToString("00"));
    }
}
