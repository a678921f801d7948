// Stand-in for UnityEngine's audio (no sound device here): AudioSource keeps its settings and records the last clip it played; AudioClip is a named asset (the host makes placeholder clips).
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public AudioClip(string name)
        {
            this.name = name;
        }
    }

    public class AudioSource : Behaviour
    {
        [SerializeField] private AudioClip _clip;
        [SerializeField] private float _volume = 1f;
        [SerializeField] private bool _mute;

        public AudioClip clip
        {
            get { return _clip; }
        }

        public float volume
        {
            get { return _volume; }
            set { _volume = Mathf.Clamp01(value); }
        }

        public bool mute
        {
            get { return _mute; }
            set { _mute = value; }
        }

        /// <summary>The last clip played while not muted (what the host's screen shows as heard).</summary>
        public AudioClip LastPlayed { get; private set; }

        public void PlayOneShot(AudioClip clip)
        {
            PlayOneShot(clip, 1f);
        }

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            if (!_mute && clip != null)
            {
                LastPlayed = clip;
            }
        }
    }
}
