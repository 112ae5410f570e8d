/*
 * Shows a panel that animates a gain of Res2 and credits it. The panel first shows the current
 * amount and "+count". After 0.2 s the Move trigger fires, and after 2 s more Add fires and the
 * amount is credited. The text is refreshed on the next frame, and the panel hides after 0.75 s.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class GameFieldResourseVisabler : MonoBehaviour {

    public GameObject PanelResGo;
    public Animator PanelResAnimator,ResMoveAnimator;
    public Text CountRes2;
    public Text CountPlusRes2;

    public void InrageAngry(int count)
    {
        StartCoroutine(MoveBedRes(count));
    }
    
  IEnumerator MoveBedRes(int count)
    {
        CountRes2.text = "" + ProviderValue.GetRes2();
        CountPlusRes2.text = "+"+count;
        PanelResGo.SetActive(true);
        yield return new WaitForSeconds(0.2f);
        ResMoveAnimator.SetTrigger("Move");
        yield return new WaitForSeconds(2);
        PanelResAnimator.SetTrigger("Add");
        // The credit happens only here, so stopping the coroutine earlier means the amount is
        // never added.
        ProviderValue.PlusRes2(count);
        yield return null;
        CountRes2.text = "" + ProviderValue.GetRes2();
        yield return new WaitForSeconds(0.75f);
        PanelResGo.SetActive(false);
    }
}
