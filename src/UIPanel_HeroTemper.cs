using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A hero's talent tree: talentInfo rows in code order, four a tier, one UISlot_HeroTemper row a
/// tier (a tier opens at the same hero enchant). A talent slot opens its upgrade or info panel.
/// </summary>
public class UIPanel_HeroTemper : UI_Panel
{
	private const int TALENT_PER_TIER = 4;

	public UISlot_HeroTemper[] m_Slot_Temper;
	public UILabel m_Label_HeroName;
	public UILabel m_Label_Point;

	private RecvHeroInfo m_TargetHero = null;

	protected override void OnAwake()
	{
		UI.AddPanel(this);
		EnableFade(0.2f, 0.15f);
	}

	public void SetTargetHero(RecvHeroInfo heroInfo)
	{
		m_TargetHero = heroInfo;
		RefreshInfo();
	}

	public RecvHeroInfo GetTargetHeroInfo()
	{
		return m_TargetHero;
	}

	public void RefreshInfo()
	{
		if (m_TargetHero != null)
			m_TargetHero = DataManager.Instance.m_RecvHeroData.GetRecvHeroInfo(m_TargetHero.m_nCode) ?? m_TargetHero;
		m_Label_HeroName.text = m_TargetHero != null ? m_TargetHero.GetData_FullName() : string.Empty;

		List<long> codes = new List<long>(TableManager.Get().m_TalentInfoTable.dataMap.Keys);
		codes.Sort();

		int point = 0;
		int maxPoint = 0;
		for (int tier = 0; tier < m_Slot_Temper.Length; ++tier)
		{
			UISlot_HeroTemper slot = m_Slot_Temper[tier];
			slot.SetData();
			for (int i = tier * TALENT_PER_TIER; i < codes.Count && i < (tier + 1) * TALENT_PER_TIER; ++i)
			{
				talentInfo info;
				if (TableManager.Get().m_TalentInfoTable.GetData(codes[i], out info))
					slot.SetData_TemperInfo(info, tier + 1);
			}
			point += slot.GetTempersPoint();
			maxPoint += slot.GetTempersMaxPoint();
		}
		m_Label_Point.text = string.Format("{0}/{1}", point, maxPoint);
	}
}
