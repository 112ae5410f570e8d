using UnityEngine;

/// <summary>
/// Applies stored sound and music settings to the sources and toggles.
/// </summary>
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
        // A true stored value mutes the sources, so here the flag means muted rather than enabled.
        bool soundAnable = ProviderValue.SoundIsAnable();

        if (soundSources != null && soundSources.Length > 0)
        {
            foreach (var s in soundSources)
            {
                s.mute = soundAnable;
            }
        }
        if (mySource)
        {
            mySource.mute = soundAnable;
        }
        if (myMusicSource)
        {
            myMusicSource.mute = ProviderValue.MusicIsAnable();
        }
        // Both toggles must be assigned or neither is updated.
        if (KrestiaAudio && KrestikMusic)
        {
            KrestiaAudio.SetActive(ProviderValue.SoundIsAnable());
            KrestikMusic.SetActive(ProviderValue.MusicIsAnable());
        }
    }

    /// <summary>
    /// Flips the stored setting and then reapplies everything through FakeStart.
    /// </summary>
    public void DisableSounds()
    {
        ProviderValue.SetAnableSound();
        FakeStart();
    }
    public void DisableMusic()
    {
        ProviderValue.SetAnableMusic();
        FakeStart();
    }
}
