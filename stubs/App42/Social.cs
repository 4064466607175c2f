// Stand-in for the App42 cloud SDK's social namespace: one type only, so a `using` of the namespace compiles.
namespace com.shephertz.app42.paas.sdk.csharp.social
{
	public class SocialService {}
}
