/*
 * Toggles one image between full white and a translucent dark tint, and records the shown state in
 * a public flag that other code reads.
 */
using System.Collections.Generic;using UnityEngine;
using UnityEngine.UI;

public  class  ChydikInThree : MonoBehaviour
{

    public Image myImg;
    private Color hideColor = new Color(0, 0, 0, 0.35f);
    public bool IisActive = false;
    
    public void Show(bool show)
    {
       
        if (!show)
        {
            IisActive = false;                    
            myImg.color = hideColor;
        }
        else
        {
            IisActive = true;      
            myImg.color = Color.white;
        }
    }
}
