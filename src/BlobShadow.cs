/*
 * Keeps a detached shadow at a fixed height under the object, scaled with it and faded as the
 * object rises; the shadow is shown and hidden with this component.
 */
using UnityEngine;

public class BlobShadow : MonoBehaviour
{
    [SerializeField]
    ParticlesRenderElement _shadow;
    Vector3 _shadowScale;

    [SerializeField]
    float _posY = .05f,
        _minHeight = .5f,
        _maxHeight = 1;

    void Awake()
    {
        // Detached so the parent's rotation and height don't move the shadow.
        _shadow.transform.SetParent(null);
        _shadowScale = _shadow.transform.localScale;
    }

    void LateUpdate()
    {
        _shadow.transform.position = new Vector3(transform.position.x, _posY, transform.position.z);
        _shadow.transform.localScale = new Vector3(
            transform.lossyScale.x * _shadowScale.x,
            transform.lossyScale.y * _shadowScale.y,
            transform.lossyScale.z * _shadowScale.z
        );
        // Alpha is 1 at _minHeight and 0 at _maxHeight, e.g. 0.5 at y = 0.75; outside that range
        // it is not clamped here.
        _shadow.Color = new Color(
            _shadow.Color.r,
            _shadow.Color.g,
            _shadow.Color.b,
            1 - (transform.position.y - _minHeight) / (_maxHeight - _minHeight)
        );
    }

    void OnEnable()
    {
        _shadow.gameObject.SetActive(true);
    }

    void OnDisable()
    {
        if (_shadow != null)
            _shadow.gameObject.SetActive(false);
    }
}
