/*
 * Switches a map level button between the closed, open and current looks by toggling its collider,
 * background color, number object and selection animation.
 */
using UnityEngine;

public class MapBtnLevel : MonoBehaviour
{
    public SpriteRenderer FonBtn;
    public GameObject NumberLevel;
    public GameObject SelectedAnimElement;
    public Collider _colBtn;
    public Color _colorOpenLvl, _colorCloseLvl, _colorCurrLvl;

    public void SetStationLevelBtn(StationLvl state)
    {
        if (state == StationLvl.closed)
        {
            _colBtn.enabled = false;
            FonBtn.color = _colorCloseLvl;
            NumberLevel.SetActive(false);
            return;
        }
        if (state == StationLvl.open)
        {
            _colBtn.enabled = true;
            FonBtn.color = _colorOpenLvl;
            NumberLevel.SetActive(true);
            return;
        }
        // The current state only switches on the selection animation; collider, color and number
        // stay as an earlier call or the scene left them.
        if (state == StationLvl.current)
        {
            SelectedAnimElement.SetActive(true);
        }
    }
}
