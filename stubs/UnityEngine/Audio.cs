// Stand-in for Unity's AudioSource and AudioListener: play state only (clips are placeholders of length 0, so a non-looping sound ends on the next frame).
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        bool m_playing;
        bool m_paused;

        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        public bool mute { get; set; }
        public bool playOnAwake { get; set; } = true;
        public float time { get; set; }
        public int priority { get; set; } = 128;
        public float spatialBlend { get; set; }
        public float panStereo { get; set; }
        public float minDistance { get; set; } = 1f;
        public float maxDistance { get; set; } = 500f;
        public bool ignoreListenerVolume { get; set; }
        public bool ignoreListenerPause { get; set; }
        public bool isPlaying { get { return m_playing && !m_paused; } }

        public void Play()
        {
            m_playing = true;
            m_paused = false;
            time = 0f;
            Runtime.StartTicking(this);
        }

        /// <summary>
        /// The delay is ignored and sound starts at once, while Unity waits for it.
        /// </summary>
        public void Play(ulong delay) { Play(); }
        public void PlayDelayed(float delay) { Play(); }
        public void Stop() { m_playing = false; m_paused = false; time = 0f; }
        public void Pause() { m_paused = true; }
        public void UnPause() { m_paused = false; }
        public void PlayOneShot(AudioClip clip) { }
        public void PlayOneShot(AudioClip clip, float volumeScale) { }

        /// <summary>
        /// Nothing plays here; Unity spawns a temporary source at the position.
        /// </summary>
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) { }

        internal override void OnEngineActivate()
        {
            if (playOnAwake && clip != null && enabled) Play();
        }

        internal override bool EngineTick(float dt)
        {
            if (!m_playing) return false;
            if (m_paused) return true;
            time += dt * pitch;
            float length = clip != null ? clip.length : 0f;
            if (!loop && time >= length) { m_playing = false; time = 0f; return false; }
            if (loop && length > 0f && time >= length) time -= length;
            return true;
        }
    }

    public class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1f;
        public static bool pause { get; set; }
    }
}
