/*
 * Holds two per-level cost tables set in the inspector and returns the entry at a level index; an
 * index outside the array throws.
 */
using UnityEngine;
using UnityEngine.UI;

public  class  CostUp : MonoBehaviour
{
   

    [SerializeField]
    private int[] cRes1 = new int[20];
    [SerializeField]
    private int[] cRes2 = new int[20];
    
	
    public int GetCostR1(int lvl)
    {
        return cRes1[lvl];
    }

    public int GetCostR2(int lvl)
    {
        return cRes2[lvl];
    }


}
