/*
 * Holds inspector references only: an object and a count Text for each of the Red, Green, Blue,
 * Yellow, Crystal, BlackBed and Enemy tasks, plus a GoldCount Text.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelInfoObjects : MonoBehaviour 
{
    /// <summary>
    /// Task Objects
    /// </summary>
    public GameObject RedTaskObj;
    public GameObject GreenTaskObj;
    public GameObject BlueTaskObj;
    public GameObject YellowTaskObj;
    public GameObject CrystalTaskObj;
    public GameObject BlackBedTaskObj;
    public GameObject EnemyTaskObj;

    /// <summary>
    /// Task Count
    /// </summary>
    public Text RedTaskCount;
    public Text GreenTaskCount;
    public Text BlueTaskCount;
    public Text YellowTaskCount;
    public Text CrystalTaskCount;
    public Text BlackBedTaskCount;
    public Text EnemyTaskCount;
    //count gold
    public Text GoldCount;
}
