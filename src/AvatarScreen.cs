/*
 * Lets the player build an avatar from gendered sprite sets and saves the choices in the player
 * data. Picking a gender loads that gender's sprites from Resources, sorts them by name and resets
 * every list field's range and value. Each field's ValueChanged handler then maps the field's
 * 1-based value to a sprite and colour on the preview images. Awake restores the saved avatar.
 * Hide writes the current field values back to the save.
 */
using System.Collections;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AvatarScreen : MyScreen
{
    [SerializeField]
    private Toggle _maleToggle;
    [SerializeField]
    private Toggle _femaleToggle;
    [SerializeField]
    private ListField _backField;
    [SerializeField]
    private Image _back;
    [SerializeField]
    private ListField _headField;
    [SerializeField]
    private Image _head;
    [SerializeField]
    private ListField _hairField;
    [SerializeField]
    private Image _hair;
    [SerializeField]
    private Image _hairBack;
    [SerializeField]
    private ListField _glassesField;
    [SerializeField]
    private Image _glassesPair;
    [SerializeField]
    private ListField _propsField;
    [SerializeField]
    private Image _prop;
    [SerializeField]
    private ListField _wearsField;
    [SerializeField]
    private Image _wear;
    [SerializeField]
    private Button _doneButton;

    /// <summary>
    /// Either "Male" or "Female"; it selects the Resources subfolder and the colour scheme used for
    /// props.
    /// </summary>
    private string _gender;
    private readonly SpriteComparer _comparer = new SpriteComparer();
    private Sprite[] _heads;
    private Sprite[] _hairs;
    private Sprite[] _glasses;
    private Sprite[] _props;
    private Sprite[] _wears;

    protected override void Awake()
    {
        base.Awake();
        _doneButton.onClick.AddListener(() =>
        {
            // Shown only until the player has gone online once; Show swaps it for the regular
            // screen button after that.
            ScreenManager.Show<OnlineScreen>();
            BaseGameData<PlayerData>.Save(data => data.WasOnline = true);
        });
        _maleToggle.onValueChanged.AddListener(isOn =>
        {
            if (!isOn)
            {
                return;
            }

            _gender = "Male";
            LoadAvatarSprites();
        });
        _femaleToggle.onValueChanged.AddListener(isOn =>
        {
            if (!isOn)
            {
                return;
            }

            _gender = "Female";
            LoadAvatarSprites();
        });

        var avatarInfo = BaseGameData<PlayerData>.Cached.Avatar;
        _gender = avatarInfo.IsMale ? "Male" : "Female";
        (avatarInfo.IsMale ? _maleToggle : _femaleToggle).isOn = true;

        // Field values start at 1, so the colour index is value - 1.
        _backField.ValueChanged += value => _back.color = App.AvatarBackColors[value - 1];
        _headField.ValueChanged += value =>
        {
            var index = value % _heads.Length;
            if (index == 0)
            {
                index = _heads.Length;
            }
            _head.sprite = _heads[index - 1];
            _head.color = App.AvatarHeadColors[(value - 1) / _heads.Length];
        };
        _hairField.ValueChanged += value =>
        {
            var i = (value - 2) / App.AvatarHairColors.Length;
            var j = (value - 2) % App.AvatarHairColors.Length;
            if (j < 0)
            {
                j = 0;
                i = -1;
            }
            _hair.sprite = _hairs[i + 1];
            _hair.color = App.AvatarHairColors[j];
            // The back layer is looked up by the front sprite's name, so it is shown only when a
            // sprite of that name exists under HairsBack.
            _hairBack.sprite = Resources.Load<Sprite>($"Avatars/{_gender}/HairsBack/{_hair.sprite.name}");
            _hairBack.color = App.AvatarHairColors[j];
            _hairBack.SetActive(_hairBack.sprite);
        };
        _glassesField.ValueChanged += value => _glassesPair.sprite = _glasses[value - 1];
        _propsField.ValueChanged += value =>
        {
            // Male props follow the same sprite-and-colour layout as hair. Female props map one
            // value to one sprite and are drawn untinted.
            if (_gender == "Male")
            {
                var i = (value - 2) / App.AvatarHairColors.Length;
                var j = (value - 2) % App.AvatarHairColors.Length;
                if (j < 0)
                {
                    j = 0;
                    i = -1;
                }
                _prop.sprite = _props[i + 1];
                _prop.color = App.AvatarHairColors[j];
            }
            else
            {
                _prop.sprite = _props[value - 1];
                _prop.color = Color.white;
            }
        };
        _wearsField.ValueChanged += value => _wear.sprite = _wears[value - 1];

        // Assigned only after every handler is attached, so the saved choices reach the preview
        // images.
        _backField.Value = avatarInfo.BackColor;
        _headField.Value = avatarInfo.Head;
        _hairField.Value = avatarInfo.Hair;
        _glassesField.Value = avatarInfo.Glasses;
        _propsField.Value = avatarInfo.Prop;
        _wearsField.Value = avatarInfo.Wear;
    }

    public override float Show(object data)
    {
        _doneButton.gameObject.SetActive(!BaseGameData<PlayerData>.Cached.WasOnline);
        // _showScreenButton is inherited from MyScreen.
        _showScreenButton.gameObject.SetActive(BaseGameData<PlayerData>.Cached.WasOnline);
        return base.Show(data);
    }

    public override float Hide()
    {
        // Every field value is saved as it stands, including the raw combined values for head,
        // hair and prop.
        BaseGameData<PlayerData>.Save(data =>
        {
            data.Avatar.IsMale = _gender == "Male";
            data.Avatar.BackColor = _backField.Value;
            data.Avatar.Head = _headField.Value;
            data.Avatar.Hair = _hairField.Value;
            data.Avatar.Glasses = _glassesField.Value;
            data.Avatar.Prop = _propsField.Value;
            data.Avatar.Wear = _wearsField.Value;
        });
        return base.Hide();
    }

    private void LoadAvatarSprites()
    {
        // Each field is reset to its first entry, since an old value may be out of range for the
        // new gender's sprite counts.
        _backField.Value = 1;
        _backField.MaxValue = App.AvatarBackColors.Length;
        _heads = Resources.LoadAll<Sprite>($"Avatars/{_gender}/Heads/").OrderBy(s => s.name, _comparer).ToArray();
        _headField.Value = 1;
        _headField.MaxValue = _heads.Length * App.AvatarHeadColors.Length;
        _hairs = Resources.LoadAll<Sprite>($"Avatars/{_gender}/Hairs/").OrderBy(s => s.name, _comparer).ToArray();
        // Hair starts at 2, which is the second hair sprite in the first colour, not the lone
        // first sprite.
        _hairField.Value = 2;
        // One value for hairs[0] plus one per colour for each remaining sprite. For example, 4
        // hairs and 3 colours give 10.
        _hairField.MaxValue = (_hairs.Length - 1) * App.AvatarHairColors.Length + 1;
        // Glasses come from one shared folder, whatever the gender.
        _glasses = Resources.LoadAll<Sprite>("Avatars/Glasses/").OrderBy(s => s.name, _comparer).ToArray();
        _glassesField.Value = 1;
        _glassesField.MaxValue = _glasses.Length;
        _props = Resources.LoadAll<Sprite>($"Avatars/{_gender}/Props/").OrderBy(s => s.name, _comparer).ToArray();
        _propsField.Value = 1;
        _propsField.MaxValue = _gender == "Male"
            ? (_props.Length - 1) * App.AvatarHairColors.Length + 1
            : _props.Length;
        _wears = Resources.LoadAll<Sprite>($"Avatars/{_gender}/Wears/").OrderBy(s => s.name, _comparer).ToArray();
        _wearsField.Value = 1;
        _wearsField.MaxValue = _wears.Length;
    }

    /// <summary>
    /// Orders names by length first and then by string comparison, so "head2" sorts before
    /// "head10". Null or empty names sort first.
    /// </summary>
    internal class SpriteComparer : IComparer<string>
    {
        public int Compare(string x, string y)
        {
            if (string.IsNullOrEmpty(x) && string.IsNullOrEmpty(y))
            {
                return 0;
            }
            if (string.IsNullOrEmpty(x))
            {
                return -1;
            }
            if (string.IsNullOrEmpty(y))
            {
                return 1;
            }

            return x.Length == y.Length ? x.CompareTo(y) : x.Length.CompareTo(y.Length);
        }
    }
}
