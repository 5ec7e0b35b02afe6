/*
 * Holds ad state shared across scenes: the ad name to show next, a check for a rewarded ad, and a
 * play counter.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class AdsManager
{
    public const string REWARD_VIDEO = "rewardedVideo";

    public static string AdName = string.Empty;
    private static int playCount;

    public static bool ShowAd
    {
        get
        {
            Debug.Log(playCount);
            // Each read while ads are supported advances the counter, so after InitAds sets it to
            // 1, reads return true when it is 7, 14, 21 and so on.
            return Advertisement.isSupported && playCount++ % 7 == 0;
        }
    }

    public static bool IsReward
    {
        get { return AdName == REWARD_VIDEO; }
    }

    public static void InitAds()
    {
        Advertisement.Initialize("YOUR_GAME_ID");
        playCount = 1;
    }
}
