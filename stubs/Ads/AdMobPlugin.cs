// Stand-in for the AdMob ad plug-in: no banner is shown, each call writes one line naming itself.
public static class AdMobPlugin
{
	public static void ShowBannerView() { UnityEngine.Engine.Write("AdMobPlugin.ShowBannerView"); }

	public static void HideBannerView() { UnityEngine.Engine.Write("AdMobPlugin.HideBannerView"); }

	public static void RequestBannerAd(bool isTesting) { UnityEngine.Engine.Write("AdMobPlugin.RequestBannerAd"); }
}
