/*
 * Draws a 100-pixel button at (100,100) that calls ProviderValue.OpnNLvlPlus.
 */
using UnityEngine;

public class FlashGenerator : MonoBehaviour {

    void Start() {
    }

    void OnGUI() {
        if (GUI.Button(new Rect(100, 100, 100, 100), "PLus")) {
            ProviderValue.OpnNLvlPlus();
        }
    }
}
