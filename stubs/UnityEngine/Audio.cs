// Stand-in for the Unity engine's audio: a clip "plays" for its length in simulated time.
namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        // Seconds a play lasts (1 s for a blank clip).
        public float length { get; set; } = 1f;
    }

    public sealed class AudioListener : Behaviour
    {
    }

    public sealed class AudioSource : Behaviour
    {
        double playingUntil;
        bool looping;

        public AudioClip clip { get; set; }

        public bool loop { get; set; }

        public bool mute { get; set; }

        public bool isPlaying
        {
            get { return looping || Engine.realTime < playingUntil - 1e-9; }
        }

        public void Play()
        {
            if (clip == null)
            {
                return;
            }
            looping = loop;
            playingUntil = System.Math.Max(playingUntil, Engine.realTime + clip.length);
        }

        public void PlayOneShot(AudioClip clip)
        {
            PlayOneShot(clip, 1f);
        }

        /// <summary>
        /// volumeScale has no effect here; Unity scales the shot's volume by it.
        /// </summary>
        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            if (clip == null)
            {
                Debug.LogError("PlayOneShot was called with a null AudioClip.");
                return;
            }
            playingUntil = System.Math.Max(playingUntil, Engine.realTime + clip.length);
        }

        public void Stop()
        {
            looping = false;
            playingUntil = 0.0;
        }
    }
}
