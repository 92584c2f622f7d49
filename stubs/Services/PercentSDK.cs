// Stand-in for the game maker's SDK (cross promotion, event tracking, config, device id): plain local services that log.
using System;
using UnityEngine;

namespace Percent
{
    public static class CrossPromotion
    {
        public static void showAds() => Debug.Log("Cross promotion stand-in: the cross promotion would show");
    }

    public static class Config
    {
        public static int GAME_ID = 1;
    }

    public static class UUIDLoader
    {
        const string Key = "uuid";

        public static bool hasUUID() => PlayerPrefs.HasKey(Key);

        public static string tryGetUUID()
        {
            if (!hasUUID()) PlayerPrefs.SetString(Key, Guid.NewGuid().ToString());
            return PlayerPrefs.GetString(Key);
        }
    }
}

namespace Percent.Event
{
    public class PercentTracker : MonoBehaviour
    {
        public void triggerSeeAdsReward() => Debug.Log("Tracker stand-in: rewarded ad seen");
        public void triggerInAppPurchase(string productId) => Debug.Log("Tracker stand-in: in-app purchase " + productId);
    }
}
