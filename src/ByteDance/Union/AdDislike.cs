/*
 * Wraps a native Android ad object and forwards dislike calls to it through
 * AndroidJavaObject.Call. The callback setter wraps the managed listener in a
 * DislikeInteractionCallback before passing it across.
 */
using UnityEngine;

namespace ByteDance.Union
{
    /// <summary>
    /// 广告反馈：当用户不喜欢广告时，拉起的广告反馈窗口
    /// </summary>
    public sealed class AdDislike
    {
        private readonly AndroidJavaObject ad;

        /// <summary>
        /// Internal, so only this assembly can wrap a native ad object; the reference is kept for
        /// every later Call.
        /// </summary>
        internal AdDislike(AndroidJavaObject ad)
        {
            this.ad = ad;
        }

        /// <summary>
        /// 拉起默认的dislike dialog样式
        /// </summary>
        public void ShowDislikeDialog()
        {
            ad.Call("showDislikeDialog");
        }

        /// <summary>
        /// 设置dislike回调
        /// </summary>
        /// <param name="listener"></param>
        public void SetDislikeInteractionCallback(IDislikeInteractionListener listener)
        {
            var dislikeInteractionCallback = new DislikeInteractionCallback(listener);
            ad.Call("setDislikeInteractionCallback", dislikeInteractionCallback);
        }
    }
}
