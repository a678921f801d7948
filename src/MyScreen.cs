/*
 * Shared screen transition. Show zooms a screen in from 0.25 or 4 times its scale while fading its
 * CanvasGroup in. Hide zooms and fades it out, deactivates it at the end and nudges the menu
 * backdrop's scale.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(CanvasGroup))]
public abstract class MyScreen : BaseScreen
{
  #region Fields
  /// <summary>
  /// Shared by all screens: a back-button click sets it and the next Show clears it, so the
  /// outgoing Hide must run before the incoming Show.
  /// </summary>
  static bool _isMoveBack;

  CanvasGroup _canvasGroup;
  #endregion
  #region Methods
  protected override void Awake()
  {
    if (_showScreenButton != null && _screenToShow != null)
      _showScreenButton.onClick.AddListener(() => _isMoveBack = true);

    base.Awake();

    _canvasGroup = GetComponent<CanvasGroup>();
  }

  public override float Show(object data)
  {
    if (ScreenManager.Last == null && !(this is MainScreen))
      Menu.Instance.Back.transform.localScale += Vector3.one * .1f;

    gameObject.SetActive(true);

    transform.localScale = Vector3.one * (_isMoveBack ? 4 : .25f);
    transform.DOScale(1, .5f).SetEase(Ease.OutCubic);

    _canvasGroup.interactable = true;
    _canvasGroup.alpha = 0;
    _canvasGroup.DOFade(1, .5f).SetEase(Ease.OutCubic);
    _isMoveBack = false;
    return 0.15f;
  }

  public override float Hide()
  {
    if (Menu.Instance != null)
      Menu.Instance.Back.transform.DOScale(_isMoveBack ? -.1f : .1f, .5f).SetRelative().SetEase(Ease.OutCubic);
    transform.DOScale(_isMoveBack ? .25f : 4, .5f).SetEase(Ease.OutCubic).OnComplete(() => gameObject.SetActive(false));

    // Input stops at once rather than after the fade.
    _canvasGroup.interactable = false;
    _canvasGroup.DOFade(0, .5f).SetEase(Ease.OutCubic);

    return .05f;
  }
  #endregion
}
