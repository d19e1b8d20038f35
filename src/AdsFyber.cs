/*
 * Wraps the Fyber SDK for one rewarded video and one interstitial. It starts the SDK, polls for
 * new ads on timers, stores each ad the SDK reports as available, and plays it on request. SDK
 * callbacks update the stored ads and clear a single in-flight flag shared by both formats, so
 * only one request of either kind is pending at a time. The end result of a rewarded video goes
 * once to the caller of PlayRewardVideo, and then a new video is requested.
 */
using UnityEngine;
using System.Collections;
using FyberPlugin;
using System;

public class AdsFyber : Singleton<AdsFyber>
{
    /// <summary>
    /// Set whenever any request is sent; cleared by the available, not-available and failure
    /// callbacks.
    /// </summary>
    private bool mOnRequestAds = false;
    public bool AutoRequestAds = true;
    private Action<AdsManager.AdsVideoEndError> OnAdsVideoEnd;
    private Action<bool> RewardVideoAvailableCallback;
    private Ad mVideoAd = null;
    private Ad mInterstitial = null;
    /// <summary>
    /// The availability callback is added with +=, so calling Init again registers it a second
    /// time.
    /// </summary>
    public void Init(Action<bool> rewardVideoAvailableCallback)
    {
        string appId = string.Empty;
        string appToken = string.Empty;
        appId = "YOUR_FYBER_APP_ID";
        appToken = "YOUR_FYBER_SECURITY_TOKEN";
        if (appId == string.Empty)
            return;
        RewardVideoAvailableCallback += rewardVideoAvailableCallback;
        Fyber.With(appId).WithSecurityToken(appToken).Start();
        if (AutoRequestAds)
        {
            // The polling loops run on AdsManager's instance, so they last only as long as that
            // object keeps running coroutines.
            AdsManager.I.StartCoroutine(CRAutoRequestVideo());
            AdsManager.I.StartCoroutine(CRAutoRequestInterstitial());
        }
    }
    /// <summary>
    /// SDK events reach this object only between OnEnable and OnDisable; outside that window the
    /// stored ads and the request flag are not updated.
    /// </summary>
    public  void OnEnable()
    {
        FyberCallback.AdAvailable += OnAdAvailable;
        FyberCallback.AdNotAvailable += OnAdNotAvailable;
        FyberCallback.RequestFail += OnRequestFail;
        FyberCallback.NativeError += OnNativeExceptionReceivedFromSDK;
        FyberCallback.AdStarted += OnAdStarted;
        FyberCallback.AdFinished += OnAdFinished;
    }
    public  void OnDisable()
    {
        FyberCallback.AdAvailable -= OnAdAvailable;
        FyberCallback.AdNotAvailable -= OnAdNotAvailable;
        FyberCallback.RequestFail -= OnRequestFail;
        FyberCallback.NativeError -= OnNativeExceptionReceivedFromSDK;
        FyberCallback.AdStarted -= OnAdStarted;
        FyberCallback.AdFinished -= OnAdFinished;
    }
    private void OnNativeExceptionReceivedFromSDK(string _error)
    {
    }

