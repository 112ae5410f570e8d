/*
 * Thrown projectile. On Awake it asks AnimatorController whether its colour lands a hit (pong),
 * then starts MoveAndDmg with the answer. It flies right by a colour-based distance and up 1 to
 * 2.5 units. A hit flags damage, splashes, plays sounds and calls BedDealDamage. A miss bounces
 * back left and up, splashes, and is destroyed half a second later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Parabola : MonoBehaviour 
{
    AnimatorController AnimConrol;
    Transform thisTransform;
    public EllipsoidParticleEmitter mySplash;
    public ColorBtn myColor;
    public AudioSource myOuput;
    AudioControl SoundControl;
    public AudioSource HitSource;
    public AudioClip pongSound;
    void Awake()
    {
        thisTransform = transform;
        AnimConrol = Camera.main.GetComponent<AnimatorController>();
        SoundControl = Camera.main.GetComponent<AudioControl>();
        PreMoveVoid();
    }
    void PreMoveVoid()
    {
        try
        {
            // If Askpong throws, including when no AnimatorController was found, the throw is
            // treated as a miss.
            StartCoroutine("MoveAndDmg", AnimConrol.Askpong(myColor));
        }
        catch
        {
            StartCoroutine("MoveAndDmg", false);
        }
    }
    IEnumerator MoveAndDmg(bool pong)
    {
        float speed = 0;
        // E.g. a red throw from x 0 ends at x 7, between 1 and 2.5 units higher.
        Vector3 EndPosition = new Vector3(thisTransform.position.x + EndPosX(),thisTransform.position.y+Random.Range(1f,2.5f),thisTransform.position.z);
        yield return null;
        // Hits travel at 25 units per second, misses at 45.
        if (pong)
        {
            Camera.main.GetComponent<GameProcessController>().AnimDealdamage = true;
            speed = 25f;
        }
        else
        {
            speed = 45f;
        }

        if (!ProviderValue.SoundIsMuted())
        {
            myOuput.Play();
        }

        // Exact equality can end the loop because MoveTowards returns the target itself once it is
        // within one step.
        while (EndPosition != thisTransform.position)
        {
            thisTransform.position = Vector3.MoveTowards(thisTransform.position,EndPosition,speed*Time.deltaTime);
            yield return null;
        }
        if (pong)
        {
            mySplash.emit = true;

            // With sound on, the object is destroyed once the throw sound stops; when muted it
            // waits until mySplash is destroyed, since a destroyed Unity object tests false.
            if (!ProviderValue.SoundIsMuted())
            {
                HitSource.Play();
                SoundControl.EnemyDontLikeGetDamage();
                yield return null;
                AnimConrol.BedDealDamage();
                while (myOuput.isPlaying)
                {
                    yield return null;
                }
                Destroy(gameObject);

            }
            else
            {
                AnimConrol.BedDealDamage();
                while (mySplash)
                {
                    yield return null;
                }
                Destroy(gameObject);
            }


        }
        else
        {
            // A miss turns back 4 to 6.5 units left and 3.5 to 5.5 up at a fixed 25 units per
            // second.
            Vector3 EndPosition2 = new Vector3(thisTransform.position.x - Random.Range(4f, 6.5f), thisTransform.position.y + Random.Range(3.5f, 5.5f), thisTransform.position.z);
            yield return null;
            HitSource.PlayOneShot(pongSound);
            while (EndPosition2 != thisTransform.position)
            {
                thisTransform.position = Vector3.MoveTowards(thisTransform.position, EndPosition2, 25f * Time.deltaTime);
                yield return null;
            }
            mySplash.emit = true;
            yield return new WaitForSeconds(0.5f);
            Destroy(gameObject);

        }
    }

    /// <summary>
    /// Horizontal throw distance by colour: green 11, blue 9, red 7, any other 5.
    /// </summary>
    float EndPosX()
    {
        if (myColor == ColorBtn.green)
        {
            return 11f;
        }
        else if (myColor == ColorBtn.blue)
        {
            return 9f;
        }
        else if (myColor == ColorBtn.red)
        {
            return 7f;
        }
        else
        {
            return 5f;
        }
    }
}
