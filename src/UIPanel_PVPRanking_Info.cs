/*
 * Fills the PVP profile and deck panel in one of two modes. Refresh_DeckInfo shows another
 * player's PVPRankInfo with the edit button hidden. RecvPacketEnd shows the local player's data
 * from DataManager with the edit button shown. Refresh and Set_UserInfo only send the lobby
 * request and change no labels themselves. The UI_DeckInfo component is created once from a prefab
 * by a coroutine, with the loading indicator shown until it exists. Until then, each path applies
 * its deck data inside the creation callback.
 */
using UnityEngine;

public class UIPanel_PVPRanking_Info : UI_Panel {
	public GameObject m_Button_Edit;

	public Transform m_DeckInfo_Transform;
	public GameObject m_DeckInfo_Prefabs = null;
	/// <summary>
	/// Stays null until the creation callback runs, which is why each use checks it first.
	/// </summary>
	private UI_DeckInfo m_DeckInfo = null;

	public GameObject m_SlotItem_DeckHero;
	public GameObject m_SlotItem_DeckUnit;
	public GameObject m_SlotItem_DeckCrest;
	
	public Transform m_Transform_Hero;
	public Transform m_Transform_Unit;

	public UISprite m_Sprite_UserNation;
	public UILabel m_Label_UserID;
	public UILabel m_Label_RankingClass;
	public UILabel m_Label_RankingScore;
	public UILabel m_Label_BestScore;
	public UILabel m_Label_WinCount;
	public UILabel m_Label_SeasonScore;
	public UITexture m_Texture_Ranking;
	public UISprite m_Sprite_Picture;

	public UISprite m_Sprite_PVPGrade;

	public UILabel m_Label_DeckName;
	public UILabel m_Label_PVPGrade;

	private UISlotItem_DeckHero[] m_SlotItem_Hero = null;
	private UISlotItem_DeckUnit[] m_SlotItem_Unit = null;
	private UISlotItem_DeckCrest m_SlotItem_Crest = null;

	private bool m_isInvalidateState = false;

	protected override void OnAwake() {
		UI.AddPanel(this);
		
		EnableFade(0.2f, 0.15f);
	}

	void OnEnable() {
		m_isInvalidateState = false;
		Invalidate();
	}

	protected override void OnInvalidate() {
		m_isInvalidateState = true;
	}

	public void Refresh() {
		Set_UserInfo();
	}

	/// <summary>
	/// Creates the hero and unit slots only once, sizing each array from the counts in CommonInfo.
	/// Slots are scaled to 0.8 and placed 104 units apart. Unit indices 0 to 4 form the first row,
	/// and higher indices wrap to a second row at y = -103. For example, i = 7 goes to x = 208, y =
	/// -103.
	/// </summary>
	void RefreshSetting() {
		if(m_DeckInfo == null) {
			UI.OpenIndicator();
			// The indicator is closed only inside the callback, once the component has been found.
			StartCoroutine( CommonDefine.CreateObject(m_DeckInfo_Prefabs, m_DeckInfo_Transform, (asset) => {
				m_DeckInfo = asset.GetComponent<UI_DeckInfo>();

				UI.CloseIndicator();
			}) );
		}

		if(m_SlotItem_Hero == null) {
			m_SlotItem_Hero = new UISlotItem_DeckHero[CommonDefine.CommonInfo.GetDeckHeroSlotCount()];
			for (int i = 0; i < m_SlotItem_Hero.Length; i ++ ) {
				GameObject item = GameObject.Instantiate (m_SlotItem_DeckHero, m_Transform_Hero) as GameObject;
				item.transform.localScale = new Vector3(0.8f, 0.8f, 1f);
				item.transform.localPosition = new Vector3( (i * 104), 0f, 0f);
				item.name = string.Format ("SlotItem_DeckHero_{0}", i);
				
				m_SlotItem_Hero[i] = item.GetComponent<UISlotItem_DeckHero>();
			}
		}

		if(m_SlotItem_Unit == null) {
			m_SlotItem_Unit = new UISlotItem_DeckUnit[CommonDefine.CommonInfo.GetDeckUnitSlotCount()];
			for (int i = 0; i < m_SlotItem_Unit.Length; i ++ ) {
				GameObject item = GameObject.Instantiate (m_SlotItem_DeckUnit, m_Transform_Unit) as GameObject;
				item.transform.localScale = new Vector3(0.8f, 0.8f, 1f);
				if(i > 4) {
					item.transform.localPosition = new Vector3( ((i - 5) * 104), -103f, 0f);
				}else{
					item.transform.localPosition = new Vector3( (i * 104), 0f, 0f);
				}
				item.name = string.Format ("SlotItem_DeckUnit_{0}", i);
				
				m_SlotItem_Unit[i] = item.GetComponent<UISlotItem_DeckUnit>();
			}
		}
	}

