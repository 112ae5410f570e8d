/*
 * Holds the text and image slots that AnimShopLoader fills in, and destroys its own object when
 * DeleteThis is called.
 */
using UnityEngine;
using UnityEngine.UI;


public class AnimShopValues : MonoBehaviour
{
    public Text minesGoldCount;
    public Image TextureByestResource;
    public Text plusByestResource;

    public void DeleteThis()
    {
        Destroy(gameObject);
    }
}
