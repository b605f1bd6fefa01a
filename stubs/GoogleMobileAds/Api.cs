// Stand-in for the Google Mobile Ads plug-in: the ad service is not rebuilt. LoadAd makes an ad
// ready at once; loading, showing, hiding and destroying print a line.
namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public class AdSize
    {
        public static readonly AdSize SmartBanner = new AdSize();
    }

    public enum AdPosition { Bottom }

    public class BannerView
    {
        public BannerView(string adUnitId, AdSize adSize, AdPosition position) { }
        public void LoadAd(AdRequest request) { System.Console.WriteLine("Ad: banner loaded"); }
        public void Show() { System.Console.WriteLine("Ad: banner shown"); }
        public void Hide() { System.Console.WriteLine("Ad: banner hidden"); }
        public void Destroy() { System.Console.WriteLine("Ad: banner destroyed"); }
    }

    public class InterstitialAd
    {
        bool loaded;
        public InterstitialAd(string adUnitId) { }
        public void LoadAd(AdRequest request) { loaded = true; System.Console.WriteLine("Ad: interstitial loaded"); }
        public bool IsLoaded() { return loaded; }
        // A shown ad is used up.
        public void Show() { loaded = false; System.Console.WriteLine("Ad: interstitial shown"); }
        public void Destroy() { loaded = false; System.Console.WriteLine("Ad: interstitial destroyed"); }
    }
}
