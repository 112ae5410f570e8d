/*
 * Runs the watch-an-ad reward wheel. Update shows a countdown until the next video is allowed, and
 * ShowReclam starts an ad through the sibling Cam and sets the next allowed time. Cam calls
 * VideoEndShow when the ad ends, which grants one spin. DoSpin spends that spin, and GetReward
 * maps an angle to one of four resources, credits ProviderValue and shows the win panel.
 * CanGetRevard, getRewardCount and AllreadySpinn together refuse a second spin per ad.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using com.adjust.sdk;
public class VideoRevard : MonoBehaviour 
{
    /// <summary>
    /// True from VideoEndShow until the granted spin is used; while it is true the watch-video
    /// button stays hidden.
    /// </summary>
    bool CanGetRevard;
    public GameObject RewardPanel;
    public GameObject BtnWachVideo;
    public Image spinBtnImg;
    /// <summary>
    /// Set by DoSpin and cleared by GetReward, so a new spin is refused until a result arrives.
    /// </summary>
    bool AllreadySpinn = false;
    public SpinCruve spinnuha;
    /// <summary>
    /// Spins left from the last ad; VideoEndShow sets it to 1 rather than adding to it.
    /// </summary>
    int getRewardCount;
    Cam controller;
    public Text TimeToNexVideo;
    int videoPointComparison;
    public Text WachVideotext;
    public Sprite res1;
    public Sprite res2;
    public Sprite resC;
    public Sprite resE;
    public Image Vinres;
    public Text countVinsRes;
    public GameObject VinresPanel;
    public Animator TextAnumator;
    ResourVisabler Rvis;
    //////
    AdjustEvent AdEvent;
    void Start ()
    {
        controller = GetComponent<Cam>();
        // Registers with Cam so that its ShowAdAndWait can call VideoEndShow.
        controller.revMainMenu = this;
        Rvis = GetComponent<ResourVisabler>();
    }
    void Update()
    {
        // videoPointComparison >= 0 means the cooldown point has passed; ShowReclam reuses videoPointComparison from the last Update.
        videoPointComparison = DateTime.Now.CompareTo(ProviderValue.GetPointTimeToVideo());
        if (videoPointComparison>= 0)
        {
            TimeToNexVideo.text = string.Empty;
            WachVideotext.text = LocalizationReedSerialization.GetNeedTextToUI("AtName20");
        }
        else
        {
            // Before the point the difference is negative, so both parts are negated: 2 minutes 5
            // seconds left reads "2:5".
            TimeSpan diff = DateTime.Now.Subtract(ProviderValue.GetPointTimeToVideo());
            TimeToNexVideo.text = string.Empty +((-diff.Minutes) + ":"+(-diff.Seconds));
            WachVideotext.text = TimeToNexVideo.text;
        }
        // Re-applied every frame, so the watch button is shown whenever no spin is owed.
        BtnWachVideo.SetActive(!CanGetRevard);
    }
    /// <summary>
    /// State resets only when the panel opens; the grey tint marks the spin as unavailable until
    /// VideoEndShow, and a spin still owed keeps the full colour.
    /// </summary>
    public void ShowRewardPanel()
    {
        if (!RewardPanel.activeSelf)
        {
            RewardPanel.SetActive(true);
            BtnWachVideo.SetActive(!CanGetRevard);
            spinBtnImg.color  = CanGetRevard ? Color.white : new Color(0.5f,0.5f,0.5f,0.75f);
            AllreadySpinn = false;
        }
        
       
    }
    public void HidePAnel()
    {
        RewardPanel.SetActive(false);
       
    }
    public void ShowReclam()
    {
        if (ProviderValue.InternetStatus())
        {
            // When online but still in cooldown, or with no ad ready, the call does nothing.
            if (videoPointComparison  >= 0 && controller.IsReady())
            {
                controller.ShowReclam();
                Adjust.trackEvent(new AdjustEvent("YOUR_ADJUST_EVENT_TOKEN"));
                // The next allowed time is set when the ad starts, not when it ends.
                ProviderValue.SetNexDateTimeToVideo();

            }
        }
        else
        {
            controller.NoConnection();
        }
    }
    public void VideoEndShow()
    {
        spinBtnImg.color = Color.white;
        CanGetRevard = true;
        BtnWachVideo.SetActive(!CanGetRevard);
        getRewardCount = 1;
    }
    public void DoSpin()
    {

        // The three guards refuse a spin when no ad was watched, when the spin was already used,
        // or when a result is still pending.
        if (CanGetRevard && getRewardCount > 0 && !AllreadySpinn)
        {
            AllreadySpinn = true;
            getRewardCount--;
            spinnuha.DoSpinn();
            // SpinSourceEnabled gets false here and true again when VinResShow runs.
            GetComponent<AudioControl>().SpinSourceEnabled(false);
            if (getRewardCount <= 0)
            {
                CanGetRevard = false;
            }
        }

    }
    /// <summary>
    /// An unknown res name leaves the previous sprite in place. The count text is cleared and a
    /// frame passes before the panel and the Add animation appear; the panel hides after 0.75
    /// seconds.
    /// </summary>
    IEnumerator VinResShow(int count, string res)
    {
        yield return null;

        GetComponent<AudioControl>().SpinSourceEnabled(true);
         if (res == "Res1")
        {
            Vinres.sprite = res1;
        }
        else if (res == "Res2")
        {
            Vinres.sprite = res2;
        }
        else if (res == "ResC")
        {
            Vinres.sprite = resC;
        }
        else if (res == "ResE")
        {
            Vinres.sprite = resE;
        }
        countVinsRes.text = string.Empty;
        yield return null;
        VinresPanel.SetActive(true);
        TextAnumator.SetTrigger("Add");
        countVinsRes.text = "+" + count.ToString();
        Rvis.ResetValue();
        yield return new WaitForSeconds(0.75f);
        VinresPanel.SetActive(false);
    }
    /// <summary>
    /// Zroot is treated as an angle in degrees by the sector tests, and the first test that matches
    /// decides the reward.
    /// </summary>
    public void GetReward(float Zroot)
    {
        AllreadySpinn = false;
        if (Res1(Zroot))
        {
            // E.g. GetOpnLvl 10: Range(150, 210) then /6 rounded up gives 25 to 35.
            int xMax = Mathf.CeilToInt(ProviderValue.GetOpnLvl() * 11 + 100);
            int xMin = Mathf.CeilToInt(ProviderValue.GetOpnLvl() * 5 + 100);
            int count = Mathf.CeilToInt(UnityEngine.Random.Range(xMin, xMax) / 6f);
            StartCoroutine(VinResShow(count, "Res1"));
            ProviderValue.PlusRes1(count);
        }
        else if (Res2(Zroot))
        {
            // E.g. GetOpnLvl 20: Range(9, 16) then /6 rounded up gives 2 or 3.
            int xMax = Mathf.CeilToInt(ProviderValue.GetOpnLvl()/10*3 + 10);
            int xMin = Mathf.CeilToInt(ProviderValue.GetOpnLvl()/10*2 + 5);
            int count = Mathf.CeilToInt(UnityEngine.Random.Range(xMin, xMax) / 6f);
            StartCoroutine(VinResShow(count, "Res2"));
            ProviderValue.PlusRes2(count);
        }
        else if (ResC(Zroot))
        {
            // Integer Range excludes 45, so this gives 10 to 44.
            int count = UnityEngine.Random.Range(10, 45);
            StartCoroutine(VinResShow(count, "ResC"));
            ProviderValue.PlusCrist(count);
        }
        else if (ResE(Zroot))
        {
            // The ResE sector always pays one gold.
            int count = 1;
            StartCoroutine(VinResShow(count, "ResE"));
            ProviderValue.PlusGold(count);
        }
    }
    /// <summary>
    /// The wheel has twelve 30-degree sectors; Res1 holds the six centred on 0, 60, 120, 180, 240
    /// and 300, with the first wrapping past 360. Bounds are open, so an angle exactly on a border,
    /// such as 15, matches no test and GetReward grants nothing.
    /// </summary>
    bool Res1(float angle)
    {
        if (angle > 345 || angle < 15)
        {
            return true;
        }
        else if (angle > 45 && angle < 75)
        {
            return true;
        }
        else if (angle > 105 && angle < 135)
        {
            return true;
        }
        else if (angle > 165 && angle < 195)
        {
            return true;
        }
        else if (angle > 225 && angle < 255)
        {
            return true;
        }
        else if (angle > 285 && angle < 315)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Res2 covers the four sectors centred on 90, 150, 270 and 330.
    /// </summary>
    bool Res2(float angle)
    {
        if (angle > 75 && angle < 105)
        {
            return true;
        }
        else if (angle > 135 && angle < 165)
        {
            return true;
        }
        else if (angle > 255 && angle < 285)
        {
            return true;
        }
        else if (angle > 315 && angle < 345)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// ResC owns the single sector centred on 30 degrees.
    /// </summary>
    bool ResC(float angle)
    {
        if (angle > 15 && angle < 45)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// ResE owns the single sector centred on 210 degrees.
    /// </summary>
    bool ResE(float angle)
    {
        if (angle > 195 && angle < 225)
        {
            return true;
        }
        return false;
    }
}
