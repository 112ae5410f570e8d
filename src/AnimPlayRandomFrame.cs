/*
 * Starts the "GoldImgIdle" state at a random normalized time, so copies animate out of step.
 */
using UnityEngine;

public class AnimPlayRandomFrame : MonoBehaviour 
{
	void Start ()
    {
        Animator myAnim = GetComponent<Animator>();
        myAnim.Play("GoldImgIdle", 0, Random.Range(0f, 1f));
    }
}
