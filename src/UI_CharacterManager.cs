using UnityEngine;

/// <summary>
/// The 3-D heroes behind the lobby and the inventory screens. Headless no model is drawn: it keeps
/// which deck the lobby shows (and names its heroes on UIPanel_MainUI), which model the inventory
/// shows, and the effects that are on.
/// </summary>
public class UI_CharacterManager : MonoBehaviour
{
	private static UI_CharacterManager m_Instance = null;

	public int m_LobbyDeckIndex = -1;
	public bool m_LobbyHero = false;
	public bool m_LobbyBG = false;
	public string m_InventoryModel = string.Empty;
	public bool m_ItemEffect = false;
	public int m_TouchSlot = -1;

	public static UI_CharacterManager Instance
	{
		get
		{
			if (m_Instance == null)
			{
				GameObject obj = new GameObject("UI_CharacterManager");
				m_Instance = obj.AddComponent<UI_CharacterManager>();
			}
			return m_Instance;
		}
	}

	private void Awake()
	{
		m_Instance = this;
	}

	private void OnDestroy()
	{
		if (m_Instance == this)
			m_Instance = null;
	}

	/// <summary>
	/// Shows the heroes of deck deckIndex (0-based) in the lobby, with their names on the main UI.
	/// </summary>
	public void OpenLobby(int deckIndex)
	{
		m_LobbyDeckIndex = deckIndex;
		m_LobbyHero = true;
		m_LobbyBG = true;

		RecvDeckInfo deck = null;
		if (deckIndex >= 0 && deckIndex < DataManager.Instance.m_RecvDeckData.GetListRecvDeckInfoCount())
			deck = DataManager.Instance.m_RecvDeckData.GetListRecvDeckInfo(deckIndex);

		UIPanel_MainUI panel = UI.GetPanel<UIPanel_MainUI>();
		if (panel == null)
			return;
		for (int i = 0; i < panel.m_Label_HeroName.Length; ++i)
		{
			RecvHeroInfo heroInfo = null;
			if (deck != null && i < deck.m_ListHeroTableID.Count && deck.m_ListHeroTableID[i] != 0)
				heroInfo = DataManager.Instance.m_RecvHeroData.GetRecvHeroInfo(deck.m_ListHeroTableID[i]);

			if (heroInfo == null)
				panel.SetLobbyHeroName(i, string.Empty, string.Empty);
			else
				panel.SetLobbyHeroName(i, heroInfo.GetData_Enchant().ToString(), heroInfo.GetData_FullName());
		}
	}

	public void CloseLobbyHero()
	{
		m_LobbyHero = false;
	}

	public void OpenLobbyBG()
	{
		m_LobbyBG = true;
	}

	public void OpenInventoryHero(string modelName, bool rotate = true, bool motion = true, bool effect = false)
	{
		m_InventoryModel = modelName;
		m_ItemEffect = effect;
	}

	public void CloseInventoryHero()
	{
		m_InventoryModel = string.Empty;
		m_ItemEffect = false;
	}

	public void OnEffect_Item(bool on)
	{
		m_ItemEffect = on;
	}

	public void CloseEffect()
	{
		m_ItemEffect = false;
	}

	public void OnClick_LobbySlot_1()
	{
		m_TouchSlot = 0;
	}

	public void OnClick_LobbySlot_2()
	{
		m_TouchSlot = 1;
	}

	public void OnClick_LobbySlot_3()
	{
		m_TouchSlot = 2;
	}

	public void OnClick_Slot()
	{
		m_TouchSlot = -1;
	}
}
