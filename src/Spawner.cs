/*
 * Action spawns ObjToSpawn half a unit above this object at a fixed depth of z -3.3;
 * ActionParticle plays the attack particles only when they are assigned.
 */
using UnityEngine;
public class Spawner : MonoBehaviour 
{
    public GameObject ObjToSpawn;
    public void Action()
    {
        Vector3 SpawnPosition = new Vector3(transform.position.x,transform.position.y+0.5f,-3.3f);
        Instantiate(ObjToSpawn,SpawnPosition,Quaternion.identity);
    }
    public ParticleSystem ParticleAtack;
    public void ActionParticle()
    {
        if (ParticleAtack)
        {
            ParticleAtack.Play();
        }
       
    }
}
