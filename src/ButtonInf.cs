/*
 * A board tile component that holds its color, state, bomb type and grid cell (MyPos mirrored in
 * RowV/RowH), draws its sprite through gameControl.NeedSpriteForBtn, and switches its highlight
 * objects on selection. All movement runs in MoveButtonCuruntin. MoveToPoss sends the tile to its
 * grid cell, and on arrival the tile reports to gameControl.IinMyPoss. MoveToEnemyAndDel and
 * MoveToThisPossAdnDel set NeedToDestroy so the tile is destroyed on arrival instead. Obstacles
 * lose HP in DealDamage and are queued once with GameProcessController.AddToDel at zero; DelThis
 * then removes ordinary tiles or restores bed and slime tiles. Start caches the transform and base
 * values that the other methods rely on.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ButtonInf : MonoBehaviour
{
    public Animator myAnim;

    public Vector3 pos = Vector3.zero;

    /// <summary>
    /// An alias for IfObstracleIsDamagemble.
    /// </summary>
    public bool CanDealDamage { get { return IfObstracleIsDamagemble; } set { IfObstracleIsDamagemble = value; } }

    /// <summary>
    /// A non-null argument is only stored. A null argument removes the stored obstacle: slime tiles
    /// destroy it outright, while other tiles fire its Destroy trigger and fall back to Destroy if
    /// that throws, for example when the obstacle has no Animator.
    /// </summary>
    public void SetBedBtnObstracle(GameObject MObs)
    {
        if (MObs != null)
        {
            ObstracleForBedBtn = MObs;
            return;
        }
        else
        {
            if (ThisSlimeBtn)
            {
                Destroy(ObstracleForBedBtn);
                ObstracleForBedBtn = null;
            }
            else
            {
                try
                {
                    Animator anm = ObstracleForBedBtn.GetComponent<Animator>();
                    anm.SetTrigger("Destroy");
                    ObstracleForBedBtn = null;
                }
                catch
                {
                    Destroy(ObstracleForBedBtn);
                    ObstracleForBedBtn = null;
                }   
            }
        }
    }

    public void DealDamage(int Dmg)
    {
        if (IfObstracleIsDamagemble)
        {
            // HP is not clamped. With HP 1 and Dmg 2 it becomes -1, which still meets the <= 0
            // removal check below.
            IfObstracleHp = IfObstracleHp - Dmg;
            // The sprite is refreshed on every damaging hit, before the removal check.
            BtnImgRenderer.sprite = gameControl.NeedSpriteForBtn(selectedState, selectedColor, this);
            // The else further down binds to the obstracleMSoft test. Ordinary non-crystal tiles
            // in state obstracleMSoft spawn the large damage effect. Those in obstracleHSoft or
            // obstracleVSoft spawn the small one. Crystals spawn nothing.
            if (!ThisBedBtn && !ThisSlimeBtn)
                if (selectedState == StateBtn.obstracleMSoft)
                    if (selectedColor != ColorBtn.crystal)
                    {
                        Vector3 newpos = thistransform.position;
                        // The effect is shifted 0.1 toward negative z from the tile's position.
                        newpos.z = newpos.z - 0.1f;
                        Instantiate(gameControl.ObsVisableDmgObj, newpos, Quaternion.identity);
                        gameControl.SoundControl.PlayStumpBrokeSound();
                    }
                    else
                    { }
                else
                    if (selectedColor != ColorBtn.crystal)
                    if (selectedState == StateBtn.obstracleHSoft || selectedState == StateBtn.obstracleVSoft)
                    {
                        Vector3 newpos = thistransform.position;
                        newpos.z = newpos.z - 0.1f;
                        Instantiate(gameControl.ObsVisableDmgObjSmall, newpos, Quaternion.identity);
                        gameControl.SoundControl.PlayStumpBrokeSound();
                    }
            // IAllreadyDie keeps a tile from being queued twice when more hits land before
            // deletion. DelThis clears it again for bed and slime tiles.
            if (IfObstracleHp <= 0 && !IAllreadyDie)
            {
                GameProcessController.AddToDel(this);
                IAllreadyDie = true;
            }
        }
    }

    /// <summary>
    /// Ordinary tiles hand their slot to GameLogicprovider and leave the board. Bed and slime tiles
    /// stay and return to memberState with a fresh sprite.
    /// </summary>
    public void DelThis() // Использовать перед анимацией того что этот объект в коллекции отсутствует //! ! ! ! ! ВАЖНО ! !  ! ! ! !
    {
        if (!ThisBedBtn && !ThisSlimeBtn)
        {
            GameLogicprovider.SetEmptySlotToObstracle(this);
            // Crystals animate out in DeleteCrystal before being destroyed; other tiles are
            // destroyed at once.
            if (selectedColor == ColorBtn.crystal) { StartCoroutine("DeleteCrystal"); }
            else { Destroy(this.gameObject); }
        }
        else
        {
            if (ThisBedBtn)
            {
                gameControl.SetBedBtnPower(true, this);
                selectedState = memberState;
                BtnImgRenderer.sprite = gameControl.NeedSpriteForBtn(selectedState, selectedColor, this);
                IAllreadyDie = false;
            }
            else if (ThisSlimeBtn)
            {
                gameControl.SetSlimeBtnPower(false, this, false);
                selectedState = memberState;
                // Slime HP goes back to 1, so the next damaging hit queues it again.
                IfObstracleHp = 1;
                BtnImgRenderer.sprite = gameControl.NeedSpriteForBtn(selectedState, selectedColor, this);
                IAllreadyDie = false;
            }
        }
        
    }

    public IEnumerator DeleteCrystal()
    {
        Debug.Log("StartCrystalCuruntin");
        Vector3 posText = new Vector3(0.341f, 0f, -0.75f);
        var number = Instantiate(Resources.Load("PlusOneText", typeof(GameObject)) as GameObject, thistransform.position, Quaternion.identity);
        // The text is parented to the tile so it travels with it; the localPosition set next
        // replaces the spawn position.
        number.transform.SetParent(thistransform, true);
        number.transform.localPosition = posText;
        yield return null;
        posText = thistransform.position;
        // The target is 0.75 right and 0.75 up. At 1 unit per second the diagonal of about 1.06
        // units takes roughly a second, while the color fades toward transparent white.
        posText = new Vector3(posText.x + 0.75f, posText.y + 0.75f, posText.z);
        Color tempColor = new Color(1.0f, 1.0f, 1.0f, 0.0f);
        // MoveTowards lands exactly on the target once it is within one step, so this loop ends.
        while (thistransform.position != posText)
        {
            BtnImgRenderer.color = Color.Lerp(BtnImgRenderer.color, tempColor, 3 * Time.deltaTime);
            thistransform.position = Vector3.MoveTowards(thistransform.position, posText, 1 * Time.deltaTime);
            yield return null;
        }
        Destroy(this.gameObject);
        yield break;
    }

    /// <summary>
    /// MoveToEnemyAndDel doubles this on each call, for example from 8 to 16 units per second.
    /// </summary>
    public float moveSpeed = 8f;

    /// <summary>
    /// This is cached in Start; methods that move the tile need Start to have run first.
    /// </summary>
    private Transform thistransform;

    public SpriteRenderer BtnImgRenderer;

    public Color NormalBtnColor, BlurBtnColor;

    public GameObject AnimSelectedBtn, AnimSelectIfThisBomb, AnimSelectedTargetBomb;

    public ButtonInf PreviosBtnInRow;

    public bool IAllreadySelect, IAllreadyTargetForBomb;

    /// <summary>
    /// When set, MoveButtonCuruntin destroys the tile on arrival instead of reporting it settled.
    /// </summary>
    private bool NeedToDestroy;

    public ColorBtn selectedColor;

    /// <summary>
    /// EmptyCh marks memberState as not yet recorded; SetStatsAfterInstant copies selectedState
    /// into it only then.
    /// </summary>
    public StateBtn selectedState, memberState = StateBtn.EmptyCh;

    public TypeBomb selectedBombType;

    /// <summary>
    /// SetNormalBasicStats restores selectedBombType from this.
    /// </summary>
    private TypeBomb memberFirstType;

    public GameProcessController gameControl;

    public int PowerBomb = 2;

    public bool IfObstracleIsDamagemble;

    public int IfObstracleHp = 1;

    /// <summary>
    /// iMoveInThisStep is false when MoveToPoss targets the tile's current position, which skips
    /// the EndMove trigger for that one move.
    /// </summary>
    private bool IAllreadyDie, iMoveInThisStep = true;

    public ColorBtn WeaknessObstracles;

    public bool ThisBedBtn, ThisSlimeBtn;

    private GameObject ObstracleForBedBtn;

    public SpriteRenderer AnimSelect;

    /// <summary>
    /// The color restored when a color-bomb recolor (ThisDontMyColor) is undone.
    /// </summary>
    private ColorBtn myBaseColor;

    public bool AllreadyPlusCrystal;

    /// <summary>
    /// beppowermowedel picks the splash ending on arrival; animdmgbed makes that ending set
    /// gameControl.AnimDealdamage.
    /// </summary>
    private bool beppowermowedel, animdmgbed;

    public bool btnIsTargetForBomb { get { return IAllreadyTargetForBomb; } }

    public bool ThisDontMyColor;

    /// <summary>
    /// These mirror MyPos; SetStatsAfterInstant copies them into MyPos, and MoveToPoss writes them
    /// back from it.
    /// </summary>
    public int RowV, RowH;

    public Collider myColl;

    public bool MyFirstEmergance;

    /// <summary>
    /// Both arrays are indexed red 0, blue 1, green 2, yellow 3. ColorSelect also uses 4 for
    /// blackBed and 5 for every other color.
    /// </summary>
    public Sprite[] ColorSelect = new Sprite[6];

    public Sprite[] BombSelect = new Sprite[4];

    public MatrixPosBtn MyPos;

    /// <summary>
    /// Turning off the collider stops the tile from being hit until a reset turns it back on.
    /// </summary>
    public void BlurButton()
    {
        BtnImgRenderer.color = BlurBtnColor;
        myColl.enabled = false;
    }

    /// <summary>
    /// The value comes from the same highlight object that SelectButton turns on.
    /// </summary>
    public bool NowCrystalEmit { get { return AnimSelectedBtn.activeSelf; } }

    public void EmitCrystal(bool emit)
    {
        if (emit)
        {
            AnimSelectedBtn.SetActive(true);
            BtnImgRenderer.color = NormalBtnColor;
        }
        else
        {
            BtnImgRenderer.color = BlurBtnColor;
            AnimSelectedBtn.SetActive(false);
        }
    }

    public void SelectButton()
    {
        // Color bombs use their own highlight object.
        if (selectedState != StateBtn.colorBomb)
            AnimSelectedBtn.SetActive(true);
        else
            AnimSelectIfThisBomb.SetActive(true);
        IAllreadySelect = true;
    }

    public void SelectButtonForBombTarget()
    {
        // Tiles recolored by SetAnotherColorForColorBomb are not marked as targets.
        if (!ThisDontMyColor)
        {
            AnimSelectedTargetBomb.SetActive(true);
            IAllreadyTargetForBomb = true;
        }
    }

    public void DeselectButtonForBombTarget()
    {
        // A recolored tile gets its base color back and is then blurred again.
        if (ThisDontMyColor)
        {
            SetNormalBasicStats();
            BlurButton();
        }
        AnimSelectedTargetBomb.SetActive(false);
        IAllreadyTargetForBomb = false;
    }

    /// <summary>
    /// A full reset that also restores the base color and selection sprites of a recolored tile.
    /// The one-argument overload skips that restore; the two-argument one instead keeps the current
    /// color as the new base.
    /// </summary>
    public void SetNormalBasicStats()
    {
        BtnImgRenderer.color = NormalBtnColor;
        AnimSelectedBtn.SetActive(false);
        AnimSelectIfThisBomb.SetActive(false);
        AnimSelectedTargetBomb.SetActive(false);
        IAllreadySelect = false;
        IAllreadyTargetForBomb = false;
        selectedBombType = memberFirstType;
        myAnim.SetTrigger("Normal");
        // Crystals keep their collider off.
        if (selectedColor != ColorBtn.crystal)
            myColl.enabled = true;
        if (ThisDontMyColor)
        {
            ThisDontMyColor = false;
            selectedColor = myBaseColor;
            if (selectedColor != ColorBtn.crystal)
                myColl.enabled = true;
            BtnImgRenderer.sprite = gameControl.NeedSpriteForBtn(selectedState, selectedColor, this);
            if (selectedColor == ColorBtn.red)
            {
                AnimSelect.sprite = ColorSelect[0];
                AnimSelectIfThisBomb.GetComponent<SpriteRenderer>().sprite = BombSelect[0];
            }
            else if (selectedColor == ColorBtn.blue)
            {
                AnimSelect.sprite = ColorSelect[1];
                AnimSelectIfThisBomb.GetComponent<SpriteRenderer>().sprite = BombSelect[1];
            }
            else if (selectedColor == ColorBtn.green)
            {
                AnimSelect.sprite = ColorSelect[2];
                AnimSelectIfThisBomb.GetComponent<SpriteRenderer>().sprite = BombSelect[2];
            }
            else if (selectedColor == ColorBtn.yellow)
            {
                AnimSelect.sprite = ColorSelect[3];
                AnimSelectIfThisBomb.GetComponent<SpriteRenderer>().sprite = BombSelect[3];
            }
            else if (selectedColor == ColorBtn.blackBed)
            {
                AnimSelect.sprite = ColorSelect[4];
            }
            else
            {
                AnimSelect.sprite = ColorSelect[5];
            }
        }
    }

    public void SetNormalBasicStats(bool HaveColorCubeBomb)
    {
        BtnImgRenderer.color = NormalBtnColor;
        AnimSelectedBtn.SetActive(false);
        AnimSelectIfThisBomb.SetActive(false);
        AnimSelectedTargetBomb.SetActive(false);
        IAllreadySelect = false;
        IAllreadyTargetForBomb = false;
        selectedBombType = memberFirstType;
        myAnim.SetTrigger("Normal");
        if (selectedColor != ColorBtn.crystal)
            myColl.enabled = true;
    }
    public void SetNormalBasicStats(bool HaveColorCubeBomb, bool setNewColor)
    {
        BtnImgRenderer.color = NormalBtnColor;
        AnimSelectedBtn.SetActive(false);
        AnimSelectIfThisBomb.SetActive(false);
        AnimSelectedTargetBomb.SetActive(false);
        IAllreadySelect = false;
        IAllreadyTargetForBomb = false;
        selectedBombType = memberFirstType;
        myAnim.SetTrigger("Normal");
        if (selectedColor != ColorBtn.crystal)
            myColl.enabled = true;
        // The current color, possibly from a color-bomb recolor, becomes the permanent base.
        myBaseColor = selectedColor;
        ThisDontMyColor = false;
    }


    public void MoveToEnemyAndDel()
    {
        NeedToDestroy = true;
        MyPos.Vight = 13;
        MyPos.Height = 17;
        moveSpeed = moveSpeed * 2;
        thistransform.localScale = new Vector3(1.2f, 1.2f, 1f);
        BtnImgRenderer.sortingOrder = 5;
        // There are three outcomes. GameProcessController may give a target. Otherwise, when
        // gameControl.noLast is set, the tile either flies to a fixed point with animdmgbed set or
        // fades out in place. Failing both, it is deleted at once.
        if (GameProcessController.MoveOrNot(this.selectedColor))
        {
            pos = GameProcessController.PosToDelMove(this.selectedColor);
            // z = -3 is used for the target's depth.
            pos.z = -3f;
            StartCoroutine("MoveButtonCuruntin");
        }
        else
        {
            if (gameControl.noLast)
                if (gameControl.GetProtectColorEnemy(this.selectedColor)) //сбил ли цветом сборщика
                {
                    animdmgbed = true;
                    pos = new Vector3(12f, 16f, -3f);
                    MoveToThisPossAdnDel(this.pos);
                }
                else
                {
                    animdmgbed = false;
                    // When the target is its own position, the tile arrives on the next frame and
                    // splashes where it stands.
                    MoveToThisPossAdnDel(this.thistransform.position);
                }
            else
                ProstoDelete();
        }
    }

    /// <summary>
    /// Sets up the splash ending and drops alpha to 0.25 while the tile travels.
    /// </summary>
    public void MoveToThisPossAdnDel(Vector3 position)
    {
        NeedToDestroy = true;
        this.pos = position;
        beppowermowedel = true;
        BtnImgRenderer.color = new Color(1f, 1f, 1f, 0.25f);
        StartCoroutine("MoveButtonCuruntin");
    }
    
    public void ProstoDelete()
    {
        // The slot is recorded before the object is destroyed.
        GameProcessController.AddToEmptyOneSlot = MyPos;
        Destroy(this.gameObject);
    }
    
    // Use this for initialization
    public void Start()
    {
        thistransform = transform;
        SetStatsAfterInstant();
    }

    public void LayerAfterHardInstance()
    {
        if (BtnImgRenderer)
            BtnImgRenderer.sortingOrder = 1;
        else
        {
            BtnImgRenderer = this.gameObject.GetComponent<SpriteRenderer>();
            BtnImgRenderer.sortingOrder = 1;
        }
    }

    /// <summary>
    /// Must run before any sprite or selection call, since it fills myBaseColor, memberFirstType,
    /// memberState and BtnImgRenderer.
    /// </summary>
    public void SetStatsAfterInstant()
    {
        // Crystals start with their collider off.
        if (selectedColor == ColorBtn.crystal)
            myColl.enabled = false;

        myBaseColor = selectedColor;

        MyPos.Vight = RowV;
        MyPos.Height = RowH;

        memberFirstType = selectedBombType;

        if (memberState == StateBtn.EmptyCh)
            memberState = selectedState;
        
        if (BtnImgRenderer == null)
            BtnImgRenderer = GetComponent<SpriteRenderer>();


        // Needs gameControl to be assigned.
        BtnImgRenderer.sprite = gameControl.NeedSpriteForBtn(selectedState, selectedColor, this);

        if (selectedColor == ColorBtn.red)
        {
            AnimSelect.sprite = ColorSelect[0];
            AnimSelectIfThisBomb.GetComponent<SpriteRenderer>().sprite = BombSelect[0];
        }
        else if (selectedColor == ColorBtn.blue)
        {
            AnimSelect.sprite = ColorSelect[1];
            AnimSelectIfThisBomb.GetComponent<SpriteRenderer>().sprite = BombSelect[1];
        }
        else if (selectedColor == ColorBtn.green)
        {
            AnimSelect.sprite = ColorSelect[2];
            AnimSelectIfThisBomb.GetComponent<SpriteRenderer>().sprite = BombSelect[2];
        }
        else if (selectedColor == ColorBtn.yellow)
        {
            AnimSelect.sprite = ColorSelect[3];
            AnimSelectIfThisBomb.GetComponent<SpriteRenderer>().sprite = BombSelect[3];
        }
        else if (selectedColor == ColorBtn.blackBed)
        {
            AnimSelect.sprite = ColorSelect[4];
        }
        else
        {
            AnimSelect.sprite = ColorSelect[5];
        }
    }
    
    public void MoveToPoss()
    {
        // Grid coordinates are used directly as world position: cell (3, 5) maps to (3, 5, 0).
        pos = new Vector3(MyPos.Vight, MyPos.Height, 0f);
        RowV = MyPos.Vight;
        RowH = MyPos.Height;
        if (pos == this.transform.position)
            iMoveInThisStep = false;
        // The running move is stopped by name first, so only one movement coroutine runs per tile.
        StopCoroutine("MoveButtonCuruntin");
        StartCoroutine("MoveButtonCuruntin");
    }

    /// <summary>
    /// ThisDontMyColor records the swap so SetNormalBasicStats and DeselectButtonForBombTarget can
    /// restore myBaseColor.
    /// </summary>
    public void SetAnotherColorForColorBomb(ColorBtn newColor)
    {
        ThisDontMyColor = true;
        this.selectedColor = newColor;
        BtnImgRenderer.color = NormalBtnColor;
        if (selectedColor != ColorBtn.crystal)
            myColl.enabled = true;
        BtnImgRenderer.sprite = gameControl.NeedSpriteForBtn(selectedState, selectedColor, this);
        if (selectedColor == ColorBtn.red)
        {
            AnimSelect.sprite = ColorSelect[0];
            AnimSelectIfThisBomb.GetComponent<SpriteRenderer>().sprite = BombSelect[0];
        }
        else if (selectedColor == ColorBtn.blue)
        {
            AnimSelect.sprite = ColorSelect[1];
            AnimSelectIfThisBomb.GetComponent<SpriteRenderer>().sprite = BombSelect[1];
        }
        else if (selectedColor == ColorBtn.green)
        {
            AnimSelect.sprite = ColorSelect[2];
            AnimSelectIfThisBomb.GetComponent<SpriteRenderer>().sprite = BombSelect[2];
        }
        else if (selectedColor == ColorBtn.yellow)
        {
            AnimSelect.sprite = ColorSelect[3];
            AnimSelectIfThisBomb.GetComponent<SpriteRenderer>().sprite = BombSelect[3];
        }
        else if (selectedColor == ColorBtn.blackBed)
        {
            AnimSelect.sprite = ColorSelect[4];
        }
        else
        {
            AnimSelect.sprite = ColorSelect[5];
        }
    }

    public IEnumerator MoveButtonCuruntin()
    {
        // blackBed tiles that are being removed spawn a particle effect attached to the tile.
        if (NeedToDestroy && this.selectedColor == ColorBtn.blackBed)
        {
            var newPart = Instantiate(Resources.Load("BedFruitParticle", typeof(GameObject)) as GameObject, this.thistransform.position, Quaternion.identity);
            newPart.transform.SetParent(thistransform, true);
        }

        while (true)
        {
            // Movement starts on the frame after the call.
            yield return null;
            // moveSpeed is in units per second.
            thistransform.position = Vector3.MoveTowards(thistransform.position, pos, moveSpeed * Time.deltaTime);
            if (thistransform.position == pos)
            {
                if (NeedToDestroy)
                {
                    if (beppowermowedel)
                    {
                        var dest = Instantiate(Resources.Load("Splash", typeof(GameObject)) as GameObject, thistransform.position, Quaternion.identity);
                        if (animdmgbed)
                        {
                            gameControl.AnimDealdamage = true;
                        }
                        // The tile is removed after 0.35 s and the splash after 1 s. Stopping by
                        // name ends this coroutine at its next yield, so no further splash spawns
                        // during the delay.
                        Destroy(this.gameObject, 0.35f);
                        Destroy(dest, 1f);
                        StopCoroutine("MoveButtonCuruntin");
                    }
                    else
                    {
                        // The slot is recorded for GameProcessController before the tile is
                        // destroyed.
                        GameProcessController.AddToEmptyOneSlot = this.MyPos;
                        Destroy(this.gameObject);
                    }
                }
                else
                {
                    if (iMoveInThisStep)
                    {
                        myAnim.SetTrigger("EndMove");
                        BtnImgRenderer.sortingOrder = 1;
                    }
                    // iMoveInThisStep is reset so the next move plays EndMove again.
                    iMoveInThisStep = true;
                    // The tile reports arrival to gameControl, and break ends the coroutine.
                    gameControl.IinMyPoss();
                    break;
                }
            }
        }
        yield break;
    }
}
