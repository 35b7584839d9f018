/*
 * Shows one crest in a reusable list with its localized name, icon and a selection highlight; the
 * in-use group is always hidden. Tapping insert passes the crest to the deck mode panel's slot
 * editing. A click opens the crest tooltip and then reports the crest code to the deck mode panel.
 * Holding the button longer than Button_Press_Time triggers the same click from Update.
 */
using UnityEngine;

public class UIListItem_Crest : UIReuseScrollViewCell
{
	public GameObject m_Group_Use;
	public GameObject m_Group_Select;

	public UISprite m_Sprite_Icon;
	public UILabel m_Label_Name;

	private UIListItem_CrestCellData m_CellData;

	public int m_ItemIndex = -1;

	public override void UpdateData(IReuseCellData CellData)
	{
		UIListItem_CrestCellData cellData = CellData as UIListItem_CrestCellData;
		if (cellData == null)
		{
			return;
		}

		m_CellData = cellData;
		// Copies the cell's index to the public m_ItemIndex field.
		m_ItemIndex = m_CellData.m_Index;

		SetData ();
		CheckState ();
	}

	private void SetData()
	{
		string name = LocalizationManager.Instance.GetTextValue(m_CellData.m_CrestInfo.m_nCode, LanguageDefine.Type.Rune, LanguageDefine.StringType.name);
		m_Label_Name.text = name;

		string code = m_CellData.m_CrestInfo.m_nCode.ToString ();

		m_Sprite_Icon.spriteName = CommonDefine.UI.Crest_IconName (code);
	}

	private void CheckState()
	{
		// 장착중
		m_Group_Use.SetActive(false);

		if (m_CellData.m_Select)
		{
			m_Group_Select.SetActive(true);
		}
		else
		{
			m_Group_Select.SetActive(false);
		}

		// Stays 0 unless the panel callback runs and finds a panel before the next line.
		int nIndex = 0 ;
		UI.GetPanel<UIPanel_DeckMode>(delegate(UIPanel_DeckMode panel)
			{
				if (panel != null)
				{
					nIndex = panel.GetViewDeckIndex();
				}
				return;
			});

		DataManager.Instance.m_RecvDeckData.GetListRecvDeckInfo(nIndex);
	}

	public void OnButton_InsertCrest()
	{
		SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_Touch, false);
		UI.GetPanel<UIPanel_DeckMode> (delegate(UIPanel_DeckMode panel) {
			if (panel != null) {
				panel.SetDeckEdit_SlotInsert_Crest (m_CellData.m_CrestInfo);
			}
			return;
		});
	}

	public void OnButton_Click()
	{
		SoundManager.Get ().PlayEffect (ZALRANEXEffectType.UI_Touch, false);
		// The deck panel is told of the crest only inside the tooltip callback, after the tooltip
		// gets its data.
		UI.SetVisiblePanel<UIPanel_Tooltip_Crest>(true, delegate (UIPanel_Tooltip_Crest uiPanel)
		{
			if (uiPanel != null)
			{
				uiPanel.SetData (m_CellData.m_CrestInfo, true);
			}

			UI.GetPanel<UIPanel_DeckMode>(delegate(UIPanel_DeckMode panel)
				{
					if (panel != null)
					{
						panel.SetData_Crest (m_CellData.m_CrestInfo.m_nCode);
					}
					return;
				});

			return;
		});
	}

	private bool isPressed;
	private float timer;

	/// <summary>
	/// Starts timing a press; releasing before the threshold cancels it.
	/// </summary>
	public void OnButton_Press()
	{
		isPressed = true;
		timer = 0f;
	}

	public void OnButton_Release()
	{
		isPressed = false;
	}

	void Update()
	{
		if (isPressed == true)
		{
			timer += Time.deltaTime;

			if (timer > CommonDefine.UI.Button_Press_Time)
			{
				// The flag is cleared first, so one hold fires the click only once.
				isPressed = false;
				OnButton_Click ();
			}
		}
	}
}
