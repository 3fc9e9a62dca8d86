// Stand-in for the Google Mobile Ads SDK's custom native ad type; no ad service is behind it.
namespace GoogleMobileAds.Api
{
    public class CustomNativeTemplateAd
    {
    }
}
