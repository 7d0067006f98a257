// Stand-in for the Google Mobile Ads plug-in: only its namespace, which GameManager imports.
namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Empty here; the plug-in's MobileAds has members such as Initialize.
    /// </summary>
    public static class MobileAds
    {
    }
}
