// Stand-in for Unity's audio (AudioSource, AudioClip, AudioListener): no sound is made; a source keeps
// its clip, volume, mute and loop, and plays for the clip's length in unscaled time (or until stopped).
namespace UnityEngine
{
    public class AudioClip : Object
    {
        // No sound data here: every clip lasts one second.
        public float length { get { return 1f; } }
    }

    public class AudioListener : Behaviour { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool mute;
        public bool loop;
        float m_Volume = 1f;
        public float volume { get { return m_Volume; } set { m_Volume = Mathf.Clamp01(value); } }

        bool playing, paused;
        float startedAt, pausedAt;

        public bool isPlaying
        {
            get { return playing && !paused && (loop || Time.unscaledTime - startedAt < clip.length); }
        }

        public void Play()
        {
            playing = clip != null;
            paused = false;
            startedAt = Time.unscaledTime;
        }

        public void Stop() { playing = paused = false; }

        public void Pause()
        {
            if (!isPlaying) return;
            paused = true;
            pausedAt = Time.unscaledTime;
        }

        public void UnPause()
        {
            if (!paused) return;
            paused = false;
            startedAt += Time.unscaledTime - pausedAt;
        }
    }
}
