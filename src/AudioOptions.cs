/*
 * Applies the stored sound and music mute settings from ProviderValue to the assigned
 * AudioSources, and shows the two marker objects when the matching setting is muted. FakeStart
 * does this work; it runs at Start and again after DisableSounds or DisableMusic change the stored
 * setting.
 */
using UnityEngine;

public class AudioOptions : MonoBehaviour
{
    public AudioListener myLisener;

    public AudioSource mySource;

    public AudioSource[] soundSources;

    public AudioSource myMusicSource;

    public GameObject KrestiaAudio, KrestikMusic;

    void Start ()
    {
        FakeStart();
    }

    public void FakeStart()
    {
        bool soundMuted = ProviderValue.SoundIsMuted();

        if (soundSources != null && soundSources.Length > 0)
        {
            foreach (var s in soundSources)
            {
                // Every element must be assigned, or this throws.
                s.mute = soundMuted;
            }
        }
        if (mySource)
        {
            mySource.mute = soundMuted;
        }
        if (myMusicSource)
        {
            myMusicSource.mute = ProviderValue.MusicIsMuted();
        }
        // The markers are updated only when both are assigned.
        if (KrestiaAudio && KrestikMusic)
        {
            KrestiaAudio.SetActive(ProviderValue.SoundIsMuted());
            KrestikMusic.SetActive(ProviderValue.MusicIsMuted());
        }
    }

    public void DisableSounds()
    {
        // ProviderValue updates the stored setting first, so FakeStart reads the new value.
        ProviderValue.SetAnableSound();
        FakeStart();
    }
    public void DisableMusic()
    {
        ProviderValue.SetAnableMusic();
        FakeStart();
    }
}
