/*
 * Shows the player's resource counts from ProviderValue and plays queued reward animations that
 * count a text up to its new total. AddRes only queues an action, and NextTask runs and removes
 * the first one. Each animation calls NextTask when done, so once something calls NextTask to
 * begin, queued rewards play one at a time. The animation reads the stored total when it starts,
 * so the amount must already be added in ProviderValue.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ResVisablerVLmenu : MonoBehaviour {

    public Text Res1text;
    public Text Res2text;
    public Text ResCtext;
    public Text ResEtext;
    public Text TimeToEnerText;

    public Text CountRewardText;

    public GameObject RewVisPAnel;
    public Image RewResImg;
    public Animator RewCountPanelAnim;

    public Sprite res1Sp;
    public Sprite res2Sp;
    public Sprite resCSp;
    public Sprite resESp;

    Animator RewTextA;
    Animator Res1A;
    Animator Res2A;
    Animator ResCA;
    Animator ResEA;

    public enum resType
    {
        res1,
        res2,
        resC,
        resE
    }

    /// <summary>
    /// Pending reward animations, run in first-in first-out order by NextTask.
    /// </summary>
    private List<System.Action> tasks = new List<System.Action>();

    // Use this for initialization
    void Start ()
    {
        tasks = new List<System.Action>();
        if (RewVisPAnel)
        {
            RewVisPAnel.SetActive(false);
        }

        InitResValues();
        SetAmimators();

    }

    public void NextTask ()
    {
        if (tasks.Count > 0)
        {
            StopCoroutine("AddRes");
            tasks[0] ();
            tasks.RemoveAt(0);
        }
    }

    /// <summary>
    /// Energy is shown against energyDefaultValue, for example 7/20.
    /// </summary>
    public void InitResValues()
    {
        Res1text.text = ProviderValue.GetRes1().ToString();
        Res2text.text = ProviderValue.GetRes2().ToString();
        ResCtext.text = ProviderValue.GetCryst().ToString();
        ResEtext.text = ProviderValue.GetEnergy().ToString() + "/" + ProviderValue.energyDefaultValue.ToString();
    }

    /// <summary>
    /// Each Text must carry an Animator component; only RewTextA is null-checked before use.
    /// </summary>
    void SetAmimators()
    {
        Res1A = Res1text.GetComponent<Animator>();
        Res2A = Res2text.GetComponent<Animator>();
        ResCA = ResCtext.GetComponent<Animator>();
        ResEA = ResEtext.GetComponent<Animator>();

        RewTextA = CountRewardText.GetComponent<Animator>();
    }

    /// <summary>
    /// Zero or negative amounts are dropped. The stored total is read when the queued action runs,
    /// not when it is queued.
    /// </summary>
    public void AddRes (resType type, int count)
    {
        if (count <= 0)
            return;

        System.Action action = null;

        switch (type)
        {
            case resType.res1:
                action = () =>
                {
                    StartCoroutine(AddRes( count, res1Sp, Res1text, Res1A, ProviderValue.GetRes1()));
                };
                break;
            case resType.res2:
                action = () =>
                {
                    StartCoroutine(AddRes(count, res2Sp, Res2text, Res2A, ProviderValue.GetRes2()));
                };
                break;
            case resType.resC:
                action = () =>
                {
                    StartCoroutine(AddRes(count, resCSp, ResCtext, ResCA, ProviderValue.GetCryst()));
                };
                break;
            case resType.resE:
                action = () =>
                {
                    StartCoroutine(AddRes(count, resESp, ResEtext, ResEA, ProviderValue.GetEnergy(), "/" + ProviderValue.energyDefaultValue.ToString()));
                };
                break;
        }

        if (action != null)
            tasks.Add(action);
    }

    IEnumerator AddRes(int count, Sprite resImg, Text resText, Animator textAnimator, int baseResValue, string addToText = "")
    {
        RewResImg.sprite = resImg;
        CountRewardText.text = "+0";
        RewVisPAnel.SetActive(true);
        RewCountPanelAnim.SetTrigger("Start");

        int resValue = 0;
        // Trace: count 35 gives 3 per step over 10 steps, so the text climbs to +30 before the
        // final line sets the exact total. Count 7 gives 1 per step over 7 steps.
        int resPerFrame = count > 10 ? Mathf.FloorToInt((float)(count / 10)) : 1;
        int loopFrames = resPerFrame > 1 ? 10 : count;
        // Starting point of the count-up: the total before this reward.
        int baseTextValue = baseResValue - count;

        yield return new WaitForSeconds(0.2f);
        for (int i = 0; i < loopFrames; i++)
        {

            resValue += resPerFrame;
            resText.text = baseTextValue + resValue + addToText;
            CountRewardText.text = "+" + resValue;
            textAnimator.SetTrigger("Add");
            if (RewTextA != null)
            {
                RewTextA.SetTrigger("Add");
            }
            yield return new WaitForSeconds(0.10f);
        }
        resText.text = baseResValue + addToText;

        RewCountPanelAnim.SetTrigger("End");
        yield return new WaitForSeconds(1f);

        RewVisPAnel.SetActive(false);

        // Starts the next queued reward, if any.
        NextTask();
    }
}
