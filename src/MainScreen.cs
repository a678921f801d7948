/*
 * Main menu screen. Awake wires every button to a scene load, another screen, an external page or
 * a quit prompt. Start plays a staggered slide-in only when no screen was shown before. Show
 * refreshes three badge objects from the cached player data on every appearance, and on that first
 * appearance it skips the base zoom and fade so Start's tweens handle the entrance.
 */
using DG.Tweening;
using System.Collections;
using System.Linq;
using UnityEngine;

public class MainScreen : MyScreen
{
  #region Fields
  [SerializeField]
  Transform _buttons;
  [SerializeField]
  UnityEngine.UI.Button
  _playButton,
  _onlineButton,
  _customizationButton,
  _optionsButton,
  _shopButton,
  _dailyGoalsButton,
  _statisticsButton,
  _tutorialButton,

  _GPButton,
  _FBButton,
  _VKButton,

  _exitButton;

  [SerializeField]
  GameObject _dailyGoalsCompleted,
    _shopNew, _stuffNew;

  int _xp;
  #endregion
  #region Methods
  protected override void Awake()
  {
    base.Awake();

    _playButton.onClick.AddListener(() =>
    {
      App.IsOnline = false;
      SceneLoader.LoadScene("Location " + PlayerData.Cached.Location);
    });

    _onlineButton.onClick.AddListener(() =>
    {
      // Players who have never been online go to AvatarScreen first instead of OnlineScreen.
      if (!PlayerData.Cached.WasOnline)
      {
        ScreenManager.Show<AvatarScreen>();
      }
      else
      {
        ScreenManager.Show<OnlineScreen>();
      }
    });

    _customizationButton.onClick.AddListener(() =>
    {
      ScreenManager.Show<CustomizationScreen>();
    });

    _optionsButton.onClick.AddListener(() =>
    {
      ScreenManager.Show<OptionsScreen>();
    });

    _shopButton.onClick.AddListener(() =>
    {
      ScreenManager.Show<ShopScreen>();
    });

    _dailyGoalsButton.onClick.AddListener(() =>
    {
      ScreenManager.Show<DailyGoalsScreen>();
    });

    _statisticsButton.onClick.AddListener(() =>
    {
      ScreenManager.Show<StatisticsScreen>();
    });

    _tutorialButton.onClick.AddListener(() =>
    {
      App.IsTutorial = true;
      SceneLoader.LoadScene("Location " + PlayerData.Cached.Location);
    });

    _GPButton.onClick.AddListener(() => Application.OpenURL("https://play.google.com/store/apps/developer?id=RalsaNor"));
    _FBButton.onClick.AddListener(() => Application.OpenURL("https://www.facebook.com/RalsaNorDev"));
    _VKButton.onClick.AddListener(() => Application.OpenURL("https://vk.com/ralsanordev"));

    _exitButton.onClick.AddListener(() =>
    {
      // Application.Quit runs only if the prompt's callback fires; the text comes from key DExit.
      MessageBox.Show(SimpleLocalization.Models.Sl.GetValue("DExit"), true, Application.Quit);
    });

    _dailyGoalsButton.SetActive(PlayerData.Cached.WasOnline);
  }

  IEnumerator Start()
  {
    // Returning from another screen skips the intro, so it plays only when the menu is the first
    // screen.
    if (ScreenManager.Last != null)
      yield break;

    yield return new WaitForEndOfFrame();

    for (var i = 0; i < _buttons.childCount; i++)
    {
      // From(true) treats -1200 as an offset, so each child rises from 1200 units below its layout
      // spot, and the delay grows 0.15 s per index; for example, the fourth child (i = 3) starts
      // at 0.45 s.
      _buttons.GetChild(i).DOLocalMoveY(-1200, 0.5f).From(true).SetDelay(i * 0.15f).SetEase(Ease.OutExpo);
    }

    // Social buttons slide in from 500 units left and the side buttons below from 500 right, each
    // 0.15 s after the previous one.
    _VKButton.transform.DOLocalMoveX(-500, 0.25f).From(true).SetDelay(0.3f);
    _FBButton.transform.DOLocalMoveX(-500, 0.25f).From(true).SetDelay(0.45f);
    _GPButton.transform.DOLocalMoveX(-500, 0.25f).From(true).SetDelay(0.6f);

    _optionsButton.transform.DOLocalMoveX(500, 0.25f).From(true).SetDelay(0.15f);
    _shopButton.transform.DOLocalMoveX(500, 0.25f).From(true).SetDelay(0.3f);
    _dailyGoalsButton.transform.DOLocalMoveX(500, 0.25f).From(true).SetDelay(0.45f);
    _statisticsButton.transform.DOLocalMoveX(500, 0.25f).From(true).SetDelay(0.6f);
    _tutorialButton.transform.DOLocalMoveX(500, 0.25f).From(true).SetDelay(0.75f);
    _exitButton.transform.DOLocalMoveX(500, 0.25f).From(true).SetDelay(0.9f);
  }

  public override float Show(object data)
  {
    gameObject.SetActive(true);

    var playerData = PlayerData.Cached;

    _dailyGoalsCompleted.SetActive(App.DailyGoals.Any(g => g.IsCompleted && !g.IsClaimed));
    // The shop badge needs enough money for a loot box and something left to get: fewer owned
    // locations or balls than the totals.
    _shopNew.SetActive(playerData.Money >= App.LootBoxPrice && (playerData.GetLocations().Length < App.LocationsCount || playerData.GetBalls().Length < App.BallsCount));
    _stuffNew.SetActive(playerData.GetNewBallsCount() > 0 || playerData.GetNewLocationsCount() > 0 || playerData.GetNewSkillsCount() > 0);

    // With no previous screen, the base zoom is skipped and 0.5 is returned in place of the base
    // value.
    return ScreenManager.Last == null ? 0.5f : base.Show(data);
  }
  #endregion
}
