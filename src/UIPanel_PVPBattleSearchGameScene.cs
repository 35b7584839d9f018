/*
 * Runs the PVP matchmaking splash screen as a chain of timed steps. SetUserInfo fills the player's
 * side, either from tutorial strings or from DataManager. It slides in three hero cards with
 * staggered delays and then uses Invoke to run SetEnemyInfo 0.6 s later, which fills the enemy
 * side the same way. CallVs starts the second half of the chain. It hides the loading object,
 * shows the VS tweens after 1.4 s, and slides every card out 0.6 s after that. Outside the
 * tutorial and single test mode, the panel then deactivates itself one second later. Each step is
 * scheduled by method name, so renaming a step breaks the chain without a compile error.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIPanel_PVPBattleSearchGameScene : MonoBehaviour {
	public UILabel m_Label_UserName;
	public UILabel m_Label_UserRank;

	public UISprite m_Sprite_Player_Picture;
	public UISprite m_Sprite_Enemy_Picture;

	public UISprite m_Sprite_Player_Flag;
	public UISprite m_Sprite_Enemy_Flag;

	public UITexture m_Texture_Player_Rank;
	public UITexture m_Texture_Enemy_Rank;

	public UILabel m_Label_EnemyName;
	public UILabel m_Label_EnemyRank;

	public GameObject m_Object_VS;
	public GameObject m_Object_Player;
	public GameObject m_Object_Enemy;

	/// <summary>
	/// Each side has exactly three card slots, filled from list indices 0 to 2, so every deck or ID
	/// string must supply at least three heroes.
	/// </summary>
	public UIPVPBattleSearch_Hero m_Object_UserHero_1;
	public UIPVPBattleSearch_Hero m_Object_UserHero_2;
	public UIPVPBattleSearch_Hero m_Object_UserHero_3;

	public UIPVPBattleSearch_Hero m_Object_EnemyHero_1;
	public UIPVPBattleSearch_Hero m_Object_EnemyHero_2;
	public UIPVPBattleSearch_Hero m_Object_EnemyHero_3;

	public UITexture m_Texture_User_ClassIcon;
	public UITexture m_Texture_Enemy_ClassIcon;

	public UISprite m_Sprite_Cancel;
	/// <summary>
	/// ViewVS uses all six tweens without checking for null, so each one must be assigned in the
	/// inspector.
	/// </summary>
	public TweenScale m_TweenScale_VS = null;
	public TweenAlpha m_TweenAlpha_VS = null;
	public TweenScale m_TweenScale_VS_Effect = null;
	public TweenAlpha m_TweenAlpha_VS_Effect = null;
	public TweenScale m_TweenScale_VS_1 = null;
	public TweenAlpha m_TweenAlpha_VS_1 = null;

	/// <summary>
	/// Optional: it is turned on when the player info is filled and turned off again in CallVs.
	/// </summary>
	public GameObject m_Loading;

	private bool m_isInvalidateState = false;

	// Use this for initialization
	void Awake () {
		// Everything starts hidden, so nothing flashes on screen before its data is set.
		m_Object_UserHero_1.gameObject.SetActive(false);
		m_Object_UserHero_2.gameObject.SetActive(false);
		m_Object_UserHero_3.gameObject.SetActive(false);

		m_Object_EnemyHero_1.gameObject.SetActive(false);
		m_Object_EnemyHero_2.gameObject.SetActive(false);
		m_Object_EnemyHero_3.gameObject.SetActive(false);

		m_Object_VS.SetActive(false);
		m_Object_Player.SetActive(false);
		m_Object_Enemy.SetActive(false);

		m_isInvalidateState = true;

		// While a tutorial is playing, the panel switches itself off here instead of filling in.
		// Its tutorial branches only run if SetUserInfo is called again later while the tutorial
		// still plays.
		if(TutorialManager.Get() != null && TutorialManager.Get().isPlay()) {
			this.gameObject.SetActive(false);
		} else {
			SetUserInfo();
		}
		Debug.Log(m_isInvalidateState);
	}

	public void SetUserInfo() {
		// Without DataManager neither branch has a data source, so the panel hides and no enemy
		// step is scheduled.
		if(DataManager.Instance == null) {
			this.gameObject.SetActive(false);
			return;
		}

		if(m_Loading != null){
			m_Loading.SetActive(true);
		}

		if(TutorialManager.Get() != null && TutorialManager.Get().isPlay()){
			m_Label_UserName.text = TutorialManager.Get().UserName;
			m_Label_UserRank.text = "0";

			m_Object_Player.SetActive(true);
			m_Object_UserHero_1.gameObject.SetActive(true);
			m_Object_UserHero_2.gameObject.SetActive(true);
			m_Object_UserHero_3.gameObject.SetActive(true);
			// The hero IDs come from a comma-separated string. For example, "101, 205, 330"
			// becomes 101, 205 and 330 after trimming. Only the first three IDs are used, and any
			// non-numeric piece makes long.Parse throw.
			var herolist = TutorialManager.Get().MyHero.Split(',');
			var heroidlist = new List<long>();
			for(int i = 0; i < herolist.Length; i++) {
				heroidlist.Add(long.Parse(herolist[i].Trim()));
			}
			var heroid = heroidlist.ToArray();
			heroidlist.Clear();

			var hero1 = new RecvHeroInfo(heroid[0], true);
			m_Object_UserHero_1.SetData(hero1);
			var hero2 = new RecvHeroInfo(heroid[1], true);
			m_Object_UserHero_2.SetData(hero2);
			var hero3 = new RecvHeroInfo(heroid[2], true);
			m_Object_UserHero_3.SetData(hero3);

			// The tutorial always shows rank class 2. On the asset bundle path the texture is set
			// inside the callback, so it may appear after the rest of the panel.
			if (ResourceManager.Get().m_UseAssetBundle == true) {
				string path = string.Format("Challenge_Class_{0}", 2);
				AssetBundleManager.LoadTexture(path, 
					(Texture tex) => { m_Texture_Player_Rank.mainTexture = tex; }
				);
			} else {
				string path = string.Format("Texture/Texture/Challenge_Class_{0}", 2);
				Texture tex = Resources.Load (path) as Texture;

				m_Texture_Player_Rank.mainTexture = tex;
			}
		} else{
			if (m_Sprite_Player_Picture != null) {
				m_Sprite_Player_Picture.spriteName = CommonDefine.UI.GetPictureName(DataManager.Instance.m_RecvUserData.m_nIconNumber);
			}

			if (m_Sprite_Player_Flag != null) {
				m_Sprite_Player_Flag.spriteName = CommonDefine.UI.GetNationName(DataManager.Instance.m_RecvUserData.m_nIconNation);
			}

			m_Label_UserName.text = DataManager.Instance.m_RecvUserData.m_strUserName;
			m_Label_UserRank.text = DataManager.Instance.m_RecvPvpInfo.m_nWinPoint.ToString();

			m_Object_Player.SetActive(true);
			m_Object_UserHero_1.gameObject.SetActive(true);
			m_Object_UserHero_2.gameObject.SetActive(true);
			m_Object_UserHero_3.gameObject.SetActive(true);
			m_Object_UserHero_1.SetData(DataManager.Instance.m_PVP_DeckData.m_List_Heroes[0]);
			m_Object_UserHero_2.SetData(DataManager.Instance.m_PVP_DeckData.m_List_Heroes[1]);
			m_Object_UserHero_3.SetData(DataManager.Instance.m_PVP_DeckData.m_List_Heroes[2]);

			if (ResourceManager.Get().m_UseAssetBundle == true) {
				// The stored grade is zero-based, but the asset names start at 1, so grade 0 loads
				// "Challenge_Class_1".
				string path = string.Format("Challenge_Class_{0}", DataManager.Instance.m_RecvUserData.m_nGrade + 1);
				AssetBundleManager.LoadTexture(path, 
					(Texture tex) => { m_Texture_Player_Rank.mainTexture = tex; }
				);
			} else {
				string path = string.Format("Texture/Texture/Challenge_Class_{0}", DataManager.Instance.m_RecvUserData.m_nGrade + 1);
				Texture tex = Resources.Load (path) as Texture;

				m_Texture_Player_Rank.mainTexture = tex;
			}
		}

		// The delays of 0.2, 0.4 and 0.6 s stagger the cards. The second argument is true for the
		// player's cards and false for the enemy's.
		m_Object_UserHero_1.SetMoveIn(0.2f, true);
		m_Object_UserHero_2.SetMoveIn(0.4f, true);
		m_Object_UserHero_3.SetMoveIn(0.6f, true);

		// This fires together with the last card's 0.6 s delay, so the enemy side starts filling
		// as the player's last card begins to move.
		Invoke("SetEnemyInfo", 0.6f);
	}

	/// <summary>
	/// Mirrors SetUserInfo for the enemy, reading m_PVPEnemyInfo and m_PVP_Enemy_DeckData. The
	/// tutorial branch leaves the enemy picture and flag unchanged.
	/// </summary>
	public void SetEnemyInfo() {
		m_Object_Enemy.SetActive(true);

		if(TutorialManager.Get() != null && TutorialManager.Get().isPlay()) {
			m_Label_EnemyName.text = TutorialManager.Get().EnemyName;
			m_Label_EnemyRank.text = "0";

			m_Object_EnemyHero_1.gameObject.SetActive(true);
			m_Object_EnemyHero_2.gameObject.SetActive(true);
			m_Object_EnemyHero_3.gameObject.SetActive(true);
			var herolist = TutorialManager.Get().EnemyHero.Split(',');
			var heroidlist = new List<long>();
			for(int i = 0; i < herolist.Length; i++) {
				heroidlist.Add(long.Parse(herolist[i].Trim()));
			}
			var heroid = heroidlist.ToArray();
			heroidlist.Clear();

			var hero1 = new RecvHeroInfo(heroid[0], true);
			m_Object_EnemyHero_1.SetData(hero1);
			var hero2 = new RecvHeroInfo(heroid[1], true);
			m_Object_EnemyHero_2.SetData(hero2);
			var hero3 = new RecvHeroInfo(heroid[2], true);
			m_Object_EnemyHero_3.SetData(hero3);

			if (ResourceManager.Get().m_UseAssetBundle == true) {
				string path = string.Format("Challenge_Class_{0}", 2);
				AssetBundleManager.LoadTexture(path, 
					(Texture tex) => { m_Texture_Enemy_Rank.mainTexture = tex; }
				);
			} else {
				string path = string.Format("Texture/Texture/Challenge_Class_{0}", 2);
				Texture tex = Resources.Load (path) as Texture;

				m_Texture_Enemy_Rank.mainTexture = tex;
			}

		}else{
			if (m_Sprite_Enemy_Picture != null) {
				m_Sprite_Enemy_Picture.spriteName = CommonDefine.UI.GetPictureName(DataManager.Instance.m_PVPEnemyInfo.m_nIconNumber);
			}

			if (m_Sprite_Enemy_Flag != null) {
				m_Sprite_Enemy_Flag.spriteName = CommonDefine.UI.GetNationName(DataManager.Instance.m_PVPEnemyInfo.m_Nation);
			}

			m_Label_EnemyName.text = DataManager.Instance.m_PVPEnemyInfo.m_Name;
			m_Label_EnemyRank.text = DataManager.Instance.m_PVPEnemyInfo.m_nWinPoint.ToString();

			m_Object_EnemyHero_1.gameObject.SetActive(true);
			m_Object_EnemyHero_2.gameObject.SetActive(true);
			m_Object_EnemyHero_3.gameObject.SetActive(true);
			m_Object_EnemyHero_1.SetData(DataManager.Instance.m_PVP_Enemy_DeckData.m_List_Heroes[0]);
			m_Object_EnemyHero_2.SetData(DataManager.Instance.m_PVP_Enemy_DeckData.m_List_Heroes[1]);
			m_Object_EnemyHero_3.SetData(DataManager.Instance.m_PVP_Enemy_DeckData.m_List_Heroes[2]);

			if (ResourceManager.Get().m_UseAssetBundle == true) {
				// The enemy grade uses the same offset by one as the player's.
				string path = string.Format("Challenge_Class_{0}", DataManager.Instance.m_PVPEnemyInfo.m_Grade + 1);
				AssetBundleManager.LoadTexture(path, 
					(Texture tex) => { m_Texture_Enemy_Rank.mainTexture = tex; }
				);
			} else {
				string path = string.Format("Texture/Texture/Challenge_Class_{0}", DataManager.Instance.m_PVPEnemyInfo.m_Grade + 1);
				Texture tex = Resources.Load (path) as Texture;

				m_Texture_Enemy_Rank.mainTexture = tex;
			}
		}

		
		m_Object_EnemyHero_1.SetMoveIn(0.2f, false);
		m_Object_EnemyHero_2.SetMoveIn(0.4f, false);
		m_Object_EnemyHero_3.SetMoveIn(0.6f, false);
	}

	/// <summary>
	/// Hides the loading object first, then waits 1.4 s before the VS animation starts.
	/// </summary>
	public void CallVs() {
		if(m_Loading != null){
			m_Loading.SetActive(false);
		}

		Invoke("ViewVS", 1.4f);
	}

	void ViewVS() {
		m_Object_VS.SetActive(true);

		// Every tween is reset before it plays, so a second run restarts the animation from its
		// first frame rather than from where it stopped.
		m_TweenAlpha_VS.ResetToBeginning();
		m_TweenAlpha_VS.Play(true);
		m_TweenScale_VS.ResetToBeginning();
		m_TweenScale_VS.Play(true);
		
		m_TweenScale_VS_Effect.ResetToBeginning();
		m_TweenScale_VS_Effect.Play(true);
		m_TweenAlpha_VS_Effect.ResetToBeginning();
		m_TweenAlpha_VS_Effect.Play(true);
		m_TweenScale_VS_1.ResetToBeginning();
		m_TweenScale_VS_1.Play(true);
		m_TweenAlpha_VS_1.ResetToBeginning();
		m_TweenAlpha_VS_1.Play(true);

		Invoke("SetInfoOut", 0.6f);
	}

	/// <summary>
	/// All six cards leave with the same 0.2 s delay, unlike the staggered entry.
	/// </summary>
	void SetInfoOut() {
		m_Object_UserHero_1.SetMoveOut(0.2f, true);
		m_Object_UserHero_2.SetMoveOut(0.2f, true);
		m_Object_UserHero_3.SetMoveOut(0.2f, true);

		m_Object_EnemyHero_1.SetMoveOut(0.2f, false);
		m_Object_EnemyHero_2.SetMoveOut(0.2f, false);
		m_Object_EnemyHero_3.SetMoveOut(0.2f, false);

		// During a tutorial the panel stays visible after the cards leave. In single test mode it
		// also stays.
		if(TutorialManager.Get() != null && TutorialManager.Get().isPlay()){

		} else if(GameWorld.Get()._singleTestMode == false) {
			StartCoroutine(BattleStart(1f));
		}
	}

	IEnumerator BattleStart(float time) {
		yield return new WaitForSeconds(time);

		this.gameObject.SetActive(false);
	}
}
