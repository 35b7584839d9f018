// Stand-in for Google Play Games' PlayGamesLocalUser: the platform's user, signed in only by a test.
using System;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesLocalUser : ILocalUser
	{
		readonly PlayGamesPlatform m_Platform;

		internal PlayGamesLocalUser(PlayGamesPlatform platform)
		{
			m_Platform = platform;
		}

		public string userName { get { return m_Platform.GetUserDisplayName(); } }
		public string id { get { return m_Platform.GetUserId(); } }
		public bool authenticated { get { return m_Platform.IsAuthenticated(); } }
		public string Email { get { return m_Platform.GetUserEmail(); } }

		public void Authenticate(Action<bool> callback)
		{
			m_Platform.Authenticate(callback);
		}

		/// <summary>An id token only while signed in; "" otherwise.</summary>
		public string GetIdToken()
		{
			return m_Platform.m_IdToken;
		}
	}
}
