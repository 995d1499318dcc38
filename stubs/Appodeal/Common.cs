// Stand-in for the ad SDK's listener and client interfaces (AppodealAds.Unity.Common).
namespace AppodealAds.Unity.Common
{
    /// <summary>
    /// The SDK's banner listener also has failed-to-load and clicked callbacks, which this stub
    /// lacks.
    /// </summary>
    public interface IBannerAdListener
    {
        void onBannerLoaded(bool isPrecache);
        void onBannerShown();
    }

    public interface IInterstitialAdListener
    {
        void onInterstitialLoaded(bool isPrecache);
        void onInterstitialShown();
        void onInterstitialClosed();
    }

    public interface IRewardedVideoAdListener
    {
        void onRewardedVideoLoaded();
        void onRewardedVideoFailedToLoad();
        void onRewardedVideoShown();
        void onRewardedVideoFinished(int amount, string name);
        void onRewardedVideoClosed(bool finished);
    }

    public interface IAppodealAdsClient
    {
        void setBannerCallbacks(IBannerAdListener listener);
        void setInterstitialCallbacks(IInterstitialAdListener listener);
        void setRewardedVideoCallbacks(IRewardedVideoAdListener listener);
        void initialize(string appKey, int adTypes);
        void show(int adTypes);
        void hide(int adTypes);
        bool isLoaded(int adTypes);
        bool canShow(int adTypes);
    }
}
