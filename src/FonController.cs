/*
 * Builds and scrolls two layers: Fon1 holds road segments and enemies, and Fon2 holds backgrounds.
 * Awake registers this component with the GameProcessController on the same object and stores the
 * layers' start positions as move targets. SpawnFon1 fills both layers, SpawnNewEnemy places
 * enemies along Fon1, and MoveToNextPos with MoveCuruntin scrolls them one step. During the
 * scroll, GameControl.GetCanSelect, Select, the walk animation and HpBurEnemy are toggled.
 */
using System;
using System.Collections;
using UnityEngine;

public class FonController : MonoBehaviour {

    public GameObject[] allRoad = new GameObject[3];
    public GameObject[] allFons = new GameObject[3];
    public GameObject HpBurEnemy;
    public Transform Fon1;
    public Transform Fon2;

    Vector3 posFor1Fon = Vector3.zero;
    Vector3 posFor2Fon = Vector3.zero;
    float posY = -2.2f;
    /// <summary>
    /// Fon2 moves half as far at half the speed, so both layers arrive together: 20 / 7.5 and 10 /
    /// 3.75 both give about 2.67 seconds.
    /// </summary>
    float SpeedFon1 = 7.5f,SpeedFon2 = 3.75f;
    float OneStepFor2Fon;
    readonly float[] XpossEnemy = new float[] { 
    0.24f,  1.2f,  2.14f, 3.1f,  4.05f,
    5f, 5.97f, 6.92f, 7.9f,  8.84f
        };
    public int countFon1;
    int AllreadySpawnedEnemy = 1;
    /// <summary>
    /// Counts the enemies placed so far and sets the slot of the next one.
    /// </summary>
    int NumberEnemy = 0;

    public GameObject[] EnemyObj = new GameObject[3];
    GameProcessController GameControl;

    AnimatorController myAnim;
    void Awake()
    {
        GameControl = GetComponent<GameProcessController>();
        GameControl.fonControl = this;
        posFor2Fon = Fon2.position;
        posFor1Fon = Fon1.position;
        myAnim = GetComponent<AnimatorController>();
    }

  

    /// <summary>
    /// Segments start at i = 1 and sit 20.87 local units apart. For countEnemy 5 that makes four
    /// random roads, at 20.87 to 83.48. Fon2 gets ceil(5/2) - 1 = 2 backgrounds, since it moves
    /// half as far per step.
    /// </summary>
    public void SpawnFon1(int countEnemy)
    {
       
        for (int i = 1; i < countEnemy; i++)
        {
            int numRoad = UnityEngine.Random.Range(0, allRoad.Length);
            GameObject newR = Instantiate(allRoad[numRoad], Vector3.zero, Quaternion.identity);
            newR.transform.SetParent(Fon1,true);
            newR.transform.localPosition = Vector3.zero;
            newR.transform.localPosition = new Vector3(i*20.87f,0,0);
        }



        int oneStepFon = Mathf.CeilToInt(countEnemy/2f);

        for (int i = 1; i < oneStepFon; i++) {
            int numfon = UnityEngine.Random.Range(0, allFons.Length);
            GameObject newfon = Instantiate(allFons[numfon], Vector3.zero, Quaternion.identity);
            newfon.transform.SetParent(Fon2, true);
            newfon.transform.localPosition = Vector3.zero;
            newfon.transform.localPosition = new Vector3(i * 20.87f, 0, 0);
        }
    }

    public bool Select = true;
    public void MoveToNextPos()
    {
        GameControl.GetCanSelect = false;
        Select = false;
        // Targets are shifted from the stored targets, not the current positions. A second call
        // during a scroll therefore pushes the destination one more step.
        posFor2Fon = new Vector3(posFor2Fon.x-(20/2),posFor2Fon.y,posFor2Fon.z);
        posFor1Fon = new Vector3(posFor1Fon.x-(20), posFor1Fon.y, posFor1Fon.z);
        HpBurEnemy.SetActive(false);
        StartCoroutine("MoveCuruntin");
    }

    void SetRunAnim(bool set)
    {
        myAnim.WalkState(set);
        GameControl.GetCanSelect = !set;
    }

    /// <summary>
    /// Input stays blocked through a 2.5 second pause and the whole scroll. The enemy health bar
    /// returns only while GameControl.noLast is true.
    /// </summary>
    IEnumerator MoveCuruntin()
    {
        GameControl.GetCanSelect = false;
        yield return new WaitForSeconds(2.5f);
        SetRunAnim(true);
        while (true)
        {
            Fon1.position = Vector3.MoveTowards(Fon1.position, posFor1Fon, SpeedFon1*Time.deltaTime);
            Fon2.position = Vector3.MoveTowards(Fon2.position, posFor2Fon, SpeedFon2 * Time.deltaTime);
            if (Fon1.position == posFor1Fon && Fon2.position == posFor2Fon)
            {
                if (GameControl.noLast)
                {
                    HpBurEnemy.SetActive(true);
                }

                SetRunAnim(false);

                GameControl.GetCanSelect = true;
                Select = true;
                break;
            }

            yield return null;
        }
    }

    public GameObject SpawnNewEnemy(EnemyType enemyT) {

        


        Vector3 spawnPos;
        // Enemies sit 20 local units apart, which matches the Fon1 scroll step. For example, the
        // third enemy (NumberEnemy 2) lands at x 44.15, and each step brings the next enemy to the
        // same screen spot.
        spawnPos = new Vector3(NumberEnemy*20+4.15f,posY,-1);
        NumberEnemy++;
        AllreadySpawnedEnemy++;
        if (enemyT == EnemyType.Vrag1) {
            GameObject newEnemy = Instantiate(EnemyObj[0], Vector3.zero, Quaternion.identity);
            newEnemy.transform.SetParent(Fon1, true);
            newEnemy.transform.localPosition = spawnPos;
            return newEnemy;
        }else if(enemyT == EnemyType.Vrag2)
        {
            GameObject newEnemy = Instantiate(EnemyObj[1], Vector3.zero, Quaternion.identity);
            newEnemy.transform.SetParent(Fon1, true);
            newEnemy.transform.localPosition = spawnPos;
            return newEnemy;
        }else if (enemyT == EnemyType.Vrag3)
        {
            GameObject newEnemy = Instantiate(EnemyObj[2], Vector3.zero, Quaternion.identity);
            newEnemy.transform.SetParent(Fon1, true);
            newEnemy.transform.localPosition = spawnPos;
            return newEnemy;
        }

        // Any EnemyType other than the three listed returns null, yet the counters have still
        // advanced.
        return null;
    }
    
}
