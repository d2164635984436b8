using ChartboostSDK;

/// <summary>
/// Asks the ad network to cache ads at the end of a match, unless the player bought the ad removal, and
/// tells whether an ad video is on screen (the menu music fades out for it).
/// </summary>
public class InterstitialManagerChartBoost
{
    private static InterstitialManagerChartBoost instance = null;
    public static InterstitialManagerChartBoost Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new InterstitialManagerChartBoost();
            }

            return instance;
        }
    }

    private InterstitialManagerChartBoost()
    {
    }

    public bool PlayingVideo
    {
        get
        {
            return Chartboost.isShowingVideo();
        }
    }

    public void CacheInterstitial()
    {
        if (AdsRemoved())
        {
            return;
        }
        Chartboost.cacheInterstitial(CBLocation.Default);
    }

    public void CacheRewardedVideo()
    {
        if (AdsRemoved())
        {
            return;
        }
        Chartboost.cacheRewardedVideo(CBLocation.Default);
    }

    private bool AdsRemoved()
    {
        return CurrencyManager.instance.CheckIfRemoveAds();
    }
}
