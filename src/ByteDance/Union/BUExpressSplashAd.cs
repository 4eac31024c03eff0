using UnityEngine;

namespace ByteDance.Union
{
    /// <summary>
    /// 开屏广告
    /// </summary>
    public sealed class BUExpressSplashAd
    {
        /// <summary>
        /// set Ad interaction listener
        /// </summary>
        /// <param name="listener"></param>
        public void SetSplashInteractionListener(ISplashAdInteractionListener listener)
        {
        }

        /// <summary>
        /// This body is empty, like SetSplashInteractionListener's: the listener is neither stored
        /// nor forwarded.
        /// </summary>
        public void SetDownloadListener(IAppDownloadListener listener)
        {
        }
    }
}
