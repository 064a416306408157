/// <summary>
/// Sets up the banner ad through the MoPub SDK; Boot calls it once.
/// </summary>
public static class CMopubAds
{
    public static void Initialize()
    {
        MoPub.SetLocationAwareness(MoPubLocationAwareness.TRUNCATED);
        MoPub.CreateBanner(MoPubAdPosition.BottomCenter);
    }
}
