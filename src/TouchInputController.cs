using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's side of a level: builds the board at the start, then turns one finger's touches
/// into a chain of pieces for GameProcessController. Pieces sit on odd rows and columns, so the
/// neighbour of a piece is two grid cells away in one of the eight directions.
/// </summary>
public class TouchInputController : MonoBehaviour
{
    //тип и сила последней бомбы в цепочке, GameProcessController читает их в AddBtnToRow/RemoveBtnForRow
    public static TypeBomb hitedBomb;
    public static int Power;

    private GameProcessController gameControl;

    //выбранные кнопки по порядку
    private List<ButtonInf> SelectedRow = new List<ButtonInf>();

    void Start()
    {
        // Runs before DelayToMoveBoardFirstMove's half second is over, so the board is there for
        // the first fill.
        gameControl = FindObjectOfType<GameProcessController>();
        gameControl.SpawnBoard();
        gameControl.SetNeedValueToBombPanel();
    }

    void Update()
    {
        if (Input.touchCount > 0)
        {
            var touch = Input.touches[0];

            switch (touch.phase)
            {
                case TouchPhase.Began:
                    if (gameControl.GetCanSelect && SelectedRow.Count == 0)
                    {
                        StartRow(HitButton(touch.position));
                    }
                    break;

                case TouchPhase.Moved:
                case TouchPhase.Stationary:
                    if (gameControl.GetCanSelect && SelectedRow.Count > 0)
                    {
                        MoveRow(HitButton(touch.position));
                    }
                    break;

                case TouchPhase.Ended:
                case TouchPhase.Canceled:
                    EndRow();
                    break;
            }
        }
        else
        {
            // A finger that left without an Ended phase still ends its chain.
            EndRow();
        }
    }

    ButtonInf HitButton(Vector2 TouchPos)
    {
        RaycastHit hit;
        Ray ray = Camera.main.ScreenPointToRay(TouchPos);
        if (Physics.Raycast(ray, out hit, 1000f) && hit.collider != null)
        {
            return hit.collider.GetComponent<ButtonInf>();
        }
        return null;
    }

    //первая кнопка задаёт цвет цепочки
    void StartRow(ButtonInf btn)
    {
        if (btn == null)
        {
            return;
        }
        // The colour cube bomb cannot open a row (the level 17 training text says so).
        if (btn.selectedState == StateBtn.colorBomb && btn.selectedBombType == TypeBomb.ColorCubeBomb)
        {
            return;
        }
        gameControl.PlayerTapForField(false);
        SelectedRow.Add(btn);
        btn.SelectButton();
        gameControl.ChangeColorUnselectedBtn(btn.selectedColor);
        gameControl.SetNeedValueToBombPanel();
        gameControl.AddBtnToRow(btn, SetHitedBomb());
        gameControl.SoundControl.SelectBtnAudio(true, btn.selectedColor != ColorBtn.blackBed);
    }

    void MoveRow(ButtonInf btn)
    {
        if (btn == null)
        {
            return;
        }
        ButtonInf lastBtn = SelectedRow[SelectedRow.Count - 1];
        if (btn == lastBtn)
        {
            return;
        }
        // Back onto the piece before the last: the last one leaves the row.
        if (SelectedRow.Count > 1 && btn == SelectedRow[SelectedRow.Count - 2])
        {
            // Deselected first, so the bomb moved back onto btn may take it as a target.
            SelectedRow.RemoveAt(SelectedRow.Count - 1);
            lastBtn.SetNormalBasicStats(true);
            gameControl.RemoveBtnForRow(lastBtn, SetHitedBomb(), btn);
            gameControl.SoundControl.SelectBtnAudio(false, lastBtn.selectedColor != ColorBtn.blackBed);
        }
        else if (!SelectedRow.Contains(btn) && btn.selectedColor == SelectedRow[0].selectedColor && GameLogicprovider.IsNeighbour(lastBtn, btn))
        {
            SelectedRow.Add(btn);
            btn.SelectButton();
            gameControl.AddBtnToRow(btn, SetHitedBomb());
            gameControl.SoundControl.SelectBtnAudio(true, btn.selectedColor != ColorBtn.blackBed);
        }
    }

    void EndRow()
    {
        if (SelectedRow.Count == 0)
        {
            return;
        }
        // The end sound plays only for a row that counts (three pieces or more).
        gameControl.SoundControl.CanselSelectFruit(gameControl.GetRowCount > 2);
        SelectedRow.Clear();
        gameControl.EndRowSelected();
        gameControl.PlayerTapForField(true);
    }

    /// <summary>
    /// Sets hitedBomb and Power from the last bomb piece in the row; true when the row holds one.
    /// </summary>
    bool SetHitedBomb()
    {
        for (int i = SelectedRow.Count - 1; i >= 0; i--)
        {
            if (SelectedRow[i].selectedState == StateBtn.colorBomb)
            {
                hitedBomb = SelectedRow[i].selectedBombType;
                Power = SelectedRow[i].PowerBomb;
                return true;
            }
        }
        return false;
    }
}
