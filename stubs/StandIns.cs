// Host surface over every stand-in: one call that gives tests a fresh engine and fresh SDK state.
using NiobiumStudios;

public static class StandIns
{
    public static void ResetAll()
    {
        UnityEngine.EngineHost.Reset();
        Facebook.Unity.FB.ResetStandIn();
        com.adjust.sdk.Adjust.ResetStandIn();
        UnityEngine.Purchasing.UnityPurchasing.ResetStandIn();
        UnityEngine.Advertisements.Advertisement.ResetStandIn();
        OneSignal.ResetStandIn();
        DailyRewardsCore<DailyRewards>.ResetInstance();
    }
}
