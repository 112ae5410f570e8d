/*
 * Runs a one-time hint sequence. OnEnable destroys the object if the PlayerPrefs flag
 * TreeTutorialIsShown is 1, and otherwise hides every hint. Start shows the back plate and hint 1
 * only when the opened level is showTreeTutorialAfterLvl + 1. Hints are numbered from 1 into the
 * hints array, and asking for a number beyond the array calls Complete. Complete sets the flag,
 * saves and uploads, and destroys the object. Back plate fades run one at a time, tracked in
 * backPlateFader.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// подсказки для прозрачной логики, прозрачного обучения игре
/// </summary>
public class TutorialsManager : MonoBehaviour
{
    public Image backPlate;
    public GameObject[] hints;
    /// <summary>
    /// Static, so other code can read it without a reference. It is reset to false on every
    /// OnEnable.
    /// </summary>
    public static bool isShown;

    private int activeHint;
    private Coroutine backPlateFader;

    public int showTreeTutorialAfterLvl = 5;
    
    void OnEnable()
    {
        isShown = false;
        if (PlayerPrefs.GetInt("TreeTutorialIsShown", 0) == 1)
        {
            Destroy(gameObject);
            return;
        }

        foreach (var hint in hints)
            hint.SetActive(false);
    }

    void Start()
    {
        // With the default of 5, the sequence starts only on level 6.
        if (ProviderValue.GetOpnLvl() == showTreeTutorialAfterLvl + 1)
        {
            ShowBackPlate();
            ShowHint(1);
            isShown = true;
        }
    }

    #region BackPlate
    public void HideBackPlate()
    {
        if (backPlateFader != null) StopCoroutine(backPlateFader);
        // Stopping the running fade first keeps two fades from writing the colour at the same
        // time.
        backPlateFader = StartCoroutine(BackPlateFader(0));
    }
    public void ShowBackPlate()
    {
        backPlate.gameObject.SetActive(true);
        if (backPlateFader != null) StopCoroutine(backPlateFader);
        backPlateFader = StartCoroutine(BackPlateFader(0.5f));
    }

    public void DisableBackPlate()
    {
        if (backPlateFader != null) StopCoroutine(backPlateFader);
        backPlateFader = StartCoroutine(BackPlateFader(0, 1f, () =>
        {
            StopCoroutine("BackPlateFader");
            backPlate.gameObject.SetActive(false);
        }));
    }
    IEnumerator BackPlateFader(float alpha, float duration = 1f, System.Action callback = null)
    {
        float elapsedTime = 0f;

        Color startColor = backPlate.color;
        Color targetColor = startColor;
        targetColor.a = alpha;

        while (elapsedTime < duration)
        {
            elapsedTime += Time.deltaTime;
            // Interpolates from the colour at the start of the fade. Going from alpha 1 to 0.5
            // over 1 s gives 0.75 halfway through.
            backPlate.color = Color.Lerp(startColor, targetColor, elapsedTime / duration);
            yield return null;
        }

        callback?.Invoke();
    }
    #endregion
    #region ShowAndDisableHints

    public void ShowHint(int hintNumber)
    {
        // With three hints, ShowHint(4) ends the tutorial instead of indexing past the array.
        if (hints.Length < hintNumber)
        {
            Complete();
            return;
        }

        activeHint = hintNumber;
        hints[hintNumber - 1].SetActive(true);
    }

    public void HideHint(bool showNext)
    {
        if (hints.Length < activeHint) return;

        var hintGO = hints[activeHint - 1];

        var anim = hintGO.GetComponent<Animation>();
        if (anim != null)
        {
            var animationName = anim.clip.name;
            var clipLength = anim[animationName].length;

            // Negative speed with the time set to the clip's end plays the show animation
            // backwards as a hide.
            anim[animationName].speed = -1;
            anim[animationName].time = clipLength;

            anim.Play(animationName);

            Helpers.WaitAndCall(this, clipLength, () =>
            {                
                // activeHint is read when the callback runs, after the clip has finished.
                if (showNext)
                    ShowHint(activeHint + 1);

                hintGO.SetActive(false);
            });
        }
        else
        {
            hintGO.SetActive(false);
        }
    }

    public void OnClickLastButton()
    {
        // Delays Complete by 1 s, invoked by method name.
        Invoke("Complete", 1);
    }
    #endregion

    void Complete()
    {
        isShown = false;

        foreach (var hint in hints)
            hint.gameObject.SetActive(false);

        PlayerPrefs.SetInt("TreeTutorialIsShown", 1);
        
        Client.Instance.SaveAndUpload(null, false);
        Destroy(gameObject);
    }
}
