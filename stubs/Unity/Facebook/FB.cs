// Stand-in for the Facebook SDK's FB: initializes, but nobody is logged in unless a test calls
// TestSignIn; Graph API calls answer with an error; nothing is sent.
using System.Collections.Generic;

namespace Facebook.Unity
{
	public static class FB
	{
		static string s_TestUserId;

		public static bool IsInitialized { get; private set; }

		public static bool IsLoggedIn { get { return AccessToken.CurrentAccessToken != null; } }

		public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity)
		{
			IsInitialized = true;
			if (onInitComplete != null) onInitComplete();
		}

		public static void ActivateApp()
		{
		}

		/// <summary>
		/// Set only by tests: a user who is available to log in. LogInWithReadPermissions then succeeds
		/// and AccessToken.CurrentAccessToken carries this id. A null id takes the user away again.
		/// </summary>
		public static void TestSignIn(string userId)
		{
			s_TestUserId = userId;
			if (userId == null) AccessToken.CurrentAccessToken = null;
		}

		/// <summary>Cancelled with the error "not signed in", unless a test provided a user with TestSignIn.</summary>
		public static void LogInWithReadPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
		{
			FBResult result;
			if (s_TestUserId != null)
			{
				AccessToken.CurrentAccessToken = new AccessToken(s_TestUserId, "test-token-" + s_TestUserId);
				result = new FBResult(null, false, AccessToken.CurrentAccessToken);
			}
			else
			{
				result = new FBResult("not signed in", true, null);
			}
			if (callback != null) callback(result);
		}

		public static void LogOut()
		{
			AccessToken.CurrentAccessToken = null;
		}

		/// <summary>No Graph API is reachable here: the callback gets an error.</summary>
		public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback)
		{
			string error = IsLoggedIn ? "Graph API is not reachable from this build" : "not signed in";
			if (callback != null) callback(new FBResult(error, false, null));
		}
	}
}
