using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The reward wheel. DoSpinn turns it about z for SpinTime seconds, a few full turns and then on to
/// a random angle, slowing down to a stop, and pays the sector it stopped on through the
/// VideoRevard of the main camera, once per spin.
/// </summary>
public class SpinCruve : MonoBehaviour
{
    float SpinTime = 4f;
    int FullTurns = 3;

    //текущий угол колеса в градусах 0..360
    float angle = 0f;

    public void DoSpinn()
    {
        StopCoroutine("SpinCuruntin");
        StartCoroutine("SpinCuruntin");
    }

    IEnumerator SpinCuruntin()
    {
        float startAngle = angle;
        float finalAngle = Random.Range(0f, 360f);
        if (finalAngle >= 360f)
        {
            finalAngle = 0f;
        }
        // Always forward: full turns plus the way from the current angle to the final one.
        float way = FullTurns * 360f + finalAngle - startAngle;
        if (finalAngle < startAngle)
        {
            way += 360f;
        }
        float time = 0f;
        while (time < SpinTime)
        {
            time += Time.deltaTime;
            float t = Mathf.Min(time / SpinTime, 1f);
            // Ease-out: fast at first, the speed falling to zero at the end.
            float passed = way * (1f - (1f - t) * (1f - t));
            angle = (startAngle + passed) % 360f;
            transform.eulerAngles = new Vector3(0f, 0f, angle);
            yield return null;
        }
        angle = finalAngle;
        transform.eulerAngles = new Vector3(0f, 0f, angle);
        Camera.main.GetComponent<VideoRevard>().GetReward(angle);
    }
}
