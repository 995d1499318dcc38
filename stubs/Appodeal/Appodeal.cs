// Stand-in for the ad SDK's static Appodeal API: hands each call on to the client from AppodealAdsClientFactory.
using AppodealAds.Unity.Common;

namespace AppodealAds.Unity.Api
{
    public class Appodeal
    {
        // Ad types, one bit each so that they combine with |.
        public const int INTERSTITIAL = 1;
        public const int BANNER = 2;
        public const int BANNER_BOTTOM = 4;
        public const int REWARDED_VIDEO = 8;

        /// <summary>
        /// Only None exists in this stub, while the SDK's LogLevel also has Debug and Verbose.
        /// </summary>
        public enum LogLevel
        {
            None
        }

        private static IAppodealAdsClient _client;

        private static IAppodealAdsClient Client
        {
            get
            {
                if (_client == null)
                {
                    _client = AppodealAdsClientFactory.GetAppodealAdsClient();
                }

                return _client;
            }
        }

        // Permissions, ad networks, the SDK's log and its test ads do not exist here.
        public static void disableLocationPermissionCheck()
        {
        }

        public static void disableWriteExternalStoragePermissionCheck()
        {
        }

        public static void disableNetwork(string network)
        {
        }

        public static void setLogLevel(LogLevel level)
        {
        }

        public static void setTesting(bool testing)
        {
        }

        public static void setBannerCallbacks(IBannerAdListener listener)
        {
            Client.setBannerCallbacks(listener);
        }

        public static void setInterstitialCallbacks(IInterstitialAdListener listener)
        {
            Client.setInterstitialCallbacks(listener);
        }

        public static void setRewardedVideoCallbacks(IRewardedVideoAdListener listener)
        {
            Client.setRewardedVideoCallbacks(listener);
        }

        public static void initialize(string appKey, int adTypes)
        {
            Client.initialize(appKey, adTypes);
        }

        public static void show(int adTypes)
        {
            Client.show(adTypes);
        }

        public static void hide(int adTypes)
        {
            Client.hide(adTypes);
        }

        public static bool isLoaded(int adTypes)
        {
            return Client.isLoaded(adTypes);
        }

        public static bool canShow(int adTypes)
        {
            return Client.canShow(adTypes);
        }
    }
}
