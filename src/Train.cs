using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Training of the "TrainLevel" scene: GameProcessController hands over with StartTrain when the
/// task panel closes. Shows the level's training texts one at a time, the next after each chain
/// the player completes (noticed by the step counter text changing), and turns input on.
/// </summary>
public class Train : MonoBehaviour
{
    public Text TrainText;

    GameProcessController gameControl;
    string[] TrainKeys;
    int numText;
    string turnsMember;

    public void StartTrain()
    {
        gameControl = FindObjectOfType<GameProcessController>();
        TrainKeys = KeysForLevel(PlayerPrefs.GetString("LevelToLoad"));
        numText = 0;
        ShowText();
        turnsMember = gameControl.turns.text;
        gameControl.GetCanSelect = true;
    }

    void Update()
    {
        // The step counter is redrawn after every chain that counted; gameControl is set by StartTrain.
        if (gameControl != null && gameControl.turns.text != turnsMember)
        {
            turnsMember = gameControl.turns.text;
            numText++;
            ShowText();
        }
    }

    //после последнего текста поле остаётся пустым
    void ShowText()
    {
        if (numText < TrainKeys.Length)
        {
            TrainText.text = LocalizationReedSerialization.GetNeedTextToUI(TrainKeys[numText]);
        }
        else
        {
            TrainText.text = string.Empty;
        }
    }

    /// <summary>
    /// AtName keys of the _TrainN_M texts; 63 and 64 are swapped relative to the field names.
    /// </summary>
    string[] KeysForLevel(string level)
    {
        switch (level)
        {
            case "1":
                return new string[] { "AtName28", "AtName29", "AtName30" };
            case "2":
                return new string[] { "AtName58" };
            case "4":
                return new string[] { "AtName59" };
            case "6":
                return new string[] { "AtName60" };
            case "15":
                return new string[] { "AtName61" };
            case "17":
                return new string[] { "AtName62", "AtName64" };
            case "21":
                return new string[] { "AtName63" };
        }
        return new string[0];
    }
}
