/*
 * Shows a loading screen that rotates random localized hints and fills a progress bar while the
 * scene named in ProviderValue.LevelToLoad loads in the background. The new scene is activated
 * only once Client.inited is set.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;

public class Loader : MonoBehaviour
{
    public Text HintText;
    public Text infoString;
    public Image BarProgress;

    /// <summary>
    /// асинхронная загрузка
    /// </summary>
    AsyncOperation async;

    // Use this for initialization
    void Start()
    {
        StopAllCoroutines();
        StartCoroutine(HintTextIenum());
        StartCoroutine(LoadScreen());
    }

    IEnumerator HintTextIenum()
    {
        float delay = 4.5f;
        // Starting at the full delay makes the first hint appear on the first pass.
        float elapsed = delay;

        while (!Client.langInited)
        {
            yield return null;
        }

        while (true)
        {
            if (elapsed >= delay)
            {
                elapsed = 0;
                // Random.Range with ints excludes the maximum, so the keys run from AtName47 to
                // AtName57.
                HintText.text = LocalizationReedSerialization.GetNeedTextToUI("AtName" + Random.Range(47, 58));
            }
            else
            {
                elapsed += Time.deltaTime;
            }
            yield return new WaitForEndOfFrame();
        }
    }


    IEnumerator LoadScreen()
    {
        async = SceneManager.LoadSceneAsync(ProviderValue.LevelToLoad);
        async.allowSceneActivation = false;

        while (!async.isDone)
        {
            // While activation is disallowed, Unity stops progress at 0.9. Dividing by 0.9 maps
            // that to a full bar, and the break avoids waiting for an isDone that would not come.
            BarProgress.fillAmount = (async.progress / 0.9f);

            if (async.progress >= 0.9f)
                break;
            yield return null;
        }

        while (!Client.inited)
        {
            yield return null;
        }

        yield return new WaitForSeconds(1f);
        async.allowSceneActivation = true;
    }
}
