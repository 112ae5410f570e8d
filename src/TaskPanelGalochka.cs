/*
 * Plays a one-time checkmark reveal. The coroutine hides the text object, enables the image and
 * grows its fill each frame. Any later run only waits one frame.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
public class TaskPanelGalochka : MonoBehaviour
{
    public Image galochka;

    public GameObject text;
    bool allready;
    public IEnumerator EnableGalochka()
    {
        if (!allready)
        {
            allready = true;
            yield return null;
            text.SetActive(false);
            galochka.enabled = true;
            float i = 0;
            // The fill goes up by 0.05 per frame from 0, so it reaches 1 after about twenty
            // frames.
            while (i < 1)
            {
                i += 0.05f;
                galochka.fillAmount = i;
                yield return null;
            }

        }
        else
        {
            yield return null;
        }

    }
}
