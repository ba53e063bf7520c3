/*
 * Enums that choose which network serves banner, interstitial and rewarded ads, and where a banner
 * sits on screen.
 */
namespace EasyMobile
{
    public enum BannerAdNetwork
    {
        None,
        /// <summary>
        /// With the explicit values 2 and 4, AdMob and Heyzap have the same numbers here as in the
        /// interstitial and rewarded network enums.
        /// </summary>
        AdMob = 2,
        Heyzap = 4,
    }

    public enum BannerAdPosition
    {
        Top,
        Bottom,
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight
    }

    public enum InterstitialAdNetwork
    {
        None,
        AdColony,
        AdMob,
        Chartboost,
        Heyzap,
        UnityAds,
    }

    public enum RewardedAdNetwork
    {
        None,
        AdColony,
        AdMob,
        Chartboost,
        Heyzap,
        UnityAds,
    }
}
