/*
 * Wraps Unity Ads for one rewarded zone. Initialize, IsSupported and IsReady report nothing
 * available when AndroidPlugin.Core.IsGoogleTV is true. Show plays an ad with a result callback,
 * and that callback turns the result into a call to one of three static handlers that callers
 * assign beforehand.
 */
using System;
using UnityEngine;
using UnityEngine.Advertisements;

public static class UnityAdsHelper
{
    #region Public Methods

    static bool Testing = false;
    static string AppID = "YOUR_UNITY_ADS_GAME_ID";
    static string ZoneID = "rewardedVideoZone";

    public static void Initialize()
    {
        if (IsSupported)
        {
            Advertisement.Initialize(AppID, Testing);
        }
    }

    public static bool IsSupported
    {
        get
        {
            if (AndroidPlugin.Core.IsGoogleTV()) return false;
            return Advertisement.isSupported;
        }
    }

    public static bool IsReady
    {
        get
        {
            if (AndroidPlugin.Core.IsGoogleTV()) return false;
            return Advertisement.IsReady(ZoneID);
        }
    }

    public static bool Show()
    {
        // Returns false without showing when an ad is already playing or the zone is not ready;
        // this check does not consult IsGoogleTV.
        if (!Advertisement.isShowing && Advertisement.IsReady(ZoneID))
        {
            ShowOptions options = new ShowOptions();
            options.resultCallback = ShowCallBack;

            Advertisement.Show(ZoneID, options);
            return true;
        }

        return false;
    }

    private static void ShowCallBack(ShowResult r)
    {
        // Unassigned handlers are skipped. Each handler is a single static slot, so assigning one
        // replaces the previous one for every caller.
        switch (r)
        {
            case ShowResult.Finished:
                if (OnAdFinished != null)
                    OnAdFinished();
                break;
            case ShowResult.Failed:
                if (OnAdFailed != null)
                    OnAdFailed();
                break;
            case ShowResult.Skipped:
                if (OnAdSkipped != null)
                    OnAdSkipped();
                break;
        }
    }

    #endregion

    #region CallBack

    public static Action OnAdSkipped
    {
        get;
        set;
    }

    public static Action OnAdFailed
    {
        get;
        set;
    }

    public static Action OnAdFinished
    {
        get;
        set;
    }

    #endregion
}
