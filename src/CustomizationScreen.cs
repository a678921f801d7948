/*
 * Customization hub. Three buttons open the ball, location and skill pickers. Each Show fills the
 * previews from the cached player data: the ball model, the location sprite and the skill image.
 * It then fades the ball in and shows a "new" marker for each category that has unseen items. Hide
 * fades the ball material back out before the base hide runs.
 */
using DG.Tweening;

using UnityEngine;
using UnityEngine.UI;

public class CustomizationScreen : MyScreen {
    [SerializeField] private Button _ballsButton = null;
    [SerializeField] private Button _locationsButton = null;
    [SerializeField] private Button _skillsButton = null;
    [SerializeField] private BallSetter _ballSetter = null;
    [SerializeField] private Image _locationImage = null;
    [SerializeField] private SkillImage _skillImage = null;
    [SerializeField] private GameObject _locationNew = null;
    [SerializeField] private GameObject _ballNew = null;
    [SerializeField] private GameObject _skillNew = null;

    protected override void Awake() {
        base.Awake();
        _ballsButton.onClick.AddListener(() => ScreenManager.Show<BallsSelectScreen>());
        _locationsButton.onClick.AddListener(() => ScreenManager.Show<LocationsSelectScreen>());
        _skillsButton.onClick.AddListener(() => ScreenManager.Show<SkillsSelectScreen>());
    }

    public override float Show(object data)
    {
        _ballSetter.Set(BaseGameData<PlayerData>.Cached.Ball);
        // The location id is formatted to two digits, so location 3 loads the Locations/03 sprite
        // from Resources.
        _locationImage.sprite = Resources.Load<Sprite>($"Locations/{BaseGameData<PlayerData>.Cached.Location.ToString("00")}");
        _skillImage.Init(App.Skills[BaseGameData<PlayerData>.Cached.Skill]);
        // The fade always starts from transparent white, so the ball fades in again after Hide has
        // left it at zero alpha.
        _ballSetter.Renderer.material.DOFade(1.0f, 0.5f).ChangeStartValue(new Color(1, 1, 1, 0)).SetEase(Ease.OutCubic);
        _locationNew.SetActive(BaseGameData<PlayerData>.Cached.GetNewLocationsCount() > 0);
        _ballNew.SetActive(BaseGameData<PlayerData>.Cached.GetNewBallsCount() > 0);
        _skillNew.SetActive(BaseGameData<PlayerData>.Cached.GetNewSkillsCount() > 0);

        return base.Show(data);
    }

    public override float Hide()
    {
        _ballSetter.Renderer.material.DOFade(0, 0.5f).SetEase(Ease.OutCubic);

        return base.Hide();
    }
}
