/*
 * Base for UI screens that are switched by toggling their GameObject. In Awake, an optional button
 * is wired to pass _screenToShow to ScreenManager.Show with null data; the base Show ignores its
 * data and returns 0, as does Hide.
 */
using UnityEngine;
using UnityEngine.UI;

public abstract class BaseScreen : MonoBehaviour
{
    [SerializeField]
    protected Button _showScreenButton;

    [SerializeField]
    protected BaseScreen _screenToShow;

    protected virtual void Awake()
    {
        if (_showScreenButton != null && _screenToShow != null)
        {
            _showScreenButton.onClick.AddListener(() => ScreenManager.Show(_screenToShow, null));
        }
    }

    public virtual float Show(object data)
    {
        gameObject.SetActive(true);

        return 0;
    }

    public virtual float Hide()
    {
        gameObject.SetActive(false);

        return 0;
    }
}
