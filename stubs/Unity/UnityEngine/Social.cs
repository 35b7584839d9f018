// Stand-in for Unity's Social: the active social platform (Game Center stand-in until another is activated).
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.GameCenter;

namespace UnityEngine
{
	public static class Social
	{
		static ISocialPlatform s_Active;

		public static ISocialPlatform Active
		{
			get
			{
				if (s_Active == null) s_Active = new GameCenterPlatform();
				return s_Active;
			}
			set { s_Active = value; }
		}

		public static ILocalUser localUser { get { return Active.localUser; } }

		public static void ShowAchievementsUI()
		{
			Active.ShowAchievementsUI();
		}
	}
}
