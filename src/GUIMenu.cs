/*
 * Draws immediate-mode buttons at the screen's left edge: one resets stored values through
 * ProviderValue, and, while ShowOther is set, two more add gold and call OpnNLvlPlus.
 */
using UnityEngine;


public  class  GUIMenu : MonoBehaviour
{

    public bool ShowOther = true;

    void Start () {
       
    }
	
	private void OnGUI()
    {
        if(GUI.Button(new Rect(0,250,75,45),"Reset"))
         ProviderValue.SetDefaultalues();
        if (ShowOther)
        {
            if (GUI.Button(new Rect(0, 300, 75, 45), "Plus"))   
            ProviderValue.PlusGold(1000);
            if (GUI.Button(new Rect(0, 350, 75, 45), "Lvl"))       
            ProviderValue.OpnNLvlPlus();
            
        }
    }

}
