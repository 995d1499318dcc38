/*
 * Wraps one ad adapter and throttles interstitials. Banners and rewarded videos go straight to the
 * adapter, while an interstitial reaches it only on every eighth request. Playing a rewarded video
 * resets the interstitial counter. ShowAndWaitForClose is a coroutine that checks, shows, then
 * polls the adapter's Visible flag until it turns false, and ends with a half-second pause.
 */
using System.Collections;
using UnityEngine;

namespace Belvero.Extensions.Ads.Api
{
    public class AdController
    {
		private static int AD_SHOW_FREQUENCY = 8;

        private int _adShowRequests = 0;
        private IAdAdapter _adapter;

        private AdController(IAdAdapter adapter)
        {
            _adapter = adapter;
        }

        /// <summary>
        /// Builds the adapter with its parameterless constructor, so any setup that adapter does in
        /// its constructor runs here.
        /// </summary>
        public static AdController Create<T>() where T: IAdAdapter, new()
        {
            IAdAdapter adapter = new T();
            return new AdController(adapter);
        }

        public bool Show(AdType type)
        {
            bool result = false;

            switch(type) 
            {
                case AdType.Banner:
                    result = _adapter.Show(type);
                    break;

                case AdType.Interstitial:
                    _adShowRequests ++;
                    // Example: requests 1 to 7 return false without touching the adapter. The 8th
                    // calls Show and resets the count to 0, even when the adapter returns false.
                    if (_adShowRequests >= AD_SHOW_FREQUENCY)
                    {
                        result = _adapter.Show(type);
                        _adShowRequests = 0;
                    }
                    break;

                case AdType.RewardedVideo: 
                    result = _adapter.Show(type);
                    _adShowRequests = 0;
                    break;
            }
            return result;
        }

        public bool Hide(AdType type)
        {
            return _adapter.Hide(type);
        }

        public bool CanShow(AdType type)
        {
            return _adapter.CanShow(type);
        }

        public IEnumerator ShowAndWaitForClose(AdType type)
        {
            if (CanShow(type))
            {
                // Show still applies the interstitial throttle, so a throttled request ends the
                // coroutine without waiting.
                bool result = Show(type);
				
                if (result)
                {
                    yield return new WaitForEndOfFrame();
					
                    while (_adapter.Visible(type))
                    {
                        yield return false;
                    }
					
                    yield return new WaitForSeconds(0.5f);
                }
            }
        }
    }
}