    private void OnAdAvailable(Ad _ad)
    {
        switch (_ad.AdFormat)
        {
            case AdFormat.REWARDED_VIDEO:
                mVideoAd = _ad;
                break;
            case AdFormat.INTERSTITIAL:
                mInterstitial = _ad;
                break;
        }
        mOnRequestAds = false;
        // Reports whether a rewarded video is held, even when the event concerned an interstitial.
        RewardVideoAvailableCallback(mVideoAd != null);
    }
    private void OnAdNotAvailable(AdFormat _adFormat)
    {
        switch (_adFormat)
        {
            case AdFormat.REWARDED_VIDEO:
                mVideoAd = null;
                break;
            case AdFormat.INTERSTITIAL:
                mInterstitial = null;
                break;
        }
            
        mOnRequestAds = false;
        RewardVideoAvailableCallback(mVideoAd != null);
    }
    private void OnRequestFail(RequestError _error)
    {
        mOnRequestAds = false;
    }
    /// <summary>
    /// Clears the stored video as soon as it starts, so the same ad cannot be started twice and a
    /// new one can be requested.
    /// </summary>
    private void OnAdStarted(Ad ad)
    {
        if (ad.AdFormat == AdFormat.REWARDED_VIDEO)
            mVideoAd = null;
    }
    private void OnAdFinished(AdResult result)
    {
        // Starts as UserCancel and becomes None only when the SDK's message says the video was
        // closed after finishing.
        AdsManager.AdsVideoEndError error = AdsManager.AdsVideoEndError.UserCancel;
        switch (result.Status)
        { 
            case AdStatus.Ok:
            case AdStatus.Error:
                if (result.AdFormat != AdFormat.REWARDED_VIDEO)
                    break;
                if(result.Message == "CLOSE_FINISHED")
                {
                    error = AdsManager.AdsVideoEndError.None;
                }
                if(OnAdsVideoEnd != null)
                {
                    OnAdsVideoEnd(error);
                    // Cleared before RequestRewardedVideo, because CanRequestRewardVideo refuses
                    // while a result callback is still pending.
                    OnAdsVideoEnd = null;
                }    
                RequestRewardedVideo();
                break;
        }
    }

    private void RequestRewardedVideo()
    {
        if (!CanRequestRewardVideo())
            return;
        mOnRequestAds = true;
        RewardedVideoRequester requester = RewardedVideoRequester.Create();
        requester.Request();
    }
    private bool CanRequestRewardVideo()
    {
        // Needs a network connection, no request in flight, no stored video and no pending result
        // callback.
        return (Application.internetReachability != NetworkReachability.NotReachable) && (!mOnRequestAds) && mVideoAd == null && OnAdsVideoEnd == null;
    }
    private IEnumerator CRAutoRequestVideo()
    {
        // Waits 10 real seconds after start. It then checks every 45 seconds while requests are
        // blocked and waits 20 seconds after sending one. Real time keeps the loop running when
        // timeScale is 0.
        yield return new WaitForSecondsRealtime(10);
        while (true)
        {
            if (!CanRequestRewardVideo())
            {
                yield return new WaitForSecondsRealtime(45);
            }
            else
            {
                RequestRewardedVideo();
                yield return new WaitForSecondsRealtime(20);
            }
        }
    }
    public bool PlayRewardVideo(Action<AdsManager.AdsVideoEndError> callback)
    {
        if(mVideoAd != null)
        {
            OnAdsVideoEnd = callback;
            mVideoAd.Start();
            return true;
        }
        else
        {
            // With no ad ready it asks for one, reports UserCancel to the callback at once, and
            // returns false.
            RequestVideo();
            if(callback != null)
                callback(AdsManager.AdsVideoEndError.UserCancel);
            return false;
        }    
    }
    public bool IsVideoAvaiable()
    {
        return mVideoAd != null;
    }
    public void RequestVideo()
    {
        RequestRewardedVideo();
    }
    #region INTERSTITIAL
    private bool CanRequestInterstitial()
    {
        return (Application.internetReachability != NetworkReachability.NotReachable) && (!mOnRequestAds) && (mInterstitial == null);
    }
    private void RequestInterstitial()
    {
        if (!CanRequestInterstitial())
            return;
        mOnRequestAds = true;
        InterstitialRequester requester = InterstitialRequester.Create();
        requester.Request();
    }
    private IEnumerator CRAutoRequestInterstitial()
    {
        yield return new WaitForSecondsRealtime(10);
        while (true)
        {
            if (!CanRequestInterstitial())
            {
                yield return new WaitForSecondsRealtime(45);
            }
            else
            {
                RequestInterstitial();
                yield return new WaitForSecondsRealtime(20);
            }
        }
    }
    public bool IsInterstitialAvaiable()
    {
        return mInterstitial != null;
    }
    public bool ShowInterstitial()
    {
        if(mInterstitial != null)
        {
            mInterstitial.Start();
            // Cleared once shown, so the interstitial loop can fetch the next one.
            mInterstitial = null;
            return true;
        }
        else
        {
            return false;
        }
    }
    #endregion
}
