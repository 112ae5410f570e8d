/*
 * Drives five Animators (four colored characters and a bed) by firing named triggers, first
 * clearing that Animator's other triggers so a stale one cannot cause an extra transition. Each
 * State method takes one flag per Animator and skips any Animator that is unassigned or not
 * flagged. WalkState moves all four colored Animators together and plays the walk sound through
 * AudioControl, or else sends all five to Idle. The four Pong flags are stored by SetPongs and
 * read back per color by Askpong. SetBedDeadTrigger fires Dead on a given object and destroys that
 * object five seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AnimatorController : MonoBehaviour
{
    // Animators
    public Animator RedAnim, BlueAnim, GreenAnim, YellowAnim, BedAnim;
    [SerializeField] private AudioControl myAudioController;

    public bool RedPong, BluePong, GreenPong, YellowPong;

    /// <summary>
    /// These strings must match the trigger parameter names in the Animator controllers; a
    /// misspelled name fires nothing.
    /// </summary>
    private readonly string Idle = "Idle";
    private readonly string Stand = "Stand";
    private readonly string Walk = "Walk";
    private readonly string Attack = "Attack";
    private readonly string Dead = "Dead";
    private readonly string Damage = "Damage";

    public void SetPongs(bool red, bool blue, bool green, bool yellow)
    {
        RedPong = red;
        BluePong = blue;
        GreenPong = green;
        YellowPong = yellow;
    }

    /// <summary>
    /// Any color other than the four listed, such as crystal or blackBed, falls through and returns
    /// false.
    /// </summary>
    public bool Askpong(ColorBtn AskColor)
    {
        switch (AskColor)
        {
            case ColorBtn.red:
                return RedPong;

            case ColorBtn.blue:
                return BluePong;

            case ColorBtn.green:
                return GreenPong;

            case ColorBtn.yellow:
                return YellowPong;
        }
        return false;
    }


    /// <summary>
    /// Parameter order is red, green, yellow, blue, which differs from SetPongs (red, blue, green,
    /// yellow), so positional calls must follow each signature.
    /// </summary>
    public void StandState(bool red, bool green, bool yellow, bool blue, bool bed)
    {
        if (RedAnim && red) { ResetTriggers(RedAnim); RedAnim.SetTrigger(Stand); }
        if (GreenAnim && green) { ResetTriggers(GreenAnim); GreenAnim.SetTrigger(Stand); }
        if (YellowAnim && yellow) { ResetTriggers(YellowAnim); YellowAnim.SetTrigger(Stand); }
        if (BlueAnim && blue) { ResetTriggers(BlueAnim); BlueAnim.SetTrigger(Stand); }
        if (BedAnim && bed) { ResetBedTriggers(BedAnim); BedAnim.SetTrigger(Stand); }
    }
    public void AttackState(bool red, bool green, bool yellow, bool blue, bool bed)
    {
        if (RedAnim && red) { ResetTriggers(RedAnim); RedAnim.SetTrigger(Attack); }
        if (GreenAnim && green) { ResetTriggers(GreenAnim); GreenAnim.SetTrigger(Attack); }
        if (YellowAnim && yellow) { ResetTriggers(YellowAnim); YellowAnim.SetTrigger(Attack); }
        if (BlueAnim && blue) { ResetTriggers(BlueAnim); BlueAnim.SetTrigger(Attack); }
        // The bed receives Idle here rather than Attack, the same trigger SetBedAttack sends.
        if (BedAnim && bed) { ResetBedTriggers(BedAnim); BedAnim.SetTrigger(Idle); }
    }
    public void IdleState(bool red, bool green, bool yellow, bool blue, bool bed)
    {
        if (RedAnim && red) { ResetTriggers(RedAnim); RedAnim.SetTrigger(Idle); }
        if (GreenAnim && green) { ResetTriggers(GreenAnim); GreenAnim.SetTrigger(Idle); }
        if (YellowAnim && yellow) { ResetTriggers(YellowAnim); YellowAnim.SetTrigger(Idle); }
        if (BlueAnim && blue) { ResetTriggers(BlueAnim); BlueAnim.SetTrigger(Idle); }
        if (BedAnim && bed) { ResetBedTriggers(BedAnim); BedAnim.SetTrigger(Idle); }
    }

    public void WalkState(bool go)
    {
        if (go)
        {
            // The walk sound plays once per call, even when none of the Animators below is
            // assigned.
            myAudioController.ChydikiGoToNextLocation();
            if (RedAnim) { ResetTriggers(RedAnim); RedAnim.SetTrigger(Walk); }
            if (GreenAnim) { ResetTriggers(GreenAnim); GreenAnim.SetTrigger(Walk); }
            if (YellowAnim) { ResetTriggers(YellowAnim); YellowAnim.SetTrigger(Walk); }
            if (BlueAnim) { ResetTriggers(BlueAnim); BlueAnim.SetTrigger(Walk); }
        }
        else
        {
            IdleState(true, true, true, true, true);
        }
    }

    public void BedDealDamage()
    {
        // Damage is set without resetting the other bed triggers; the next ResetBedTriggers call
        // clears it if it is still pending.
        if (BedAnim) { BedAnim.SetTrigger(Damage); }
    }
    public void SetBedAttack()
    {
        if (BedAnim) { ResetBedTriggers(BedAnim); BedAnim.SetTrigger(Idle); }
    }

    public void SetBedDeadTrigger(GameObject Mob)
    {
        // Mob needs an Animator component; GetComponent returns null otherwise and the reset call
        // throws.
        ResetBedTriggers(Mob.GetComponent<Animator>());
        // The coroutine runs on this component, so if this GameObject is deactivated or destroyed
        // within the five seconds, Mob is never destroyed.
        StartCoroutine("DealeyDead", Mob);
    }

    IEnumerator DealeyDead(GameObject Mob)
    {
        Mob.GetComponent<Animator>().SetTrigger(Dead);
        yield return new WaitForSeconds(5.0f);
        Destroy(Mob);
    }

    /// <summary>
    /// Clears only the four character triggers; Damage and Dead are not used on character Animators
    /// here.
    /// </summary>
    private void ResetTriggers(Animator anim)
    {
        anim.ResetTrigger(Idle);
        anim.ResetTrigger(Walk);
        anim.ResetTrigger(Stand);
        anim.ResetTrigger(Attack);
    }
    /// <summary>
    /// The bed set has no Walk or Attack and adds Dead and Damage.
    /// </summary>
    private void ResetBedTriggers(Animator bAnim)
    {
        bAnim.ResetTrigger(Idle);
        bAnim.ResetTrigger(Stand);
        bAnim.ResetTrigger(Dead);
        bAnim.ResetTrigger(Damage);
    }


}
