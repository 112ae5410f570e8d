/*
 * Also runs in edit mode. On Awake, a button not marked Allready registers with the main camera's
 * Cam and uses the new list count as its name and label. It then removes this script from the
 * button registered just before it.
 */
using UnityEngine.UI;
using UnityEngine;
[ExecuteInEditMode]
public class NumberBtnTxt : MonoBehaviour 
{
    public bool Allready;
    void Start ()
    {
	}
	void Awake ()
    {
        if (!Allready)
        {
            Camera.main.GetComponent<Cam>().AddToArray(GetComponent<FinalGameBtn>());
            gameObject.name = string.Empty + Camera.main.GetComponent<Cam>().GetNumber();
            GetComponentInChildren<Text>().text = gameObject.name;
        }
        // With only one button the index is -1, which throws, and the empty catch swallows it.
        try
        {

            NumberBtnTxt nT = Camera.main.GetComponent<Cam>().MyBtns[Camera.main.GetComponent<Cam>().GetNumber() - 2].GetComponent<NumberBtnTxt>();
            nT.DestroyThis();
        }
        catch
        {
           
        }
    }
    public void DestroyThis()
    {
        DestroyImmediate(this);
    }
}
