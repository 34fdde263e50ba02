// Stand-in for the Google Mobile Ads AppLovin mediation adapter. There is no ad network to start.
namespace GoogleMobileAds.Api.Mediation.AppLovin
{
    public static class AppLovin
    {
        public static void Initialize()
        {
        }
    }
}
