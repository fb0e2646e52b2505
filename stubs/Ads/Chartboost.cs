// Stand-in for the Chartboost ads SDK: an interstitial request is logged and counted, and no ad
// is shown.
namespace ChartboostSDK
{
    public sealed class CBLocation
    {
        public static readonly CBLocation HomeScreen = new CBLocation("Home Screen");

        private readonly string name;

        private CBLocation(string name)
        {
            this.name = name;
        }

        public override string ToString()
        {
            return name;
        }
    }

    public static class Chartboost
    {
        public static int InterstitialsRequested { get; private set; }

        public static void showInterstitial(CBLocation location)
        {
            InterstitialsRequested++;
            UnityEngine.Debug.Log("Ad stand-in: interstitial requested at " + location);
        }
    }
}
