// Stand-ins for the ad SDKs (Unity Ads, the AdMob plugin, Heyzap, AppLovin, StartApp): no ad is ever ready or available, nothing is shown.
namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		/// <summary>
		/// Always false; Unity Ads returns true once an ad loads.
		/// </summary>
		public static bool IsReady() => false;
		public static void Show() { }
	}
}

namespace admob
{
	public enum AdSize { MediumRectangle }
	public enum AdPosition { MIDDLE_RIGHT }

	public class Admob
	{
		static Admob instance = new Admob();
		public static Admob Instance() => instance;
		public void initAdmob(string bannerID, string fullID) { }
		public void showBannerRelative(AdSize size, AdPosition position, int marginY, string instanceName) { }
		public void removeBanner(string instanceName) { }
		public bool isInterstitialReady() => false;
		public void showInterstitial() { }
	}
}

namespace Heyzap
{
	public static class HZInterstitialAd
	{
		public static bool IsAvailable() => false;
		public static void Show() { }
	}
}

namespace StartApp
{
	public static class StartAppWrapper { public static void showAd() { } }
}

public static class AppLovin
{
	public static bool IsIncentInterstitialReady() => false;
	public static void ShowInterstitial() { }
}
