/*
 * Edits the device settings: every toggle or list change is written into DeviceData and saved at
 * once. Show loads the saved values into the controls. The labels are read from Sl in Awake and
 * again on each LanguageChanged event.
 */
using System.Linq;
using SimpleLocalization.Models;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Device settings: sounds, music, power save, shadows, resolution and language.
/// </summary>
public class OptionsScreen : MyScreen
{
    [SerializeField] private Toggle _soundsToggle;
    [SerializeField] private Toggle _musicToggle;
    [SerializeField] private Toggle _powerSaveToggle;
    [SerializeField] private Toggle _shadowsToggle;
    [SerializeField] private Text _resolutionText;
    [SerializeField] private ListField _resolutionField;
    [SerializeField] private Text _languageText;
    [SerializeField] private ListField _languageField;

    protected override void Awake()
    {
        base.Awake();

        // Each handler saves on its own, so a change is kept even when the screen is left with no
        // further step.
        _soundsToggle.onValueChanged.AddListener(isOn =>
        {
            DeviceData.Sounds = isOn;
            DeviceData.Save();
        });
        _musicToggle.onValueChanged.AddListener(isOn =>
        {
            DeviceData.Music = isOn;
            DeviceData.Save();
        });
        _powerSaveToggle.onValueChanged.AddListener(isOn =>
        {
            DeviceData.PowerSave = isOn;
            DeviceData.Save();
        });
        _shadowsToggle.onValueChanged.AddListener(isOn =>
        {
            DeviceData.Shadows = isOn;
            DeviceData.Save();
        });

        // Resolution 1 is full size, 2 two thirds, 3 half (DeviceData.Resolution).
        _resolutionField.TextValues = new[] { "100%", "67%", "50%" };
        // MaxValue equals the count of texts, so the values run from 1 to 3.
        _resolutionField.MaxValue = 3;
        _resolutionField.ValueChanged += value =>
        {
            DeviceData.Resolution = value;
            DeviceData.Save();
        };

        // Value is the 1-based index into Sl.Languages.
        _languageField.TextValues = Sl.Languages.Select(l => l.Name).ToArray();
        // With Sl's two languages the values run from 1 to 2; value 2 stores the id at index 1.
        _languageField.MaxValue = Sl.Languages.Count;
        _languageField.ValueChanged += value =>
        {
            DeviceData.Language = Sl.Languages[value - 1].Id;
            DeviceData.Save();
        };

        Sl.LanguageChanged += OnLanguageChanged;
        // Called once directly so the labels are set before any language switch.
        OnLanguageChanged(DeviceData.Language);
    }

    private void OnDestroy()
    {
        // Sl's event is static and holds this handler, so it is removed here when the screen is
        // destroyed.
        Sl.LanguageChanged -= OnLanguageChanged;
    }

    public override float Show(object data)
    {
        // After base.Show, whose activation runs Awake and so sets up the fields. The handlers see
        // the saved values and change nothing.
        var animTime = base.Show(data);

        _soundsToggle.isOn = DeviceData.Sounds;
        _musicToggle.isOn = DeviceData.Music;
        _powerSaveToggle.isOn = DeviceData.PowerSave;
        _shadowsToggle.isOn = DeviceData.Shadows;
        _resolutionField.Value = DeviceData.Resolution;
        // FindIndex counts from 0 and the field from 1: "en" at index 0 gives 1, and an id not in
        // the list gives -1 + 1 = 0.
        _languageField.Value = Sl.Languages.ToList().FindIndex(l => l.Id == DeviceData.Language) + 1;

        return animTime;
    }

    private void OnLanguageChanged(string language)
    {
        // The parameter is not used: Sl.GetValue reads the current language itself. Each label is
        // the first Text found under its toggle.
        _soundsToggle.GetComponentInChildren<Text>().text = Sl.GetValue("Sounds");
        _musicToggle.GetComponentInChildren<Text>().text = Sl.GetValue("Music");
        _powerSaveToggle.GetComponentInChildren<Text>().text = Sl.GetValue("PowerSave");
        _shadowsToggle.GetComponentInChildren<Text>().text = Sl.GetValue("Shadows");
        _resolutionText.text = Sl.GetValue("Resolution");
        _languageText.text = Sl.GetValue("Language");
    }
}
