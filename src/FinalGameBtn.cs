/*
 * One level-select button: SetAccess shows it open or locked, SetActived toggles its selection
 * marker, and LeveIsNotValid covers it with a blocker and a localized notice.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
public class FinalGameBtn : MonoBehaviour 
{
    public Image MyImg;
    public Button MyBtn;
    public Text MyText;
    public Sprite LvlIsOpnSprite;
    public Sprite LvlIsSlosedSprite;
    public GameObject LvlIsSelectedGo;
    /// <summary>
    /// Locking disables the Button, the EventTrigger and the label together, so the object must
    /// carry an EventTrigger component.
    /// </summary>
    public void SetAccess(bool openned)
    {
        if (openned)
        {
            MyImg.sprite = LvlIsOpnSprite;
        }
        else
        {
            MyImg.sprite = LvlIsSlosedSprite;
        }
        MyBtn.enabled = openned;
        gameObject.GetComponent<EventTrigger>().enabled = openned;
        MyText.enabled = openned;
    }
    public void SetActived(bool isActived)
    {
        LvlIsSelectedGo.SetActive(isActived);
    }
    /// <summary>
    /// Spawns the BlockLevelBtn prefab over the button and stops its EventTrigger, then opens a
    /// Soon window as a child whose first Text gets the localized AtName84 entry.
    /// </summary>
    public void LeveIsNotValid()
    {
        GameObject blocker = (GameObject)Instantiate(Resources.Load("BlockLevelBtn"), Vector3.zero, Quaternion.identity);
        blocker.transform.SetParent(gameObject.transform, false);
        blocker.transform.position = gameObject.transform.position;
        gameObject.GetComponent<EventTrigger>().enabled = false;
        Debug.Log("I start spawn wintdow");
        GameObject soonWindow = (GameObject)Instantiate(Resources.Load("Soon"), Vector3.zero, Quaternion.identity);
        soonWindow.transform.SetParent(transform, false);
        soonWindow.GetComponentInChildren<Text>().text = LocalizationReedSerialization.GetNeedTextToUI("AtName84");
    }
}
