using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds references for the task panel UI: a kill panel with an enemy count, a collect panel with
/// per-color counts, and the step counter.
/// </summary>
public class StartTaskObjects : MonoBehaviour
{
    ///панелька для убийства
    public GameObject KillPanel;
    ///панелька для сбора
    public GameObject CollectPanel;


    public Text EnemyToKill;
    /// <summary>
    /// Цвет колектов
    /// </summary>
    public GameObject CollectRedGo;
    public GameObject CollectBlueGo;
    public GameObject CollectGreenGo;
    public GameObject CollectYellowGo;
    public GameObject CollectCrystalGo;
    public GameObject CollectedBedGo;

    /// <summary>
    /// Цвет колектов
    /// </summary>
    public Text RedToCollectText;
    public Text BlueToCollectText;
    public Text GreenToCollectText;
    public Text YellowToCollectText;
    public Text CrystalToCollectText;
    public Text BedToCollectText;

    /// <summary>
    /// Текст обему сделанных ходов
    /// </summary>
    public Text StepCountText;

    /// <summary>
    /// Animator of the task panel itself.
    /// </summary>
    public Animator PanelAnim;
}
