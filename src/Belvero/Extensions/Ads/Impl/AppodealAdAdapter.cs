/*
 * Connects the ad abstraction to the Appodeal SDK. The constructor configures and initializes the
 * SDK for interstitial, banner and rewarded video, then shows a bottom banner at once. Show, Hide
 * and CanShow translate each ad type to Appodeal's integer constant and call the SDK. A per-type
 * dictionary records visibility: a successful Show and the shown callbacks set it, and the closed
 * or finished callbacks clear it. Visible reads that dictionary, so a caller can poll it until an
 * ad closes.
 */
using System.Collections.Generic;
using AppodealAds.Unity.Api;
using AppodealAds.Unity.Common;
using Belvero.Extensions.Ads.Api;

namespace Belvero.Extensions.Ads.Impl
{
    public class AppodealAdAdapter : IAdAdapter, IRewardedVideoAdListener, IInterstitialAdListener, IBannerAdListener
    {
        private static readonly string ADVERTISING_KEY = "YOUR_APPODEAL_APP_KEY";

        /// <summary>
        /// Filled lazily: an ad type has no entry until Visible or SetVisible first touches it.
        /// </summary>
        private Dictionary<AdType, bool> _adVisibilityStates;

        public AppodealAdAdapter()
        {
            _adVisibilityStates = new Dictionary<AdType, bool>();

            Appodeal.disableLocationPermissionCheck();
            Appodeal.disableWriteExternalStoragePermissionCheck();
            
            Appodeal.disableNetwork("inmobi");
            Appodeal.disableNetwork("mmedia");
            Appodeal.disableNetwork("ogury");

            // Registers this instance as the listener, so the SDK's show and close events reach
            // the callback methods below and keep the visibility dictionary current.
            Appodeal.setBannerCallbacks(this);
            Appodeal.setInterstitialCallbacks(this);
            Appodeal.setRewardedVideoCallbacks(this);

            Appodeal.setLogLevel(Appodeal.LogLevel.None);
            Appodeal.setTesting(false);
            // The three flags are combined with bitwise OR into one mask of the ad types to
            // initialize.
            Appodeal.initialize(ADVERTISING_KEY, Appodeal.INTERSTITIAL | Appodeal.BANNER|Appodeal.REWARDED_VIDEO);

            // Shown directly rather than through Show, so banner visibility here depends only on
            // onBannerShown firing.
            Appodeal.show(Appodeal.BANNER_BOTTOM);
        }

        public bool CanShow(AdType type)
        {
            // Converted before the banner check, so an undefined type throws here as well.
            int internalType = ConvertInternalType(type);

            // Banners are reported showable without asking the SDK whether one is loaded.
            if (type == AdType.Banner)
            {
                return true;
            }
            return Appodeal.isLoaded(internalType) && Appodeal.canShow(internalType);
        }

        public bool Hide(AdType type)
        {
            int internalType = ConvertInternalType(type);
            Appodeal.hide(internalType);
            // Returns true whatever the SDK does, and the visibility entry is left unchanged.
            return true;
        }

        public bool Show(AdType type)
        {
            int internalType = ConvertInternalType(type);

            if (CanShow(type))
            {
                // BANNER identifies the type for the checks, but showing needs a position
                // constant, so it is swapped for BANNER_BOTTOM.
                if (internalType == Appodeal.BANNER)
                {
                    internalType = Appodeal.BANNER_BOTTOM;
                }

                Appodeal.show(internalType);
                // Marked visible at once, so a caller polling Visible right after Show sees true
                // even before the shown callback arrives.
                SetVisible(type, true);
                return true;
            }
            return false;
        }

        public bool Visible(AdType type)
        {
            // A type with no entry is recorded as not visible, so the lookup below cannot fail.
            if (!_adVisibilityStates.ContainsKey(type))
            {
                _adVisibilityStates.Add(type, false);
            }

            return _adVisibilityStates[type];
        }

        private int ConvertInternalType(AdType type)
        {
            // 0 marks an unmatched value, so any AdType not listed in the switch reaches the throw
            // below.
            int internalType = 0;

            switch (type)
            {
                case AdType.Banner:
                    internalType = Appodeal.BANNER;
                    break;

                case AdType.Interstitial:
                    internalType = Appodeal.INTERSTITIAL;
                    break;

                case AdType.RewardedVideo:
                    internalType = Appodeal.REWARDED_VIDEO;
                    break;
            }

            if (internalType == 0)
            {
                throw new System.Exception(string.Format("Undefined type: {0}", type));
            }

            return internalType;
        }

        private void SetVisible(AdType type, bool isVisible)
        {
            if (!_adVisibilityStates.ContainsKey(type))
            {
                _adVisibilityStates.Add(type, isVisible);
            }

            _adVisibilityStates[type] = isVisible;
        }

     
        public void onInterstitialLoaded(bool isPrecache)
        {
            // Called when interstitial is loaded
        }

        public void onInterstitialFailedToLoad()
        {
            // Called when interstitial failed to load
        }

        public void onInterstitialShown()
        {
            // Called when interstitial is shown
            SetVisible(AdType.Interstitial, true);
        }

        /// <summary>
        /// Clearing the flag here is what ends ShowAndWaitForClose's polling loop for
        /// interstitials.
        /// </summary>
        public void onInterstitialClosed()
        {
            // Called when interstitial is closed
            SetVisible(AdType.Interstitial, false);
        }

        public void onInterstitialClicked()
        {
            // Called when interstitial is clicked
        }

      
        public void onBannerLoaded(bool isPrecache)
        {
            // Called when banner is loaded
        }

        public void onBannerFailedToLoad()
        {
            // Called when banner failed to load
        }

        public void onBannerShown()
        {
            // Called when banner is shown
            SetVisible(AdType.Banner, true);
        }

        public void onBannerClicked()
        {
            // Called when banner is clicked
        }

     
        public void onRewardedVideoLoaded()
        {
            // Called when rewarded video is loaded
        }

        public void onRewardedVideoFailedToLoad()
        {
            // Called when rewarded video failed to load
        }

        public void onRewardedVideoShown()
        {
            // Called when rewarded video is shown
            SetVisible(AdType.RewardedVideo, true);
        }

        /// <summary>
        /// Finishing also clears visibility, so waiting ends at either finish or close, whichever
        /// comes first.
        /// </summary>
        public void onRewardedVideoFinished(int amount, string name)
        {
            // Called when rewarded video is finished
			SetVisible(AdType.RewardedVideo, false);
        }

        public void onRewardedVideoClosed(bool finished)
        {
            // Called when rewarded video is closed
            SetVisible(AdType.RewardedVideo, false);
        }
    }
}
