/*
 * Binds a PVE stage to a reusable list cell. The cell shows a localized numbered title and the
 * stage name, grey colours and a lock icon when the stage is locked, and a new badge from
 * newState. Pressing it opens the stage panel on this stage.
 */
using UnityEngine;
using System;

public class UIListItem_PVEStage : UIReuseScrollViewCell
{
	public UILabel m_Label_Title;
	public UILabel m_Label_StageName;

	public GameObject m_Object_Lock;
	public GameObject m_Object_New;

	PVEStageInfo m_Info = null;

	/// <summary>
	/// Cell data of any other type is ignored, and the cell keeps its previous content.
	/// </summary>
	public override void UpdateData(IReuseCellData CellData)
	{
		UIListItem_PVEStageCellData item = CellData as UIListItem_PVEStageCellData;
		if (item == null) {
			return;
		}
			
		SetData (item.data);
	}

	public void SetData(PVEStageInfo info)
	{
		m_Info = info;

		// Localized text 702 is used as a format string, with info.idx filling its {0}.
		m_Label_Title.text = string.Format (LocalizationManager.Instance.GetTextValue (702, LanguageDefine.Type.Common, LanguageDefine.StringType.name), info.idx);
		m_Label_StageName.text = info.name;

		if (info.lockState == true) {
			m_Label_Title.color = new Color32 (127, 127, 127, 255);
			m_Label_StageName.color = new Color32 (127, 127, 127, 255);
			m_Object_Lock.SetActive (true);
		} else {
			m_Label_Title.color = new Color32 (255, 204, 0, 255);
			m_Label_StageName.color = new Color32 (255, 255, 255, 255);
			m_Object_Lock.SetActive (false);
		}

		m_Object_New.SetActive (info.newState);
	}

	public void OnButton_OpenStage()
	{
		SoundManager.Get ().PlayEffect (ZALRANEXEffectType.UI_Touch, false);
		// The act panel is hidden inside the callback, so it closes only after the stage panel has
		// been shown and given the selected stage.
		UI.SetVisiblePanel<UIPanel_PVEStage> (true, true, delegate(UIPanel_PVEStage uiPanel) { 
			uiPanel.SetSelectStage(m_Info.stageCode);
			UI.SetVisiblePanel<UIPanel_PVEAct>(false);
		});
	}
}

public class UIListItem_PVEStageCellData : IReuseCellData
{
	public int m_Index = 0;
	public PVEStageInfo data;

	public UIListItem_PVEStageCellData(int index, PVEStageInfo info)
	{
		m_Index = index;
		data = info;
	}

	public int Index { get { return m_Index; } set { m_Index = value; } } 
}
