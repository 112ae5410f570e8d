/*
 * Turns a map level button into a "coming soon" placeholder. Start disables the button's
 * EventTrigger and overlays a "Soon" prefab from Resources, captioned with the localized AtName84
 * text.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;


public class MapLvlBtn : MonoBehaviour
{

	public void Start(){
		GetComponent<EventTrigger> ().enabled = false;
		GameObject WachPanel = (GameObject)Instantiate (Resources.Load ("Soon"), Vector3.zero, Quaternion.identity);
		// Passing false keeps the prefab's own local layout relative to the button instead of its
		// world position.
		WachPanel.transform.SetParent (gameObject.transform, false);
		WachPanel.GetComponentInChildren<Text> ().text = LocalizationReedSerialization.GetNeedTextToUI ("AtName84");

	
	}



}
