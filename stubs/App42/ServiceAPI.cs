// Stand-in for the App42 cloud SDK's entry point (ServiceAPI), its callback interface and its exception.
// The cloud itself is kept in memory for the process and shared by every ServiceAPI; keys are not checked.
using com.shephertz.app42.paas.sdk.csharp.game;
using com.shephertz.app42.paas.sdk.csharp.user;

namespace com.shephertz.app42.paas.sdk.csharp
{
	public class ServiceAPI
	{
		public ServiceAPI(string apiKey, string secretKey) {}

		public ScoreBoardService BuildScoreBoardService() { return new ScoreBoardService(); }

		public UserService BuildUserService() { return new UserService(); }

		/// <summary>Empties the in-memory cloud: no users, no scores.</summary>
		public static void Reset()
		{
			UserService.users.Clear();
			ScoreBoardService.scores.Clear();
		}
	}

	/// <summary>Answer of a cloud call; the stand-in calls back at once, inside the call.</summary>
	public interface App42CallBack
	{
		void OnSuccess(object response);
		void OnException(System.Exception e);
	}

	public class App42Exception : System.Exception
	{
		public App42Exception(string message) : base(message) {}
	}
}
