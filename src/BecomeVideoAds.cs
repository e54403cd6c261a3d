/*
 * Creates one Unity component on demand that initializes Unity Ads, shows a video ad, and raises a
 * static event only when playback finishes. ShowVideo tries Unity Ads, then the second provider,
 * and stops at the first that reports it started an ad.
 */
using UnityEngine;
using System;
using UnityEngine.Advertisements;

public class BecomeVideoAds : MonoBehaviour
{
    private static BecomeVideoAds _instance;
    public static BecomeVideoAds Instance
    {
        get
        {  
            // The first read creates a GameObject and keeps its component. Later reads return that
            // same component.
            if (_instance == null) 
            { 
                GameObject newObj = new GameObject("BecomeVideoAds"); 
                newObj.AddComponent<BecomeVideoAds>(); 
                _instance = newObj.GetComponent<BecomeVideoAds>(); 
            } 

            return _instance; 
        }
    }

    public static event Action BecomeVideoAdsFinished;

    public void VideoStart()
    {
        // Does nothing on unsupported platforms or once initialized, so repeat calls have no
        // effect.
        if (Advertisement.isSupported && !Advertisement.isInitialized)
        {
            Advertisement.Initialize(BecomeSettings.Instance.VideoUnityAdsKey);
        }
    }

    public void ShowVideo()
    {
        if (ShowUnityAd())
        {
            return;         
        }

        if (ShowVungle())
        {
            return;
        }
    }

    public bool IsEnableVideoAD()
    {
        return true;
    }

    public bool ShowUnityAd()
    {
        if (Advertisement.IsReady())
        {
            ShowOptions opt = new ShowOptions();
            // Skipped or failed results do not raise BecomeVideoAdsFinished.
            opt.resultCallback = delegate(ShowResult result)
            {
                if (result == ShowResult.Finished)
                {
                    if (BecomeVideoAdsFinished != null)
                    {
                        BecomeVideoAdsFinished();
                    }
                }
            };
            Advertisement.Show (null, opt);
            return true;
        }

        return false;
    }

    public bool ShowVungle()
    {
        // Always false, so ShowVideo ends after the Unity Ads attempt.
        return false;
    }
}
