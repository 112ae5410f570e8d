/*
 * Controls one colour's horizontal scroll strip of four chydik slots, held at normalized positions
 * 0, 0.33, 0.66 and 1, with LastPosScrollbar as the target slot. Two coroutines, both started by
 * name, share that field. CheckCuruntin follows the user's drag and moves the target a slot when
 * the position crosses a threshold, and Stabilizate eases the strip toward the target and stops
 * both coroutines on arrival. Each slot change is reported to myComandor.SelectAnotherChydik,
 * which can push the strip further left, and Strelki then updates the arrows.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class TestValueChange : MonoBehaviour
{
    public ScrollRect myScroll;
    /// <summary>
    /// Last horizontal position sampled by CheckCuruntin.
    /// </summary>
    public float KoetoZnachenie;
    public float LastPosScrollbar;
    public PrestartMenu myComandor;
    public ColorBtn myColorValue;
    public Image LeftImg;
    public Image RightImg;
    /// <summary>
    /// True while CheckCuruntin is not running; TestVoid uses it to start that coroutine only once,
    /// and StopCheckCuruntin sets it back.
    /// </summary>
    public bool FirstStart = true;
    /// <summary>
    /// Maps an index to its place within its group of four, so 1, 5, 9 and 13 all give 0.33, and
    /// sets the strip there at once. A negative index such as -5 matches none of the cases and
    /// leaves the position as it was.
    /// </summary>
    public void SetPositionToSelectedChydik(int IndexChydika)
    {
        TestVoid();
        if(IndexChydika < 4)
        {
            if(IndexChydika == 0)
            {
                LastPosScrollbar = 0;
                myScroll.horizontalNormalizedPosition = 0;
            }
            else if(IndexChydika == 1)
            {
                LastPosScrollbar = 0.33f;
                myScroll.horizontalNormalizedPosition = 0.33f;
            }
            else if(IndexChydika == 2)
            {
                LastPosScrollbar = 0.66f;
                myScroll.horizontalNormalizedPosition = 0.66f;
            }
            else if(IndexChydika == 3)
            {
                LastPosScrollbar = 1;
                myScroll.horizontalNormalizedPosition = 1;
            }
        }
        else if(IndexChydika > 3 && IndexChydika < 8)
        {
            if (IndexChydika == 4)
            {
                LastPosScrollbar = 0;
                myScroll.horizontalNormalizedPosition = 0;
            }
            else if (IndexChydika == 5)
            {
                LastPosScrollbar = 0.33f;
                myScroll.horizontalNormalizedPosition = 0.33f;
            }
            else if (IndexChydika == 6)
            {
                LastPosScrollbar = 0.66f;
                myScroll.horizontalNormalizedPosition = 0.66f;
            }
            else if (IndexChydika == 7)
            {
                LastPosScrollbar = 1;
                myScroll.horizontalNormalizedPosition = 1;
            }
        }
        else if(IndexChydika > 7 && IndexChydika < 12)
        {
            if (IndexChydika == 8)
            {
                LastPosScrollbar = 0;
                myScroll.horizontalNormalizedPosition = 0;
            }
            else if (IndexChydika == 9)
            {
                LastPosScrollbar = 0.33f;
                myScroll.horizontalNormalizedPosition = 0.33f;
            }
            else if (IndexChydika == 10)
            {
                LastPosScrollbar = 0.66f;
                myScroll.horizontalNormalizedPosition = 0.66f;
            }
            else if (IndexChydika == 11)
            {
                LastPosScrollbar = 1;
                myScroll.horizontalNormalizedPosition = 1;
            }
        }
        else if(IndexChydika > 11)
        {
            if (IndexChydika == 12)
            {
                LastPosScrollbar = 0;
                myScroll.horizontalNormalizedPosition = 0;
            }
            else if (IndexChydika == 13)
            {
                LastPosScrollbar = 0.33f;
                myScroll.horizontalNormalizedPosition = 0.33f;
            }
            else if (IndexChydika == 14)
            {
                LastPosScrollbar = 0.66f;
                myScroll.horizontalNormalizedPosition = 0.66f;
            }
            else if (IndexChydika == 15)
            {
                LastPosScrollbar = 1;
                myScroll.horizontalNormalizedPosition = 1;
            }
        }
        else
        {
            LastPosScrollbar = 0;
            myScroll.horizontalNormalizedPosition = 0;
        }

        // Reporting the position back can call MinesChudik if the slot is locked, which moves the
        // strip further left; the snap it starts keeps running until the strip stands there.
        StopCheckCuruntin();
        myComandor.SelectAnotherChydik(LastPosScrollbar, myColorValue);

        Strelki();
    }
    /// <summary>
    /// Steps one slot right. 0.66 + 0.33 gives about 0.99, which StabilizateForStabil snaps to
    /// exactly 1.
    /// </summary>
    public void PlusChydik()
    {
        StopCheckCuruntin();
        LastPosScrollbar += 0.33f;
        if(LastPosScrollbar>1)
        {
            LastPosScrollbar = 1;
        }
        StabilizateForStabil();
        Strelki();
    }
    /// <summary>
    /// Steps one slot left. 1 − 0.33 gives about 0.67, which StabilizateForStabil snaps back to
    /// 0.66; PrestartMenu also calls this to skip a locked slot.
    /// </summary>
    public void MinesChudik()
    {
        StopCheckCuruntin();
        LastPosScrollbar -= 0.33f;
        if (LastPosScrollbar < 0)
        {
            LastPosScrollbar = 0;
        }
        StabilizateForStabil();
        Strelki();
    }
    /// <summary>
    /// Rounds LastPosScrollbar to a slot using bands around the midpoints and clamps values below 0
    /// or above 1, while a value exactly on a slot is left alone. The old snap is stopped before
    /// reporting, because the report may step the strip again and restart it.
    /// </summary>
    void StabilizateForStabil()
    {
        if(LastPosScrollbar > 0 && LastPosScrollbar < 0.16f || LastPosScrollbar < 0)
        {
            LastPosScrollbar = 0;
        }
        else if(LastPosScrollbar > 0.15f && LastPosScrollbar < 0.33f)
        {
            LastPosScrollbar = 0.33f;
        }
        else if (LastPosScrollbar > 0.33f && LastPosScrollbar < 0.48f)
        {
            LastPosScrollbar = 0.33f;
        }
        else if (LastPosScrollbar > 0.47f && LastPosScrollbar < 0.66f)
        {
            LastPosScrollbar = 0.66f;
        }
        else if (LastPosScrollbar > 0.66f && LastPosScrollbar < 0.78f)
        {
            LastPosScrollbar = 0.66f;
        }
        else if (LastPosScrollbar > 0.77f && LastPosScrollbar < 1f || LastPosScrollbar > 1f)
        {
            LastPosScrollbar = 1f;
        }
        StopCoroutine("Stabilizate");
        myComandor.SelectAnotherChydik(LastPosScrollbar, myColorValue);
        StartCoroutine("Stabilizate");





    }
    /// <summary>
    /// Starts CheckCuruntin only while FirstStart is true, so repeated calls do not stack drag
    /// watchers, and restarts Stabilizate every time.
    /// </summary>
    public void TestVoid()
    {
        if(FirstStart)
        {
            StartCoroutine("CheckCuruntin");
            FirstStart = false;
        }
        StopCoroutine("Stabilizate");
        StartCoroutine("Stabilizate");
    }
    /// <summary>
    /// Stops both coroutines and marks the watcher as stopped, so the next TestVoid starts it
    /// again.
    /// </summary>
    public void StopCheckCuruntin()
    {
        StopCoroutine("CheckCuruntin");
        StopCoroutine("Stabilizate");
        FirstStart = true;
        Strelki();
    }
    /// <summary>
    /// Each frame compares the sampled position with the current slot's thresholds and moves at
    /// most one slot. The thresholds differ by direction: from 0 it moves above 0.16, but from 0.33
    /// it returns only below 0.15, so a position near a boundary does not flip every frame. The
    /// exact compares rely on LastPosScrollbar being set from the same literals.
    /// </summary>
    IEnumerator CheckCuruntin()
    {
        while(true)
        {
            yield return null;
            KoetoZnachenie = myScroll.horizontalNormalizedPosition;
            if(LastPosScrollbar == 0)
            {
                if (KoetoZnachenie > 0.16f)
                {
                    LastPosScrollbar = 0.33f;
                    myComandor.SelectAnotherChydik(LastPosScrollbar, myColorValue);
                    Strelki();
                }
            }
            else if(LastPosScrollbar == 0.33f)
            {
                if(KoetoZnachenie < 0.15f)
                {
                    LastPosScrollbar = 0;
                    myComandor.SelectAnotherChydik(LastPosScrollbar, myColorValue);
                    Strelki();
                }
                else if(KoetoZnachenie > 0.48f)
                {
                    LastPosScrollbar = 0.66f;
                    myComandor.SelectAnotherChydik(LastPosScrollbar, myColorValue);
                    Strelki();
                }
            }
            else if(LastPosScrollbar == 0.66f)
            {
                if(KoetoZnachenie > 0.78f)
                {
                    LastPosScrollbar = 1f;
                    Strelki();
                    myComandor.SelectAnotherChydik(LastPosScrollbar, myColorValue);
                }
                else if(KoetoZnachenie < 0.47f)
                {
                    LastPosScrollbar = 0.33f;
                    myComandor.SelectAnotherChydik(LastPosScrollbar, myColorValue);
                    Strelki();
                }
            }
            else if(LastPosScrollbar == 1f)
            {
                if(KoetoZnachenie < 0.78f)
                {
                    LastPosScrollbar = 0.66f;
                    myComandor.SelectAnotherChydik(LastPosScrollbar, myColorValue);
                    Strelki();
                }
            }
        }
    }
    /// <summary>
    /// Hides the left arrow at the first slot and the right arrow at the last; elsewhere, the right
    /// arrow's look comes from PrestartMenu.ShowRightArrow.
    /// </summary>
    void Strelki()
    {
        if(LastPosScrollbar==0)
        {
            LeftImg.color = new Color(1, 1, 1, 0);
            VirybitBlaStrelkiVpravo();
        }
        else if(LastPosScrollbar == 1)
        {
            LeftImg.color = new Color(1, 1, 1, 1);
            RightImg.color = new Color(1, 1, 1, 0);
        }
        else
        {
            LeftImg.color = new Color(1, 1, 1, 1);
            VirybitBlaStrelkiVpravo();
        }
    }
    /// <summary>
    /// True from ShowRightArrow means the next chydik is locked or of another colour, so the arrow
    /// is drawn at quarter opacity.
    /// </summary>
    void VirybitBlaStrelkiVpravo()
    {
        if(myComandor.ShowRightArrow(myColorValue))
        {
            RightImg.color = new Color(1, 1, 1, 0.25f);
        }
        else
        {
            RightImg.color = new Color(1, 1, 1, 1);
        }
    }
    /// <summary>
    /// Moves the strip toward the target at one normalized unit per second, so a 0.33 step takes
    /// about a third of a second. MoveTowards lands exactly on the target, which lets the equality
    /// test end the snap.
    /// </summary>
    IEnumerator Stabilizate()
    {
        while(true)
        {
            yield return null;
            myScroll.horizontalNormalizedPosition = Mathf.MoveTowards(myScroll.horizontalNormalizedPosition, LastPosScrollbar, 1f * Time.deltaTime);
            if (myScroll.horizontalNormalizedPosition == LastPosScrollbar)
            {
                StopCheckCuruntin();
            }
        }
    }
}