	public void Refresh_DeckInfo(PVPRankInfo userinfo, int deckIndex) {
		m_Button_Edit.SetActive(false);

		// Uses a different localization entry for the deck title than the local-player view does.
		m_Label_DeckName.text = LocalizationManager.Instance.GetTextValue(460, LanguageDefine.Type.Common, LanguageDefine.StringType.name);

		m_Sprite_UserNation.spriteName = CommonDefine.UI.GetNationName(userinfo.na);
		m_Sprite_Picture.spriteName = CommonDefine.UI.GetPictureName(userinfo.p);
		m_Label_UserID.text = userinfo.n;
		// The grade is zero-based, so the label and the icon name both use g + 1.
		m_Label_RankingClass.text = CommonDefine.UI.GetPVPRankingGrade(userinfo.g + 1);
		m_Label_RankingScore.text = userinfo.w.ToString();
		m_Label_BestScore.text = userinfo.bs.ToString();
		// Total wins (aw) and season wins (sw) share the same localized format string.
		m_Label_WinCount.text = string.Format(LocalizationManager.Instance.GetTextValue(2100, LanguageDefine.Type.Common, LanguageDefine.StringType.name), userinfo.aw);
		m_Label_SeasonScore.text = string.Format(LocalizationManager.Instance.GetTextValue(2100, LanguageDefine.Type.Common, LanguageDefine.StringType.name), userinfo.sw);

		if(m_Label_PVPGrade != null){
			m_Label_PVPGrade.text = userinfo.w.ToString();
		}
		
		// The same "Challenge_Class" name is used twice: for the sprite here and for the texture
		// loaded below.
		m_Sprite_PVPGrade.spriteName = string.Format("Challenge_Class_{0}", userinfo.g + 1);
		if (ResourceManager.Get().m_UseAssetBundle == true) {
			string path = string.Format("Challenge_Class_{0}", userinfo.g + 1);
			AssetBundleManager.LoadTexture(path, 
				(Texture tex) => { m_Texture_Ranking.mainTexture = tex; }
				);
		} else {
			string path = string.Format("Texture/Texture/Challenge_Class_{0}", userinfo.g + 1);
			Texture tex = Resources.Load (path) as Texture;

			m_Texture_Ranking.mainTexture = tex;
		}

		// If the deck component does not exist yet, userinfo is captured by the callback and
		// applied once the component is created. Otherwise it is applied at once.
		if(m_DeckInfo == null) {
			UI.OpenIndicator();
			StartCoroutine( CommonDefine.CreateObject(m_DeckInfo_Prefabs, m_DeckInfo_Transform, (asset) => {
				m_DeckInfo = asset.GetComponent<UI_DeckInfo>();
				m_DeckInfo.SetDeckInfo(userinfo);

				UI.CloseIndicator();
			}) );
		}else{
			m_DeckInfo.SetDeckInfo(userinfo);
		}
	}

