// Stand-in for the ad SDK's Android client: no network; the types given to initialize count as loaded, and a shown ad closes a frame later.
using System;
using System.Collections.Generic;
using AppodealAds.Unity.Api;
using AppodealAds.Unity.Common;
using UnityEngine;

namespace AppodealAds.Unity.Android
{
    public class AndroidAppodealClient : IAppodealAdsClient
    {
        /// <summary>
        /// Tests set this to false to say that no rewarded video is loaded.
        /// </summary>
        public static bool RewardedVideoAvailable = true;

        private IBannerAdListener _bannerListener;
        private IInterstitialAdListener _interstitialListener;
        private IRewardedVideoAdListener _rewardedVideoListener;
        private int _loaded;
        private AdFrameRunner _runner;
        // The banner's view: an object "AdBanner" in the world while the banner shows (a new world has none).
        private GameObject _banner;

        public void setBannerCallbacks(IBannerAdListener listener)
        {
            _bannerListener = listener;
        }

        public void setInterstitialCallbacks(IInterstitialAdListener listener)
        {
            _interstitialListener = listener;
        }

        public void setRewardedVideoCallbacks(IRewardedVideoAdListener listener)
        {
            _rewardedVideoListener = listener;
        }

        public void initialize(string appKey, int adTypes)
        {
            _loaded = adTypes;
            if (Has(adTypes, Appodeal.BANNER) && _bannerListener != null)
            {
                _bannerListener.onBannerLoaded(false);
            }

            if (Has(adTypes, Appodeal.INTERSTITIAL) && _interstitialListener != null)
            {
                _interstitialListener.onInterstitialLoaded(false);
            }

            if (Has(adTypes, Appodeal.REWARDED_VIDEO) && _rewardedVideoListener != null)
            {
                if (RewardedVideoAvailable)
                {
                    _rewardedVideoListener.onRewardedVideoLoaded();
                }
                else
                {
                    _rewardedVideoListener.onRewardedVideoFailedToLoad();
                }
            }
        }

        /// <summary>
        /// A banner stays shown until hidden; an interstitial or rewarded video reports shown now and
        /// closed on the next frame, as if the player closed it at once.
        /// </summary>
        public void show(int adTypes)
        {
            if (Has(adTypes, Appodeal.BANNER) || Has(adTypes, Appodeal.BANNER_BOTTOM))
            {
                if (isLoaded(Appodeal.BANNER))
                {
                    if (_banner == null)
                    {
                        _banner = new GameObject("AdBanner");
                    }

                    _banner.SetActive(true);
                    _bannerListener?.onBannerShown();
                }
            }
            else if (Has(adTypes, Appodeal.INTERSTITIAL) && isLoaded(Appodeal.INTERSTITIAL))
            {
                _interstitialListener.onInterstitialShown();
                NextFrame(() => _interstitialListener.onInterstitialClosed());
            }
            else if (Has(adTypes, Appodeal.REWARDED_VIDEO) && isLoaded(Appodeal.REWARDED_VIDEO))
            {
                _rewardedVideoListener.onRewardedVideoShown();
                NextFrame(() =>
                {
                    _rewardedVideoListener.onRewardedVideoFinished(1, "reward");
                    _rewardedVideoListener.onRewardedVideoClosed(true);
                });
            }
        }

        /// <summary>
        /// Hides the banner's view; no listener hears of it.
        /// </summary>
        public void hide(int adTypes)
        {
            if (Has(adTypes, Appodeal.BANNER) && _banner != null)
            {
                _banner.SetActive(false);
            }
        }

        public bool isLoaded(int adTypes)
        {
            return Has(_loaded, adTypes) && (RewardedVideoAvailable || !Has(adTypes, Appodeal.REWARDED_VIDEO));
        }

        public bool canShow(int adTypes)
        {
            return isLoaded(adTypes);
        }

        private static bool Has(int adTypes, int type)
        {
            return (adTypes & type) == type;
        }

        private void NextFrame(Action action)
        {
            // Made again when a new world has destroyed the last one.
            if (_runner == null)
            {
                _runner = new GameObject("AdRunner").AddComponent<AdFrameRunner>();
            }

            _runner.Add(action);
        }
    }

    /// <summary>
    /// A hidden object that runs the ad callbacks due on a later frame.
    /// </summary>
    class AdFrameRunner : MonoBehaviour
    {
        private List<KeyValuePair<int, Action>> _due = new List<KeyValuePair<int, Action>>();

        public void Add(Action action)
        {
            _due.Add(new KeyValuePair<int, Action>(Time.frameCount, action));
        }

        private void Update()
        {
            foreach (KeyValuePair<int, Action> entry in _due.FindAll(d => d.Key < Time.frameCount))
            {
                _due.Remove(entry);
                entry.Value();
            }
        }
    }
}
