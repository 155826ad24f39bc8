// Stand-in for the Appodeal ad SDK: keeps which ad types are loaded and "shows" them by printing and raising callbacks.
using System;

namespace AppodealAds.Unity.Common
{
    public interface IInterstitialAdListener
    {
        void onInterstitialLoaded();
        void onInterstitialFailedToLoad();
        void onInterstitialShown();
        void onInterstitialClicked();
        void onInterstitialClosed();
    }

    public interface ISkippableVideoAdListener
    {
        void onSkippableVideoLoaded();
        void onSkippableVideoFailedToLoad();
        void onSkippableVideoShown();
        void onSkippableVideoClosed();
        void onSkippableVideoFinished();
    }

    public interface INonSkippableVideoAdListener
    {
        void onNonSkippableVideoLoaded();
        void onNonSkippableVideoFailedToLoad();
        void onNonSkippableVideoShown();
        void onNonSkippableVideoClosed();
        void onNonSkippableVideoFinished();
    }

    public interface IRewardedVideoAdListener
    {
        void onRewardedVideoLoaded();
        void onRewardedVideoFailedToLoad();
        void onRewardedVideoShown();
        void onRewardedVideoClosed();
        void onRewardedVideoFinished(int amount, string name);
    }
}

namespace AppodealAds.Unity.Api
{
    using AppodealAds.Unity.Common;

    public class Appodeal
    {
        public const int INTERSTITIAL = 1;
        public const int SKIPPABLE_VIDEO = 2;
        public const int BANNER = 4;
        public const int BANNER_BOTTOM = 8;
        public const int REWARDED_VIDEO = 16;

        private const int AllTypes = INTERSTITIAL | SKIPPABLE_VIDEO | BANNER | BANNER_BOTTOM | REWARDED_VIDEO;

        private static bool logging;
        private static bool testing;
        private static int confirmedTypes;
#pragma warning disable CS0414 // recorded only, never read
        private static bool locationPermissionCheckDisabled;
#pragma warning restore CS0414
        private static bool smartBanners;
        private static bool bannerAnimation;
        private static bool bannerBackground;
        private static int autoCacheTypes = AllTypes;
        private static int initializedTypes;
        private static int loadedTypes;
        private static IBannerAdListener bannerListener;
        private static IInterstitialAdListener interstitialListener;
        private static ISkippableVideoAdListener skippableVideoListener;
        private static IRewardedVideoAdListener rewardedVideoListener;

        // The ad network's reward setting.
        private static int rewardAmount = 1;
        private static string rewardName = "reward";

        public static void setLogging(bool enabled)
        {
            logging = enabled;
        }

        public static void setTesting(bool enabled)
        {
            testing = enabled;
        }

        public static void confirm(int adTypes)
        {
            confirmedTypes |= adTypes;
        }

        public static void disableLocationPermissionCheck()
        {
            locationPermissionCheckDisabled = true;
        }

        public static void setSmartBanners(bool enabled)
        {
            smartBanners = enabled;
        }

        public static void setBannerAnimation(bool enabled)
        {
            bannerAnimation = enabled;
        }

        public static void setBannerBackground(bool enabled)
        {
            bannerBackground = enabled;
        }

        public static void setAutoCache(int adTypes, bool autoCache)
        {
            if (autoCache)
            {
                autoCacheTypes |= adTypes;
            }
            else
            {
                autoCacheTypes &= ~adTypes;
            }
        }

        public static void setBannerCallbacks(IBannerAdListener listener)
        {
            bannerListener = listener;
        }

        public static void setInterstitialCallbacks(IInterstitialAdListener listener)
        {
            interstitialListener = listener;
        }

        public static void setSkippableVideoCallbacks(ISkippableVideoAdListener listener)
        {
            skippableVideoListener = listener;
        }

        public static void setRewardedVideoCallbacks(IRewardedVideoAdListener listener)
        {
            rewardedVideoListener = listener;
        }

        /// <summary>
        /// The app key is ignored, and the auto-cached types count as loaded at once with no load
        /// callback. The real SDK fetches ads over the network and reports through the onLoaded
        /// callbacks.
        /// </summary>
        public static void initialize(string appKey, int adTypes)
        {
            initializedTypes |= adTypes;
            loadedTypes |= adTypes & autoCacheTypes;
        }

        public static void cache(int adTypes)
        {
            loadedTypes |= adTypes & initializedTypes;
        }

        public static bool isLoaded(int adTypes)
        {
            return (loadedTypes & adTypes) != 0;
        }

        /// <summary>
        /// Only interstitial, rewarded and skippable video can be shown here, and banner types make
        /// show return false. The real SDK displays banners through show.
        /// </summary>
        public static bool show(int adTypes)
        {
            int type;
            string name;
            if ((adTypes & INTERSTITIAL & loadedTypes) != 0)
            {
                type = INTERSTITIAL;
                name = "interstitial";
            }
            else if ((adTypes & REWARDED_VIDEO & loadedTypes) != 0)
            {
                type = REWARDED_VIDEO;
                name = "rewarded video";
            }
            else if ((adTypes & SKIPPABLE_VIDEO & loadedTypes) != 0)
            {
                type = SKIPPABLE_VIDEO;
                name = "skippable video";
            }
            else
            {
                return false;
            }

            Console.WriteLine("Appodeal: showing " + name);

            // Unload (and auto-cache again) before the callbacks, so a listener calling cache()
            // sees the ad already used up.
            loadedTypes &= ~type;
            loadedTypes |= type & autoCacheTypes;

            // The shown, finished and closed callbacks all run synchronously before show returns.
            // The real SDK raises them as the ad plays and is dismissed.
            if (type == INTERSTITIAL && interstitialListener != null)
            {
                interstitialListener.onInterstitialShown();
                interstitialListener.onInterstitialClosed();
            }
            else if (type == REWARDED_VIDEO && rewardedVideoListener != null)
            {
                rewardedVideoListener.onRewardedVideoShown();
                rewardedVideoListener.onRewardedVideoFinished(rewardAmount, rewardName);
                rewardedVideoListener.onRewardedVideoClosed();
            }
            else if (type == SKIPPABLE_VIDEO && skippableVideoListener != null)
            {
                skippableVideoListener.onSkippableVideoShown();
                skippableVideoListener.onSkippableVideoFinished();
                skippableVideoListener.onSkippableVideoClosed();
            }
            return true;
        }

        /// <summary>
        /// Ignores adTypes and only prints, whereas the real SDK hides the banner of the given
        /// type.
        /// </summary>
        public static void hide(int adTypes)
        {
            Console.WriteLine("Appodeal: hide banner");
        }

        internal static void Reset()
        {
            logging = false;
            testing = false;
            confirmedTypes = 0;
            locationPermissionCheckDisabled = false;
            smartBanners = false;
            bannerAnimation = false;
            bannerBackground = false;
            autoCacheTypes = AllTypes;
            initializedTypes = 0;
            loadedTypes = 0;
            bannerListener = null;
            interstitialListener = null;
            skippableVideoListener = null;
            rewardedVideoListener = null;
            rewardAmount = 1;
            rewardName = "reward";
        }
    }
}
