/*
 * Lets UI or animation events hide or destroy this object.
 */
using UnityEngine;

public class ForInterfacesDisable : MonoBehaviour
{
	public void SetActiveFalse()
	{
		gameObject.SetActive(false);
	}
    public void delete()
    {
        Destroy(gameObject);
    }
}
