// Stand-in for the AdBuddiz ad plug-in's binding: no ad is shown, each call writes one line naming itself.
public static class AdBuddizBinding
{
	public static void SetAndroidPublisherKey(string publisherKey) { UnityEngine.Engine.Write("AdBuddizBinding.SetAndroidPublisherKey"); }

	public static void CacheAds() { UnityEngine.Engine.Write("AdBuddizBinding.CacheAds"); }

	public static void ShowAd() { UnityEngine.Engine.Write("AdBuddizBinding.ShowAd"); }
}
