/*
 * Debug button that changes stored energy on click: oneClickZero takes precedence over
 * oneClickPlus and resets energy and its timing data to zero; otherwise it adds one, or subtracts
 * one when neither flag is set.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent (typeof(Button))]
public class EnergyControl : MonoBehaviour
{
	
	Button button;
	public bool oneClickZero;
	public bool oneClickPlus;
	void Start ()
	{
		button = GetComponent<Button> ();
		button.onClick.AddListener (() => {
			if (oneClickZero) {
				Debug.ClearDeveloperConsole();
                ProviderValue.ClearEnergyDataTime();
                ProviderValue.SetEnergy (0);
                
            } else if (oneClickPlus) {
                  
				ProviderValue.PlusEnergy(1);
			} else {
				ProviderValue.MinusEnergy(1);
           }

			return;
				
		});

	}
	
	
}
