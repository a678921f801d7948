/*
 * Device-level settings kept in PlayerPrefs through typed pref wrappers, each exposed as a static
 * property whose setter writes the pref and applies it to audio, quality, screen or localization.
 * Init has to run at startup: it picks a language on first launch, captures the native screen size
 * that Resolution scales from, and applies every stored setting. Save flushes pending pref writes.
 */
using SimpleLocalization.Models;
using UnityEngine;

public static class DeviceData
{
	/// <summary>
	/// Every setter here returns early when the value is unchanged, so the side effect after the
	/// write runs only on a real change.
	/// </summary>
	private static readonly PlayerPrefBool _sounds = new PlayerPrefBool("Sounds", true);
	public static bool Sounds
	{
		get { return _sounds.Value; }
		set
		{
			if (_sounds.Value == value)
			{
				return;
			}
			_sounds.Value = value;
			AudioManager.Sounds = _sounds.Value;
		}
	}
	private static readonly PlayerPrefBool _music = new PlayerPrefBool("Music", true);
	public static bool Music
	{
		get { return _music.Value; }
		set
		{
			if (_music.Value == value)
			{
				return;
			}
			_music.Value = value;
			AudioManager.Music = _music.Value;
		}
	}
	private static readonly PlayerPrefBool _powerSave = new PlayerPrefBool("PowerSave", false);
	public static bool PowerSave
	{
		get { return _powerSave.Value; }
		set
		{
			if (_powerSave.Value == value)
			{
				return;
			}
			_powerSave.Value = value;
			// A vSyncCount of 2 waits for every second vertical blank, roughly halving the frame
			// rate.
			QualitySettings.vSyncCount = value ? 2 : 1;
		}
	}
	private static readonly PlayerPrefBool _shadows = new PlayerPrefBool("Shadows", true);
	public static bool Shadows
	{
		get { return _shadows.Value; }
		set
		{
			if (_shadows.Value == value)
			{
				return;
			}
			_shadows.Value = value;
			QualitySettings.shadows = value ? ShadowQuality.All : ShadowQuality.Disable;
		}
	}
	/// <summary>
	/// Native size captured in Init; Resolution scales from these, so Init has to run before
	/// Resolution is set.
	/// </summary>
	private static int _screenWidth;
	private static int _screenHeight;

	private static readonly PlayerPrefInt _resolution = new PlayerPrefInt("Resolution", 1);
	public static int Resolution
	{
		get { return _resolution.Value; }
		set
		{
			if (_resolution.Value == value)
			{
				return;
			}
			_resolution.Value = value;
			// 1 keeps native size, 2 is two thirds, any other value is half; a 1920×1080 screen
			// gives 1920×1080, 1280×720 or 960×540.
			Screen.SetResolution(Resolution == 1 ? _screenWidth : Resolution == 2 ? _screenWidth * 2 / 3 : _screenWidth / 2,
				Resolution == 1 ? _screenHeight : Resolution == 2 ? _screenHeight * 2 / 3 : _screenHeight / 2, true);
		}
	}
	private static readonly PlayerPrefString _language = new PlayerPrefString("Language", "en");
	public static string Language
	{
		get { return _language.Value; }
		set
		{
			if (_language.Value == value)
			{
				return;
			}
			_language.Value = value;
			Sl.ChangeLanguage(value);
		}
	}
	public static void Init()
	{
		// Only when no language is stored: start from the base language, switch to ru on Russian,
		// Ukrainian or Belarusian systems when it exists, and persist the choice at once.
		if (!_language.IsExist)
		{
			Language = Sl.BaseLanguage.Id;
			if (Application.systemLanguage == SystemLanguage.Russian
				|| Application.systemLanguage == SystemLanguage.Ukrainian
				|| Application.systemLanguage == SystemLanguage.Belarusian)
			{
				if (Sl.IsLanguageExist("ru"))
				{
					Language = "ru";
				}
			}
			PlayerPrefs.Save();
		}

		_screenWidth = Screen.width;
		_screenHeight = Screen.height;
		QualitySettings.vSyncCount = PowerSave ? 2 : 1;
		QualitySettings.shadows = Shadows ? ShadowQuality.All : ShadowQuality.Disable;
		Screen.SetResolution(Resolution == 1 ? _screenWidth : Resolution == 2 ? _screenWidth * 2 / 3 : _screenWidth / 2,
			Resolution == 1 ? _screenHeight : Resolution == 2 ? _screenHeight * 2 / 3 : _screenHeight / 2, true);
		// Applied here as well because the Language setter skips ChangeLanguage when the stored
		// value already matches.
		Sl.ChangeLanguage(Language);
	}
	public static void Save() { PlayerPrefs.Save(); }
}
