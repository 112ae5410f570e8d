// Stand-in for the Unity engine's audio: AudioSource records what it plays; a clip "plays" for its length in simulated time.
using System.Collections.Generic;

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
        // Every clip given to Play() or PlayOneShot(), in order.
        public readonly List<AudioClip> Played = new List<AudioClip>();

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
            Played.Add(clip);
            looping = loop;
            playingUntil = System.Math.Max(playingUntil, Engine.realTime + clip.length);
        }

        public void PlayOneShot(AudioClip clip)
        {
            PlayOneShot(clip, 1f);
        }

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            if (clip == null)
            {
                Debug.LogError("PlayOneShot was called with a null AudioClip.");
                return;
            }
            Played.Add(clip);
            playingUntil = System.Math.Max(playingUntil, Engine.realTime + clip.length);
        }

        public void Stop()
        {
            looping = false;
            playingUntil = 0.0;
        }
    }
}
