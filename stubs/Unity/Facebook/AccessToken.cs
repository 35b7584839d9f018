// Stand-in for the Facebook SDK's AccessToken: null unless a test signs a user in (FB.TestSignIn).
namespace Facebook.Unity
{
	public class AccessToken
	{
		internal AccessToken(string userId, string tokenString)
		{
			UserId = userId;
			TokenString = tokenString;
		}

		public static AccessToken CurrentAccessToken { get; internal set; }

		public string UserId { get; private set; }
		public string TokenString { get; private set; }

		public override string ToString()
		{
			return "AccessToken(UserId: " + UserId + ")";
		}
	}
}
