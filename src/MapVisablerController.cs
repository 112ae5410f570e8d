using UnityEngine;
using System.Linq;

// слой на главной менюшке, который отвечает за активацию счмотрящих на уровни кнопок
public class MapVisablerController : MonoBehaviour
{
    [SerializeField]
    private System.Collections.Generic.List<FinalGameBtn> lvlBtns = new System.Collections.Generic.List<FinalGameBtn>(); 
	
    // получаем все кнопки на уровни и сортируем по их инетам
    private void Awake()
    {
        // Button object names must parse as integers, otherwise int.Parse throws; sorting by that
        // number makes list index i match level i+1.
        lvlBtns = FindObjectsOfType<FinalGameBtn>().OrderBy(x=> int.Parse(x.gameObject.name)).ToList();
    }

	// Use this for initialization
	void Start ()
    {
        SetActiveBtn();
	}

    // делаем доступными тольок уровни до открывшегося
    private void SetActiveBtn()
    {
        int lvl = Mathf.Max(0, ProviderValue.GetOpnLvl()-1);
        for(int i = 0; i < lvlBtns.Count; i++)
        {
            // A button is reachable only up to the opened level and below lastLevel; e.g. opened
            // level 5 gives lvl 4, so indices 0..4 get access.
            lvlBtns[i].SetAccess(i <= lvl && i < this.lastLevel);
            lvlBtns[i].SetActived(i == lvl && i < this.lastLevel);
        }
        // Once progress reaches lastLevel, the button at index lastLevel gets a MapLvlBtn, which
        // needs at least lastLevel+1 buttons in the list.
        if(lvl >= this.lastLevel)
        {
            lvlBtns[this.lastLevel].gameObject.AddComponent<MapLvlBtn>();
        }
    }

    public int lastLevel = 80;
}
