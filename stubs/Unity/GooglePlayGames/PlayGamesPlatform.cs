// Stand-in for Google Play Games' PlayGamesPlatform: nobody is signed in (Authenticate answers false)
// unless a test calls TestSignIn; achievements report false; nothing is sent.
using System;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform
	{
		static PlayGamesPlatform s_Instance;

		public static bool DebugLogEnabled { get; set; }

		readonly PlayGamesLocalUser m_LocalUser;
		bool m_SignedIn;
		bool m_TestUser;
		string m_UserId = string.Empty;
		string m_UserName = string.Empty;
		string m_Email = string.Empty;
		internal string m_IdToken = string.Empty;

		PlayGamesPlatform()
		{
			m_LocalUser = new PlayGamesLocalUser(this);
		}

		public static PlayGamesPlatform Instance
		{
			get
			{
				if (s_Instance == null) s_Instance = new PlayGamesPlatform();
				return s_Instance;
			}
		}

		public static void InitializeInstance(PlayGamesClientConfiguration configuration)
		{
			if (s_Instance == null) s_Instance = new PlayGamesPlatform();
		}

		/// <summary>Makes this platform Social.Active.</summary>
		public static PlayGamesPlatform Activate()
		{
			Social.Active = Instance;
			return Instance;
		}

		/// <summary>
		/// Set only by tests: a user who is available to sign in. Authenticate then answers true and the
		/// user's id, name, e-mail and an id token can be read. A null id takes the user away again.
		/// </summary>
		public static void TestSignIn(string id, string name, string email = null)
		{
			PlayGamesPlatform p = Instance;
			if (id == null)
			{
				p.m_TestUser = false;
				p.SignOut();
				return;
			}
			p.m_TestUser = true;
			p.m_UserId = id;
			p.m_UserName = name ?? string.Empty;
			p.m_Email = email ?? (p.m_UserId + "@test.invalid");
		}

		public ILocalUser localUser { get { return m_LocalUser; } }

		/// <summary>Answers false (not signed in) unless a test provided a user with TestSignIn.</summary>
		public void Authenticate(Action<bool> callback)
		{
			m_SignedIn = m_TestUser;
			m_IdToken = m_SignedIn ? "test-id-token-" + m_UserId : string.Empty;
			if (callback != null) callback(m_SignedIn);
		}

		public bool IsAuthenticated()
		{
			return m_SignedIn;
		}

		public void SignOut()
		{
			m_SignedIn = false;
			m_IdToken = string.Empty;
		}

		public string GetUserId() { return m_SignedIn ? m_UserId : string.Empty; }
		public string GetUserDisplayName() { return m_SignedIn ? m_UserName : string.Empty; }
		public string GetUserEmail() { return m_SignedIn ? m_Email : string.Empty; }

		/// <summary>Nothing is sent: the callback (when given) hears false.</summary>
		public void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			if (callback != null) callback(false);
		}

		public void ShowAchievementsUI()
		{
		}
	}
}
