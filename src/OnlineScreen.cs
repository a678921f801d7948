/*
 * Online mode menu. Each mode button builds a PlayersSearchConfig from its own label text and mode
 * values and opens PlayersSearchScreen with it. Show loads the cached avatar into the avatar item
 * before the base transition.
 */
using UnityEngine;
using UnityEngine.UI;

public class OnlineScreen : MyScreen
{
  #region Fields
  [SerializeField]
  Button _ratingButton, _headToHeadButton, _partyButton, _friendButton, _avatarButton;
  [SerializeField]
  AvatarItem _avatar;
  #endregion
  #region Methods
  protected override void Awake()
  {
    base.Awake();

    _ratingButton.onClick.AddListener(() =>
    {
      // Without a GPGS login, the click only starts the login and returns, so the player must
      // press the button again afterwards; the other three mode buttons repeat this check.
      if (!GPGS.IsLogined)
      {
        App.GPGSLogin();
        return;
      }
      // The button's child Text caption is passed as the first argument, so renaming the label
      // changes what PlayersSearchScreen receives.
      var config = new PlayersSearchConfig(_ratingButton.GetComponentInChildren<Text>().text, 1, OnlineType.Rating, 3);
      ScreenManager.Show<PlayersSearchScreen>(config);
    });

    _headToHeadButton.onClick.AddListener(() =>
    {
      if (!GPGS.IsLogined)
      {
        App.GPGSLogin();
        return;
      }
      var config = new PlayersSearchConfig(_headToHeadButton.GetComponentInChildren<Text>().text, 1, OnlineType.HeadToHead, 5);
      ScreenManager.Show<PlayersSearchScreen>(config);
    });

    _partyButton.onClick.AddListener(() =>
    {
      if (!GPGS.IsLogined)
      {
        App.GPGSLogin();
        return;
      }
      var config = new PlayersSearchConfig(_partyButton.GetComponentInChildren<Text>().text, 3, OnlineType.Party, 5);
      ScreenManager.Show<PlayersSearchScreen>(config);
    });

    _friendButton.onClick.AddListener(() =>
    {
      if (!GPGS.IsLogined)
      {
        App.GPGSLogin();
        return;
      }
      var config = new PlayersSearchConfig(_friendButton.GetComponentInChildren<Text>().text, 3, OnlineType.WithFriends);
      ScreenManager.Show<PlayersSearchScreen>(config);
    });

    _avatarButton.onClick.AddListener(() => ScreenManager.Show<AvatarScreen>());
  }

  public override float Show(object data)
  {
    _avatar.Init(PlayerData.Cached.Avatar);

    return base.Show(data);
  }
  #endregion
}
