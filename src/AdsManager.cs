/*
 * Holds the AdsVideoEndError result type that AdsFyber passes to rewarded-video callbacks; its
 * singleton instance also hosts AdsFyber's polling coroutines.
 */
using System;
using UnityEngine;
public class AdsManager : SingletonMono<AdsManager>
{
    public bool AutoRequestVideo;
    public enum AdsVideoEndError
    {
        /// <summary>
        /// The default result, also sent when no video was ready; None means the video was watched
        /// to the end.
        /// </summary>
        UserCancel,
        None
    }
    event Action<bool> OnAdsVideoAvaiable;
    private void Start()
    {
    }
    private void OnEnable()
    {
    }
    private void OnDisable()
    {
    }
    public void RequestVideo()
    {
    }
    public bool ShowVideo(Action<AdsVideoEndError> callback)
    {
        return false;
    }
    private void OnAdsAvalable(bool result)
    {
    }
    public void RegisterAdsAvailableCallback(Action<bool> callback)
    {
    }
    public void UnRegisterAdsAvailableCallback(Action<bool> callback)
    {
    }
    public bool IsVideoAvaiable()
    {
        return false;
    }
    public bool IsInterstitialAvaiable()
    {
        return false;
    }
    public bool ShowInterstitial()
    {
        return false;
    }

}
