/*
 * Starts one endless coroutine that may fire the Animator's "Action" trigger every 8 to 23
 * seconds, so the extra animation plays at irregular times.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class ActionTimer : MonoBehaviour 
{
    Animator myAnim;
	void Start ()
    {
        myAnim = GetComponent<Animator>();
        StartCoroutine(Action());
	}
    IEnumerator Action()
    {
        do
        {
            yield return null;
            float delay = Random.Range(8f, 23f);
            yield return new WaitForSeconds(delay);
            // Integer Range excludes the top value, so roll is 0 to 9 and only 7, 8 or 9 pass: a
            // 30% chance.
            int roll = Random.Range(0, 10);
            if (roll >= 7)
            {
                myAnim.SetTrigger("Action");
            }
            yield return null;
        }
        while (true);
    }
}
