using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// Persistent singleton holding the music and sound sources; later copies destroy themselves.
/// Static calls made while no instance exists do nothing.
/// </summary>
public class AudioManager : MonoBehaviour
{
    private static AudioManager _instance;

    [SerializeField] private AudioSource _music;
    [SerializeField] private AudioSource _sounds;

    /// <summary>
    /// Bounce clips by name; each is named after its BallBounceType.
    /// </summary>
    private readonly Dictionary<string, AudioClip> _clips = new Dictionary<string, AudioClip>();
    private Tween _musicTween;

    private void Awake()
    {
        if (_instance != null)
        {
            Destroy(gameObject);
            return;
        }

        _instance = this;
        DontDestroyOnLoad(gameObject);

        foreach (AudioClip clip in Resources.LoadAll<AudioClip>("Sounds"))
        {
            _clips[clip.name] = clip;
        }

        Sounds = DeviceData.Sounds;
        Music = DeviceData.Music;
    }

    public static bool Sounds
    {
        set
        {
            if (_instance != null)
            {
                _instance._sounds.mute = !value;
            }
        }
    }

    public static bool Music
    {
        set
        {
            if (_instance != null)
            {
                _instance._music.mute = !value;
            }
        }
    }

    public static void FadeOut(float time)
    {
        if (_instance != null)
        {
            _instance.FadeMusic(0f, time);
        }
    }

    public static void FadeIn(float time)
    {
        if (_instance != null)
        {
            _instance.FadeMusic(1f, time);
        }
    }

    /// <summary>
    /// The velocity is used as the volume, clamped to 0..1.
    /// </summary>
    public static void PlayBounce(BallBounceType type, float velocity)
    {
        AudioClip clip;
        if (_instance == null || !_instance._clips.TryGetValue(type.ToString(), out clip))
        {
            return;
        }

        _instance._sounds.PlayOneShot(clip, Mathf.Clamp01(velocity));
    }

    private void FadeMusic(float volume, float time)
    {
        // A fade-in can start while the fade-out still runs (SceneLoader does so); the running one
        // is killed so the two do not fight over the volume.
        _musicTween.Kill();
        _musicTween = DOTween.To(() => _music.volume, value => _music.volume = value, volume, time);
    }
}
