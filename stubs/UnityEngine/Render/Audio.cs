// Stand-in for Unity's audio (engine is absent): AudioSource and AudioClip keep what is set; there is no sound, so a clip plays for its length in game time.
namespace UnityEngine
{
    /// <summary>A clip; placeholders loaded from Resources have length 0.</summary>
    public sealed class AudioClip : Object
    {
        public AudioClip() { }
        public AudioClip(string name, float length) { this.name = name; this.length = length; }
        public float length { get; set; }
    }

    public class AudioSource : Behaviour
    {
        private float m_Volume = 1f;
        private bool m_Playing;
        private float m_StartTime;

        public AudioClip clip { get; set; }
        public float volume { get { return m_Volume; } set { m_Volume = Mathf.Clamp01(value); } }
        public bool loop { get; set; }

        /// <summary>Playing from Play until Stop, the clip's end (unless looping), or while disabled not at all.</summary>
        public bool isPlaying
        {
            get
            {
                if (!m_Playing || clip == null || !isActiveAndEnabled) return false;
                return loop || Time.time - m_StartTime < clip.length;
            }
        }

        public void Play()
        {
            if (!isActiveAndEnabled) return;
            m_Playing = true;
            m_StartTime = Time.time;
        }
        public void Stop() { m_Playing = false; }

        /// <summary>Fire and forget: there is nothing to hear and nothing to keep.</summary>
        public void PlayOneShot(AudioClip clip, float volumeScale) { }
    }
}
