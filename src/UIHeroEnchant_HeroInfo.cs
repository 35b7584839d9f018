using UnityEngine;

/// <summary>
/// The hero being enchanted: name, enchant level, tokens it needs, and the essence that must make
/// up for the tokens not put in.
/// </summary>
public class UIHeroEnchant_HeroInfo : MonoBehaviour
{
	public UILabel m_Label_Name;
	public UILabel m_Label_Enchant;
	public UILabel m_Label_NeedToken;
	public UILabel m_Label_NeedEssence;

	public void SetHeroInfo(RecvHeroInfo heroInfo)
	{
		if (heroInfo == null)
			return;
		m_Label_Name.text = heroInfo.GetData_FullName();
		m_Label_Enchant.text = string.Format("{0}/{1}", heroInfo.GetData_Enchant(), CommonDefine.Hero.MaxEnchantLevel());
		m_Label_NeedToken.text = heroInfo.GetData_TokenAmount().ToString();
		RefreshNeedEssence(heroInfo, 0);
	}

	public void RefreshNeedEssence(RecvHeroInfo heroInfo, int useTokenCount)
	{
		if (heroInfo == null)
			return;
		int missing = heroInfo.GetData_TokenAmount() - useTokenCount;
		if (missing < 0)
			missing = 0;
		m_Label_NeedEssence.text = (missing * CommonDefine.Hero.EssenceToToken()).ToString();
	}
}
