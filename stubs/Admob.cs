// Stand-in for the AdMob plug-in (namespace admob). No ad network is reachable here: banners show nothing and no
// interstitial ever loads.
namespace admob
{
    public enum AdSize { Banner }

    public enum AdPosition { TOP_CENTER }

    public class Admob
    {
        static readonly Admob instance = new Admob();

        public static Admob Instance() => instance;
        public void initAdmob(string bannerId, string interstitialId) { }
        public void showBannerRelative(AdSize size, AdPosition position, int marginY, string name) { }
        public void loadInterstitial() { }
        public bool isInterstitialReady() => false;
        public void showInterstitial() { }
    }
}
