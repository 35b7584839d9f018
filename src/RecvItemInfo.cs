/// <summary>
/// One stack of items the account holds: the item code and how many. A code may also be a hero
/// token (CommonDefine.UI.Item.ConvertTokenToHero finds its hero) or a unit's code.
/// </summary>
public class RecvItemInfo
{
	public long m_nCode;
	public int m_nCount;
	public bool m_IsNew;

	public RecvItemInfo(ItemInfo info)
	{
		m_nCode = info.c;
		m_nCount = info.t;
		m_IsNew = false;
	}

	public string GetData_Name()
	{
		return LocalizationManager.Instance.GetTextValue(m_nCode, LanguageDefine.Type.Item, LanguageDefine.StringType.name);
	}

	public string GetData_Desc()
	{
		return LocalizationManager.Instance.GetTextValue(m_nCode, LanguageDefine.Type.Item, LanguageDefine.StringType.desc);
	}

	#region hero token
	private heroInfo GetTokenHero()
	{
		heroInfo info = null;
		long heroCode = CommonDefine.UI.Item.ConvertTokenToHero(m_nCode.ToString());
		if (heroCode != 0)
			TableManager.Get().m_HeroInfoTable.GetData(heroCode, out info);
		return info;
	}

	public bool GetItemType_HeroToken()
	{
		return GetTokenHero() != null;
	}

	/// <summary>
	/// The square portrait of the token's hero.
	/// </summary>
	public string GetHeroToken_HeroIcon()
	{
		heroInfo hero = GetTokenHero();
		modelInfo model = null;
		if (hero != null && TableManager.Get().m_ModelInfoTable.GetData(hero.modelCode, out model))
			return string.Format("Square_{0}", model.modelCodeName);
		return string.Empty;
	}

	/// <summary>
	/// The class of the token's hero.
	/// </summary>
	public string GetHeroToken_HeroType()
	{
		heroInfo hero = GetTokenHero();
		return hero != null ? hero.type : string.Empty;
	}
	#endregion

	#region unit
	private unitInfo GetUnit()
	{
		unitInfo info = null;
		TableManager.Get().m_UnitInfoTable.GetData(m_nCode, out info);
		return info;
	}

	/// <summary>
	/// The unit's model name, or empty when the code is no unit.
	/// </summary>
	public string GetUnit_Icon()
	{
		unitInfo unit = GetUnit();
		modelInfo model = null;
		if (unit != null && TableManager.Get().m_ModelInfoTable.GetData(unit.modelCode, out model))
			return model.modelCodeName;
		return string.Empty;
	}

	public string GetUnit_Type()
	{
		unitInfo unit = GetUnit();
		return unit != null ? unit.type : string.Empty;
	}

	public int GetUnit_Cost()
	{
		unitInfo unit = GetUnit();
		return unit != null ? unit.cost : 0;
	}

	public string GetData_UnitName()
	{
		return LocalizationManager.Instance.GetTextValue(m_nCode, LanguageDefine.Type.Unit, LanguageDefine.StringType.name);
	}
	#endregion
}
