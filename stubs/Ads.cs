// Stand-ins for the ad and sign-in services: the Pangle ad SDK (ByteDance.Union), its ad loader
// (Example), AdMob (AdMobManager) and the WeChat sign-in and cash-out client (WZManager, Login).
// Not rebuilt: they answer "no ad" and "not signed in", never pay out, and never store the
// preferences that a real sign-in or payout would.
using UnityEngine;

namespace ByteDance.Union
{
    public enum AdSlotType { Banner, InteractionAd, Splash, CachedSplash, Feed, RewardVideo, FullScreenVideo, DrawFeed }

    public enum AdOrientation { Vertical, Horizontal }

    public interface IDislikeInteractionListener { }

    public interface ISplashAdInteractionListener { }

    public interface IAppDownloadListener { }

    public class DislikeInteractionCallback
    {
        public DislikeInteractionCallback(IDislikeInteractionListener listener) { }
    }

    public sealed class ExpressAd
    {
        public int handle;
    }

    public sealed class RewardVideoAd { }

    public sealed class NativeAdManager
    {
        private static readonly NativeAdManager manager = new NativeAdManager();
        public static NativeAdManager Instance() => manager;
        /// <summary>
        /// This stub only logs; the Pangle SDK's call frees the native ad that the handle refers
        /// to.
        /// </summary>
        public void DestoryExpressAd(int handle) => Debug.Log("[ad stand-in] DestoryExpressAd " + handle);
    }
}

public class Example : MonoBehaviour
{
    public static Example instance;
    public ByteDance.Union.RewardVideoAd rewardAd;
    public ByteDance.Union.ExpressAd mExpressBannerAd;
    public ByteDance.Union.ExpressAd mExpressFeedad;

    private void Awake() => instance = this;
    private static void Say(string what) => Debug.Log("[ad stand-in] " + what);
    public void LoadRewardAd() => Say("LoadRewardAd: no ad");
    public void ShowRewardAd() => Say("ShowRewardAd: no ad to show");
    public void LoadExpressBannerAd() => Say("LoadExpressBannerAd: no ad");
    public void ShowExpressBannerAd() => Say("ShowExpressBannerAd: no ad to show");
    public void LoadExpressFeedAd() => Say("LoadExpressFeedAd: no ad");
    public void ShowExpressFeedAd() => Say("ShowExpressFeedAd: no ad to show");
    public void DisposeAds() => Say("DisposeAds");
    public void OnCancelAD() => Say("OnCancelAD");
}

public class AdMobManager
{
    public void AdMobStart() => Debug.Log("[AdMob stand-in] AdMobStart");
    public void showBannerAd() => Debug.Log("[AdMob stand-in] showBannerAd: no ad");
    public void showInterstitial() => Debug.Log("[AdMob stand-in] showInterstitial: no ad");
}

public class WZManager : MonoBehaviour
{
    public static WZManager instance;
    private void Awake() => instance = this;
    public void WXLogin() => Debug.Log("[WeChat stand-in] WXLogin: not signed in");
    public void GetUserInfo() => Debug.Log("[WeChat stand-in] GetUserInfo: not signed in");
    public void GetCash(float money) => Debug.Log("[WeChat stand-in] GetCash " + money + ": request not confirmed");
}

public class Login
{
    public void WxLogin() => Debug.Log("[WeChat stand-in] WxLogin: not signed in");
}
