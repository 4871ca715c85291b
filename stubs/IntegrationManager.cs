// Stand-in for the ad and analytics integration: it shows no ad and answers a rewarded video at once.
using System;
using UnityEngine;

namespace Zalrotro
{
    public class IntegrationManager : MonoBehaviour
    {
        public static IntegrationManager Instance;
        public bool videoAvailable = true;
        public string videoResult = "Finished";

        public event Action<string, string, int> OnRewardedVideoCallBack;

        void Awake()
        {
            Instance = this;
        }

        public bool hasUnityAds_RewardedVideo() => videoAvailable;

        public bool hasChartBoostAds_RewardedVideo() => false;

        public void ShowUnityAds_RewardedVideo(string type, int value) => OnRewardedVideoCallBack?.Invoke(videoResult, type, value);

        public void UpdateAnalytics(string eventName) => Debug.Log("analytics " + eventName);

        public void ShowInterstitial() => Debug.Log("interstitial ad");
    }
}
