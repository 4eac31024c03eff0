/*
 * Maps each managed AdSlotType to the integer passed to native Android code, and throws
 * NotSupportedException for any value without a case, including integers cast to the enum.
 */
using System;

namespace ByteDance.Union
{
    internal static class AdSlotTypeAndroid
    {
        /// <summary>
        /// Convert the managed type of the AdSlot into the native Android 'AD_SLOT_TYPE' value.
        /// </summary>
        public static int ToAndroid(this AdSlotType type)
        {
            switch (type)
            {
                case AdSlotType.Banner:
                    return 1;
                case AdSlotType.InteractionAd:
                    return 2;
                case AdSlotType.Splash:
                    return 3;
                case AdSlotType.CachedSplash:
                    return 4;
                case AdSlotType.Feed:
                    return 5;
                // The codes skip 6: Feed gives 5 and RewardVideo gives 7, so the mapping is a
                // fixed table rather than a running count.
                case AdSlotType.RewardVideo:
                    return 7;
                case AdSlotType.FullScreenVideo:
                    return 8;
                case AdSlotType.DrawFeed:
                    return 9;
                default:
                    throw new NotSupportedException(
                        $"Unknown AdSlotType: {type}");
            }
        }
    }
}
