/*
 * Main-menu camera component that starts Unity Ads, may open a rate-the-game popup, keeps the list
 * of level buttons that NumberBtnTxt registers, and relays ads, offline notices and language
 * changes. A rewarded ad is requested through VideoRevard.ShowReclam, which calls ShowReclam here.
 * When the ad stops showing, VideoEndShow on the sibling VideoRevard grants the spin.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using com.adjust.sdk;
[RequireComponent(typeof(VideoRevard))]
public class Cam : MonoBehaviour 
{
    public GameObject NoInternetConnectionPanel;
    public VideoRevard revMainMenu;
    public List<FinalGameBtn> MyBtns = new List<FinalGameBtn>();
    public LocalizationUI myLocalizator;
    void Start ()
    {
        // Ads are set up only on supported platforms outside the editor, and revMainMenu is filled
        // here only in that case; otherwise it depends on VideoRevard.Start assigning itself.
        if (Advertisement.isSupported && !Application.isEditor)
        {
            if (revMainMenu == null)
            {
                revMainMenu = GetComponent<VideoRevard>();
            }

            if (!Advertisement.isInitialized)
            {
                Advertisement.Initialize(ProviderValue.getIdGame);
            }

            if (ProviderValue.ShowProposToVoteGame())
            {
                GameObject PoperGame = (GameObject)Instantiate(Resources.Load("RateApp"), Vector3.zero, Quaternion.identity);
                // Passing false for worldPositionStays keeps the prefab's own UI layout under the
                // object tagged Canvas.
                PoperGame.transform.SetParent(GameObject.FindWithTag("Canvas").GetComponent<Transform>(), false);
            }
        }
       
    }

    public int GetNumber()
    {
        return MyBtns.Count;
    }
    public void AddToArray(FinalGameBtn btn)
    {
        MyBtns.Add(btn);
    }

    public bool IsReady()
    {
        return Advertisement.IsReady();
    }
    public void ShowReclam()
    {
        StartCoroutine(ShowAdAndWait());
    }
    IEnumerator ShowAdAndWait()
    {
        if (Advertisement.isSupported)
        {
            Advertisement.Show();
        }
        else
        {
            Debug.Log("Support: "+Advertisement.isSupported+" Ready: "+Advertisement.IsReady());
        }
        // Polls each frame until the ad closes; VideoEndShow runs after this loop even when Show
        // was skipped.
        while (UnityEngine.Advertisements.Advertisement.isShowing)
        {
            yield return null;
        }
        revMainMenu.VideoEndShow();
    }
    public void NoConnection()
    {
        StartCoroutine(NoInternetConnection());
    }
    IEnumerator NoInternetConnection()
    {
        yield return null;
        
        NoInternetConnectionPanel.SetActive(true);
        yield return new WaitForSeconds(2f);
        NoInternetConnectionPanel.SetActive(false);
    }

    public void ChangeLanguage(int newId)
    {
        ProviderValue.LanguageId = newId;
        myLocalizator.ChangeText();
    }
}
