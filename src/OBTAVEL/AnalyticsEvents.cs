namespace OBTAVEL
{
    /// <summary> Events AnalyticsManager reports; the names are sent as they are. </summary>
    public enum AnalyticsEvents
    {
        StartApplication,
        CloseApplication,
        LogScreen,
        LevelComplete,
        OpenPub,
        OpenPromo,
        BannerClicked,
        InterstitialClicked,
        NeatPlugError,
        HomeAdsError
    }
}
