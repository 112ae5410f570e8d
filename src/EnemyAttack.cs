/*
 * Spawns a copy of AnimObject at a fixed point when the component wakes, flies it to this object's
 * x and y, then removes it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyAttack : MonoBehaviour {

    public GameObject AnimObject;
    Vector3 posSpawn = new Vector3(12f, 15.8f, -2f);
    void Awake() {
        StartCoroutine("moveObj");
    }

    public IEnumerator moveObj() {
        GameObject addObj  = Instantiate(AnimObject, posSpawn, Quaternion.identity);
        Vector3 endPoss = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y,-2f);
        // It moves at 74 units per second with z held at -2. One second after it arrives, the copy
        // is destroyed, then this component, but not its GameObject.
        while (endPoss!=addObj.transform.position) {
            addObj.transform.position = Vector3.MoveTowards(addObj.transform.position, endPoss, 74 * Time.deltaTime);
            yield return null;
        }
        yield return new WaitForSeconds(1);
        Destroy(addObj.gameObject);
        Destroy(this);
    }
}
