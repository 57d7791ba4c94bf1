/*
 * Stand-in for the ad plugin (AdsManager, eGameStates): no ad network here, so it prints the ad it
 * was asked for and, after a rewarded (INCENTIVE) ad, reports the video as watched.
 */
using System;
using UnityEngine;

public enum eGameStates
{
    MAINMENU,
    INCENTIVE
}

public static class AdsManager
{
    /// <summary>Raised when a rewarded video has been watched to its end.</summary>
    public static event Action RewardedVideoWatched;

    public static void ShowGameStateAd(eGameStates state)
    {
        Engine.Print(state == eGameStates.INCENTIVE ? "[ad] rewarded video" : "[ad] interstitial");
        if (state == eGameStates.INCENTIVE && RewardedVideoWatched != null)
            RewardedVideoWatched();
    }
}
