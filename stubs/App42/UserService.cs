// Stand-in for the App42 cloud SDK's user service (UserService, User), answering from the in-memory cloud.
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace com.shephertz.app42.paas.sdk.csharp.user
{
	public class UserService
	{
		/// <summary>
		/// Kept in memory for the process and emptied by ServiceAPI.Reset, whereas the real App42
		/// service keeps its users on its servers.
		/// </summary>
		internal static readonly Dictionary<string, User> users = new Dictionary<string, User>();

		/// <summary>Throws at once when the email is not an address; otherwise answers through cb.</summary>
		public void CreateUser(string userName, string password, string emailAddress, App42CallBack cb)
		{
			if(emailAddress == null || !Regex.IsMatch(emailAddress, @"^[^@\s]+@[^@\s]+\.[^@\s]+$"))
				throw new App42Exception("The request parameters are invalid: EmailAddress is not valid.");
			if(users.ContainsKey(userName))
			{
				cb.OnException(new App42Exception("The request parameters are invalid: Username '" + userName + "' already exists."));
				return;
			}
			foreach(User u in users.Values)
			{
				if(u.email == emailAddress)
				{
					cb.OnException(new App42Exception("The request parameters are invalid: a user with emailId '" + emailAddress + "' already exists."));
					return;
				}
			}
			User nuovo = new User(userName, password, emailAddress);
			users[userName] = nuovo;
			cb.OnSuccess(nuovo);
		}

		public void Authenticate(string userName, string password, App42CallBack cb)
		{
			User u;
			if(users.TryGetValue(userName, out u) && u.GetPassword() == password)
				cb.OnSuccess(u);
			else
				cb.OnException(new App42Exception("UserName/Password did not match. Authentication failed."));
		}
	}

	public class User
	{
		private readonly string userName;
		private readonly string password;
		internal readonly string email;

		internal User(string userName, string password, string email)
		{
			this.userName = userName;
			this.password = password;
			this.email = email;
		}

		public string GetUserName() { return userName; }

		public string GetPassword() { return password; }
	}
}
