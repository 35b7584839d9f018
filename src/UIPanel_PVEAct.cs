using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The stages of one chapter (stage codes whose first two digits, the act, divided by ten give the
/// chapter), one UIListItem_PVEStage each; a row opens UIPanel_PVEStage. The stage-enter reply
/// reaches this panel (Callback_BattleStart) and goes on to the stage panel that sent it. Once the
/// rows are set the cloud transition that led here parts (UIPanel_Cloud.Cloud_MoverOut).
/// </summary>
public class UIPanel_PVEAct : UI_Panel
{
	public UIReuseGrid m_Grid;
	public UILabel m_Label_ChapterName;

	private int m_Select_Chapter = 0;

	protected override void OnAwake()
	{
		UI.AddPanel(this);
		EnableFade(0.2f, 0.15f);
	}

	public void SetSelectChapter(int chapter)
	{
		m_Select_Chapter = chapter;
		m_Label_ChapterName.text = LocalizationManager.Instance.GetTextValue((long)chapter, LanguageDefine.Type.Stage, LanguageDefine.StringType.name);

		List<long> codes = new List<long>();
		foreach (long code in TableManager.Get().m_StageInfoTable.dataMap.Keys)
		{
			string text = code.ToString();
			if (text.Length >= 2 && System.Convert.ToInt32(text.Substring(0, 2)) / 10 == chapter)
				codes.Add(code);
		}
		codes.Sort();

		m_Grid.ClearItem();
		for (int i = 0; i < codes.Count; ++i)
		{
			int stageCode = (int)codes[i];
			PVEStageInfo info = new PVEStageInfo();
			info.idx = i + 1;
			info.stageCode = stageCode;
			info.name = LocalizationManager.Instance.GetTextValue((long)stageCode, LanguageDefine.Type.Stage, LanguageDefine.StringType.name);
			info.lockState = !DataManager.Instance.m_RecvStageData.GetStateOpenStage(stageCode);
			info.newState = !info.lockState && !DataManager.Instance.m_RecvStageData.GetStateClearStage(stageCode);
			m_Grid.AddItem(new UIListItem_PVEStageCellData(i, info));
		}
		m_Grid.UpdateAllCellData();

		// The clouds that covered the way here (UIPanel_Cloud.Cloud_MoveIn) part again.
		UI.GetPanel<UIPanel_Cloud>((cloud) =>
		{
			if (cloud != null && cloud.IsVisible())
				cloud.Cloud_MoverOut();
		});
	}

	/// <summary>
	/// The stage-enter reply: the stage panel that asked starts the battle.
	/// </summary>
	public void Callback_BattleStart()
	{
		UI.GetPanel<UIPanel_PVEStage>((panel) =>
		{
			if (panel != null)
				panel.Callback_BattleStart();
		});
	}

	public override void OnButtonClose()
	{
		SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_Cancel);
		UI.SetVisiblePanel<UIPanel_PVEWorldMap>(true, (panel) =>
		{
			if (panel != null)
				SetVisible(false);
		});
	}
}
