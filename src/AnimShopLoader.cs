/*
 * Shows a purchase feedback popup. DoShop loads the ShopAnim prefab from Resources and parents it
 * under this object. It then fills the prefab's AnimShopValues with the gold spent, the resource
 * gained and that resource's sprite, and plays a sound unless sound is muted.
 */
using UnityEngine;
using UnityEngine.UI;
public class AnimShopLoader : MonoBehaviour
{

    public int minesGold;
    public int plusRes2;
    public Sprite veBy;

    public AudioSource mysound;
    public void DoShop()
    {
        GameObject obj = Instantiate(Resources.Load("ShopAnim"),Vector3.zero,Quaternion.identity) as GameObject;
        // Passing false keeps the prefab's local layout instead of preserving its world position
        // under the new parent.
        obj.transform.SetParent(gameObject.transform,false);

        AnimShopValues myValue = obj.GetComponent<AnimShopValues>();
        myValue.minesGoldCount.text = "-"+ minesGold.ToString();
        myValue.plusByestResource.text = "+" + plusRes2.ToString();
        myValue.TextureByestResource.sprite = veBy;

        if (ProviderValue.SoundIsMuted() == false)
        {
            mysound.Play();
        }
    }
       
	
}
