/*
 * Logs ad calls instead of showing anything and reports every type as showable. It fakes
 * visibility with a timer: each Visible call adds the frame's delta time, and once the total
 * passes two seconds it resets and returns false.
 */
using Belvero.Extensions.Ads.Api;
using UnityEngine;

namespace Belvero.Extensions.Ads.Impl
{
    public class DebugAdAdapter : IAdAdapter
    {
        private float _timer;

        public bool CanShow(AdType type)
        {
            return true;
        }

        public bool Hide(AdType type)
        {
            Debug.Log(string.Format("Hide ads: {0}", type));
            return true;
        }

        public bool Show(AdType type)
        {
            Debug.Log(string.Format("Show ads: {0}", type));
            if (type == AdType.Interstitial)
            {
                // Only interstitials restart the timer, so other types share whatever time has
                // already built up.
                _timer = 0;
            }
            return true;
        }

        public bool Visible(AdType type)
        {
            _timer += Time.deltaTime;
            Debug.Log(_timer);
            if (_timer > 2)
            {
                _timer = 0;
                return false;
            }
            return true;
        }
    }
}
