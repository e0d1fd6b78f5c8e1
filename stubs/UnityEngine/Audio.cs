// Part of the stand-in for the Unity engine (not rebuilt): audio components that play nothing but keep their state.
namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        public float length { get; internal set; }
    }

    public sealed class AudioSource : Behaviour
    {
        [SerializeField] AudioClip m_Clip;
        [SerializeField] float m_Volume = 1f;
        [SerializeField] bool m_Loop;
        [SerializeField] bool m_PlayOnAwake = true;
        [SerializeField] float m_MinDistance = 1f;
        [SerializeField] float m_MaxDistance = 500f;

        public AudioClip clip { get { return m_Clip; } set { m_Clip = value; } }
        public float volume { get { return m_Volume; } set { m_Volume = Mathf.Clamp(value, 0f, 1f); } }
        public bool loop { get { return m_Loop; } set { m_Loop = value; } }
        public bool playOnAwake { get { return m_PlayOnAwake; } set { m_PlayOnAwake = value; } }
        public float minDistance { get { return m_MinDistance; } set { m_MinDistance = value; } }
        public float maxDistance { get { return m_MaxDistance; } set { m_MaxDistance = value; } }
        // True from Play() until Stop() or Pause(): nothing is heard, so a sound never runs out by itself.
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        public void Pause() { isPlaying = false; }
    }

    public sealed class AudioListener : Behaviour { }
}
