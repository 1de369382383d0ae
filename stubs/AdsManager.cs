// Stand-in for the ad service, which can't be had here: every ad is reported as watched at once.
using System;
using UnityEngine;

public enum AdsState
{
    AdsState_playOk,
    AdsState_playFail,
}

public class PalyAdsInfo
{
    public AdsState asdState = AdsState.AdsState_playFail;
    public Action<PalyAdsInfo> palyAdsCallBack;
}

public class AdsManager
{
    public static AdsManager Instance { get; } = new AdsManager();

    public void Ready()
    {
    }

    /// <summary>
    /// This stub never shows an ad: it marks the ad played and calls back before returning.
    /// </summary>
    public void PlayAds(PalyAdsInfo info)
    {
        Engine.Print("[ads] played");
        info.asdState = AdsState.AdsState_playOk;
        if (info.palyAdsCallBack != null)
        {
            info.palyAdsCallBack(info);
        }
    }
}
