/*
 * Replaces each listed UI Text with a localized string, using the text each label had at Awake as
 * its lookup key for GetNeedTextToUI.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class LocalizationUI : MonoBehaviour {

	public List<Text> myTexts = new List<Text>();
	private List<string> myTextString = new List<string>();
	public Text SoonPanelText;


	void Awake(){
			// Iterates a copy so null entries can be removed from myTexts mid-loop. This keeps
			// myTexts and myTextString index-aligned.
			foreach (Text text in new List<Text> (myTexts)) {
				if (text != null) {
					myTextString.Add (text.text);
				} else {
					myTexts.Remove (text);
				}
			}
			ChangeText ();
	}


	/// <summary>
	/// Keys stay in myTextString, so calling this again after a new LoadFile switches every label
	/// to that language.
	/// </summary>
	public void ChangeText(){
		StartCoroutine ("ChText");
	}

	IEnumerator ChText(){
		yield return null;
		for(int i = 0; i < myTexts.Count; i++){
			if (myTexts [i] != null)
				myTexts [i].text = LocalizationReedSerialization.GetNeedTextToUI (myTextString[i]);
		}
	}



}
