// Stand-in for the Fyber ads SDK (FyberPlugin), which always fills: a request raises AdAvailable
// with an ad of its format; Ad.Start raises AdStarted, then AdFinished with status Ok and
// "CLOSE_FINISHED", or with status Error when there is no network to play it over.
using System;

namespace FyberPlugin
{
    public enum AdFormat
    {
        REWARDED_VIDEO,
        INTERSTITIAL
    }

    public enum AdStatus
    {
        Ok,
        Error
    }

    public class RequestError
    {
    }

    public class AdResult
    {
        public AdStatus Status { get; internal set; }

        public AdFormat AdFormat { get; internal set; }

        public string Message { get; internal set; }
    }

    public class Ad
    {
        public AdFormat AdFormat { get; internal set; }

        public void Start()
        {
            FyberCallback.Started(this);
            bool offline = UnityEngine.Application.internetReachability == UnityEngine.NetworkReachability.NotReachable;
            FyberCallback.Finished(new AdResult { Status = offline ? AdStatus.Error : AdStatus.Ok, AdFormat = AdFormat, Message = offline ? "NO_NETWORK" : "CLOSE_FINISHED" });
        }
    }

    public static class FyberCallback
    {
        public static event Action<Ad> AdAvailable;
        public static event Action<AdFormat> AdNotAvailable;
        public static event Action<RequestError> RequestFail;
        public static event Action<string> NativeError;
        public static event Action<Ad> AdStarted;
        public static event Action<AdResult> AdFinished;

        internal static void Available(Ad ad)
        {
            AdAvailable?.Invoke(ad);
        }

        internal static void Started(Ad ad)
        {
            AdStarted?.Invoke(ad);
        }

        internal static void Finished(AdResult result)
        {
            AdFinished?.Invoke(result);
        }
    }

    // The stand-in has no server to sign in to, so the app id and token go nowhere.
    public class Fyber
    {
        public static Fyber With(string appId)
        {
            return new Fyber();
        }

        public Fyber WithSecurityToken(string securityToken)
        {
            return this;
        }

        public void Start()
        {
        }
    }

    public class RewardedVideoRequester
    {
        public static RewardedVideoRequester Create()
        {
            return new RewardedVideoRequester();
        }

        public void Request()
        {
            FyberCallback.Available(new Ad { AdFormat = AdFormat.REWARDED_VIDEO });
        }
    }

    public class InterstitialRequester
    {
        public static InterstitialRequester Create()
        {
            return new InterstitialRequester();
        }

        public void Request()
        {
            FyberCallback.Available(new Ad { AdFormat = AdFormat.INTERSTITIAL });
        }
    }
}
