// Stand-in for UnityEngine's audio (no sound device here): AudioSource records what it is asked to play; AudioClip is a named asset.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        internal AudioClip(string name)
        {
            this.name = name;
        }
    }

    public class AudioSource : Behaviour
    {
        [SerializeField] private AudioClip _clip;
        [SerializeField] private float _volume = 1f;
        [SerializeField] private bool _mute;
        [SerializeField] private bool _loop;
        private bool _isPlaying;

        public AudioClip clip
        {
            get { return _clip; }
            set { _clip = value; }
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

        public bool loop
        {
            get { return _loop; }
            set { _loop = value; }
        }

        /// <summary>True from Play() until Stop() (clips have no length here).</summary>
        public bool isPlaying
        {
            get { return _isPlaying; }
        }

        /// <summary>The clip most recently played by Play or PlayOneShot.</summary>
        public AudioClip LastPlayed { get; private set; }

        /// <summary>The volume scale of the last PlayOneShot (1 for Play).</summary>
        public float LastVolumeScale { get; private set; }

        /// <summary>How many times Play or PlayOneShot was called.</summary>
        public int PlayCount { get; private set; }

        public void Play()
        {
            _isPlaying = true;
            Record(_clip, 1f);
        }

        public void Stop()
        {
            _isPlaying = false;
        }

        public void PlayOneShot(AudioClip clip)
        {
            PlayOneShot(clip, 1f);
        }

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            Record(clip, volumeScale);
        }

        private void Record(AudioClip clip, float volumeScale)
        {
            LastPlayed = clip;
            LastVolumeScale = volumeScale;
            PlayCount++;
        }
    }
}