	public void RefreshUserName() {
		m_Sprite_Picture.spriteName = CommonDefine.UI.GetPictureName(DataManager.Instance.m_RecvUserData.m_nIconNumber);
		m_Label_UserID.text = DataManager.Instance.m_RecvUserData.m_strUserName;
	}

	public void Set_UserInfo() {
		WebPacketManager.Instance.Send_Packet_PVP_Lobby();
	}

	/// <summary>
	/// The local-player view reads everything from DataManager. The ranking score and the grade
	/// label use m_RecvUserData.m_nWinPoint, not the PVP info.
	/// </summary>
	public void RecvPacketEnd() {
		m_Button_Edit.SetActive(true);

		m_Label_DeckName.text = LocalizationManager.Instance.GetTextValue(483, LanguageDefine.Type.Common, LanguageDefine.StringType.name);

		var seasonwincount = DataManager.Instance.m_RecvPvpInfo.m_nSeasonWin;
		var seasonlosecount = DataManager.Instance.m_RecvPvpInfo.m_nSeasonLose;
		var accruewincount = DataManager.Instance.m_RecvPvpInfo.m_nAccrueWin;
		var accruelosecount = DataManager.Instance.m_RecvPvpInfo.m_nAccrueLose;

		var grade = DataManager.Instance.m_RecvPvpInfo.m_nGrade;

		m_Sprite_UserNation.spriteName = CommonDefine.UI.GetNationName(DataManager.Instance.m_RecvUserData.m_nIconNation);
		m_Sprite_Picture.spriteName = CommonDefine.UI.GetPictureName(DataManager.Instance.m_RecvUserData.m_nIconNumber);
		m_Label_UserID.text = DataManager.Instance.m_RecvUserData.m_strUserName;
		m_Label_RankingClass.text = CommonDefine.UI.GetPVPRankingGrade(grade + 1);
		m_Label_RankingScore.text = DataManager.Instance.m_RecvUserData.m_nWinPoint.ToString();
		m_Label_BestScore.text = DataManager.Instance.m_RecvPvpInfo.m_nBestScore.ToString();
		m_Label_WinCount.text = string.Format(LocalizationManager.Instance.GetTextValue(2100, LanguageDefine.Type.Common, LanguageDefine.StringType.name), accruewincount);
		m_Label_SeasonScore.text = string.Format(LocalizationManager.Instance.GetTextValue(2100, LanguageDefine.Type.Common, LanguageDefine.StringType.name), seasonwincount);

		if(m_Label_PVPGrade != null){
			m_Label_PVPGrade.text = DataManager.Instance.m_RecvUserData.m_nWinPoint.ToString();
		}

		// The grade is offset by one, as in Refresh_DeckInfo.
		m_Sprite_PVPGrade.spriteName = string.Format("Challenge_Class_{0}", grade + 1);
		if (ResourceManager.Get().m_UseAssetBundle == true) {
			string path = string.Format("Challenge_Class_{0}", grade + 1);
				AssetBundleManager.LoadTexture(path, 
				(Texture tex) => { m_Texture_Ranking.mainTexture = tex; }
			);
		} else {
			string path = string.Format("Texture/Texture/Challenge_Class_{0}", grade + 1);
			Texture tex = Resources.Load (path) as Texture;

			m_Texture_Ranking.mainTexture = tex;
		}

		if(m_DeckInfo == null) {
			UI.OpenIndicator();
			StartCoroutine( CommonDefine.CreateObject(m_DeckInfo_Prefabs, m_DeckInfo_Transform, (asset) => {
				m_DeckInfo = asset.GetComponent<UI_DeckInfo>();
				m_DeckInfo.SetDeckInfo(false, true);

				UI.CloseIndicator();
			}) );
		}else{
			m_DeckInfo.SetDeckInfo(false, true);
		}
	}

	/// <summary>
	/// Opens the user info change panel, passing no data.
	/// </summary>
	public void OnButton_SetEdit() {
		UI.SetVisiblePanel<UIPanel_UserInfoChange>(true, null);
	}
}
