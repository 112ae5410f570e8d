/*
 * Shows energy, crystals, gold and two resources in Text fields, refreshing them whenever
 * ProviderValue.OnAnyResChanged fires while enabled, and updates the energy-restore countdown and
 * energy text about once a second.
 */
using UnityEngine.UI;
using UnityEngine;
using System;

public  class  ResourVisabler : MonoBehaviour
{

    public Text Energy;
    public Text CrystalCount;
    public Text GoldCount;
    public Text Res1Count;
    public Text Res2Count;
    public Text TimeResetValue;
    int EnerCount;
    private float elapsed = 0f;

    void OnEnable()
    {
        // Paired with the removal in OnDisable, so an inactive panel is not updated by the event.
        ProviderValue.OnAnyResChanged += ResetValue;
        elapsed = 0;
        TimeResetValue.text = string.Empty;
        ProviderValue.GetTimeToEnergyRestore();
        ResetValue();
    
    }

    void OnDisable()
    {
        ProviderValue.OnAnyResChanged -= ResetValue;
    }
    void Update()
    {
        // Time accumulates until a full second has passed; only then is the countdown refreshed.
        if (elapsed < 1)
        {
            elapsed += Time.deltaTime;
            return;
        }
        elapsed = 0;
        TimeSpan time = ProviderValue.GetTimeToEnergyRestore();
        
        if (TimeSpan.Compare(time, TimeSpan.Zero) > 0)
        {
            // Only the Minutes and Seconds parts are shown, so 1 hour 2 minutes 5 seconds reads
            // 02:05.
            TimeResetValue.text = string.Format("{0:D2}:{1:D2}", Mathf.Abs(time.Minutes),
                                             Mathf.Abs(time.Seconds));
        }
        else
        {
            TimeResetValue.text = string.Empty;
        }

        Energy.text = ProviderValue.GetEnergy() + "/" + ProviderValue.energyDefaultValue.ToString();
    }
    public void ResetValue()
    {

        Energy.text = ProviderValue.GetEnergy() + "/" + ProviderValue.energyDefaultValue.ToString();
        EnerCount = ProviderValue.GetEnergy();
        CrystalCount.text = ProviderValue.GetCryst().ToString();
        GoldCount.text = ProviderValue.GetGold().ToString();
        // Unity's object truth test skips both resource texts when Res1Count is unassigned; if
        // Res1Count is set, Res2Count must be set too.
        if (Res1Count)
        {
            Res1Count.text = ProviderValue.GetRes1().ToString();
            Res2Count.text = ProviderValue.GetRes2().ToString();
        }

    }
}
