// Stand-in for the ad service (GssAdSdk): shows no ad, and writes one line saying which ad was asked for.
namespace GssAdSdk
{
	public static class TenlogixAds {
		public static void getInterestitial (string screen, string zone) => System.Console.WriteLine ("ad: interstitial asked for (" + screen + ", " + zone + "), none shown");
		public static void getExitAd (string screen) => System.Console.WriteLine ("ad: exit ad asked for (" + screen + "), none shown");
	}
}
