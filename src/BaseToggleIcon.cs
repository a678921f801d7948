using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A ball, location or skill of a select screen (which one depends on the screen it sits in), with
/// its new mark. Choosing one turns its siblings off, so exactly one stays on.
/// </summary>
public class BaseToggleIcon : MonoBehaviour
{
    [SerializeField] private Toggle _toggle;
    [SerializeField] private Image _image;
    [SerializeField] private SkillImage _skillImage;
    [SerializeField] private GameObject _new;

    private BaseSelectScreen _screen;

    public int Id { get; private set; }

    public bool IsOn
    {
        get
        {
            return _toggle.isOn;
        }
    }

    /// <summary>
    /// The new mark follows the save each time the screen opens again (leaving it clears the marks).
    /// </summary>
    private void OnEnable()
    {
        if (_screen != null)
        {
            _new.SetActive(IsNew());
        }
    }

    public void Init(int id)
    {
        Id = id;
        // A name per item, so the host can tell the clones apart ("Icon 3").
        name = "Icon " + id;
        _screen = GetComponentInParent<BaseSelectScreen>();
        PlayerData data = PlayerData.Cached;

        int selected;
        if (_screen is SkillsSelectScreen)
        {
            _skillImage.Init(App.Skills[id]);
            selected = data.Skill;
        }
        else
        {
            // Balls and locations are named by two-digit number, so ball 3 loads "Balls/03".
            bool isBall = _screen is BallsSelectScreen;
            _image.sprite = Resources.Load<Sprite>((isBall ? "Balls/" : "Locations/") + id.ToString("00"));
            selected = isBall ? data.Ball : data.Location;
        }
        _image.SetActive(!(_screen is SkillsSelectScreen));
        _skillImage.SetActive(_screen is SkillsSelectScreen);
        _new.SetActive(IsNew());

        // The listener comes after the first state, so setting it neither saves nor re-selects.
        _toggle.isOn = id == selected;
        _toggle.onValueChanged.AddListener(OnValueChanged);
    }

    private bool IsNew()
    {
        PlayerData data = PlayerData.Cached;
        if (_screen is BallsSelectScreen)
        {
            return data.HasNewBall(Id);
        }
        if (_screen is LocationsSelectScreen)
        {
            return data.HasNewLocation(Id);
        }
        return data.HasNewSkill(Id);
    }

    private void OnValueChanged(bool isOn)
    {
        if (!isOn)
        {
            // Turning the chosen icon off by itself is undone.
            foreach (BaseToggleIcon icon in GetSiblings())
            {
                if (icon.IsOn)
                {
                    return;
                }
            }
            _toggle.isOn = true;
            return;
        }

        foreach (BaseToggleIcon icon in GetSiblings())
        {
            icon._toggle.isOn = false;
        }

        if (_screen is LocationsSelectScreen)
        {
            Menu.Instance.SetBack(Id);
        }
    }

    /// <summary>
    /// The other initialised icons under the same parent (the screen's template is never initialised).
    /// </summary>
    private List<BaseToggleIcon> GetSiblings()
    {
        List<BaseToggleIcon> icons = new List<BaseToggleIcon>();
        for (int i = 0; i < transform.parent.childCount; i++)
        {
            BaseToggleIcon icon = transform.parent.GetChild(i).GetComponent<BaseToggleIcon>();
            if (icon != null && icon != this && icon._screen != null)
            {
                icons.Add(icon);
            }
        }
        return icons;
    }
}
