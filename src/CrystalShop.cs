/*
 * Spends crystals for GoldCount gold through ProviderValue, refreshing the resource display on
 * success or opening the gold shop panel with a sound otherwise.
 */
using UnityEngine;

public class CrystalShop : MonoBehaviour
{
    public Animator GoldShopAnim;

    public void ByCrystal(int GoldCount)
    {
        if (ProviderValue.ByCrystForGold(GoldCount))
            Camera.main.GetComponent<ResourVisabler>().ResetValue();
        else
        {
            GoldShopAnim.SetTrigger("Opn");
            Camera.main.GetComponent<AudioControl>().OpnPanel();
        }
    }
}
