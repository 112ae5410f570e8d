/*
 * Plays clips for game events, each through a fixed AudioSource: MainCource for most gameplay
 * sounds, EnemySource for enemy reactions, UiSource for panels and SpinSource for the spin sound.
 * IsNowPlayed is a shared index that SelectBtnAudio steps up or down through the select-clip
 * arrays and that CanselSelectFruit resets to zero. The win and lose clips mute FonSource until
 * MainCource stops playing, then set its mute back to the stored music setting from ProviderValue.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AudioControl : MonoBehaviour
{
    public AudioSource MainCource, UiSource, UiSourcePanel, FonSource, SpinSource, EnemySource;

    public AudioClip[] FruitSelectAudio = new AudioClip[0];

    public AudioClip[] MushromSelectAudio = new AudioClip[0];

    public AudioClip[] MeowAudio = new AudioClip[0];

    public AudioClip[] EnemyAngryAfterDamage = new AudioClip[0];

    public AudioClip[] OpnPanleSounds = new AudioClip[0];

    public AudioClip HideTaskClip, EnemyGetDamageClip, EndSelected, KlikInEnemySound, DieEnemy, KlikForBtnSound,
                     WinAudio, LouseAudio, ChydikiWalk, EnemyGetPowerHeal, CrystallCollectAudio, OpenPrestartPanel, 
                     BrokeStump, Spinn, GetSpinnRevard;

    /// <summary>
    /// SelectBtnAudio keeps this index between 0 and FruitSelectAudio.Length - 1.
    /// </summary>
    public int IsNowPlayed;

    /// <summary>
    /// The index is decremented before playing and incremented after. Starting at 0, two selections
    /// play clips 0 and 1 and leave the index at 2. A deselection then steps back to 1 and replays
    /// clip 1, the clip of the last selection.
    /// </summary>
    public void SelectBtnAudio(bool plus, bool FruitOrMushrom)
    {
        if (!plus)
            if (IsNowPlayed > 0)
                IsNowPlayed--;

        // Both arrays share the index, and its upper bound comes from FruitSelectAudio, so
        // MushromSelectAudio needs at least as many clips.
        if (FruitOrMushrom)
            MainCource.PlayOneShot(FruitSelectAudio[IsNowPlayed]);
        else
            MainCource.PlayOneShot(MushromSelectAudio[IsNowPlayed]);

        if (plus)
            if (IsNowPlayed < FruitSelectAudio.Length - 1)
                IsNowPlayed++;
    }
    public void PlayStumpBrokeSound()
    { MainCource.PlayOneShot(BrokeStump, 0.1f); }
    public void OpnPrestartPanel()
    { UiSource.PlayOneShot(OpenPrestartPanel); }

    public void CanselSelectFruit(bool PlaySound)
    {
        IsNowPlayed = 0;
        if (PlaySound)
            MainCource.PlayOneShot(EndSelected);
    }

    public void EnemyGetDamage()
    {
        EnemySource.PlayOneShot(EnemyGetDamageClip);
    }

    public void HideTask()
    {
        MainCource.PlayOneShot(HideTaskClip);
    }

    public void ClikInChydik()
    {
        // The integer Range excludes its upper bound, so this picks 0, 1 or 2, and MeowAudio needs
        // at least three clips.
        var radnSound = Random.Range(0, 3);
        MainCource.PlayOneShot(MeowAudio[radnSound]);
    }

    public void EnemyDontLikeGetDamage()
    {
        // Same 0 to 2 pick as ClikInChydik, so EnemyAngryAfterDamage needs at least three clips.
        var radnSound = Random.Range(0, 3);
        EnemySource.PlayOneShot(EnemyAngryAfterDamage[radnSound]);
    }

    public void PlyEnemyDieSound()
    {
        EnemySource.PlayOneShot(DieEnemy);
    }

    public void ClikInEnemy()
    {
        EnemySource.PlayOneShot(KlikInEnemySound);
    }    

    public void ChydikiGoToNextLocation()
    {
        MainCource.PlayOneShot(ChydikiWalk);
    }

    public void EnemyGetPowerSound()
    {
        EnemySource.PlayOneShot(EnemyGetPowerHeal);
    }

    public void CollectCrystal()
    {
        MainCource.PlayOneShot(CrystallCollectAudio);
    }

    public void KlikForBtn()
    { }

    public void OpnPanel()
    {
        // The check is on UiSourcePanel while the sound goes to UiSource; it also uses element 1,
        // so OpnPanleSounds needs at least two clips.
        if (UiSourcePanel)
            if (!ProviderValue.SoundIsMuted())
                UiSource.PlayOneShot(OpnPanleSounds[1]);
    }

    public void PlayWinMusic()
    { MainCource.PlayOneShot(WinAudio); StartCoroutine("MuteFonSource", MainCource); }

    public void PlayLouseMusic()
    { MainCource.PlayOneShot(LouseAudio); StartCoroutine("MuteFonSource", MainCource); }

    public IEnumerator MuteFonSource(AudioSource playingSource)
    {
        FonSource.mute = true;
        // The first isPlaying check happens one frame after the clip was started.
        yield return null;
        while (playingSource.isPlaying)
        {
            yield return null;
        }
        // The mute is restored from the stored setting rather than cleared, so music the player
        // had muted stays muted.
        FonSource.mute = ProviderValue.MusicIsMuted();
    }

    public void SpinSourceEnabled(bool getReward)
    {
        if (getReward)
        {
            // Stop ends the looping spin clip, and loop is turned off before the reward plays as a
            // one-shot.
            SpinSource.Stop();
            SpinSource.loop = false;
            SpinSource.PlayOneShot(GetSpinnRevard);
        }
        else
        {
            // The spin clip loops until a later call with getReward stops it.
            SpinSource.clip = Spinn;
            SpinSource.loop = true;
            SpinSource.Play();
        }
    }
}
