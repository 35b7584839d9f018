using UnityEngine;

/// <summary>
/// One material slot of a unit upgrade: an item with its count, or a unit being upgraded (code 0 /
/// null: empty slot).
/// </summary>
public class UISlotItem_UnitUpgradeMaterial : MonoBehaviour
{
	public GameObject m_Group_Item;
	public GameObject m_Group_Unit;
	public UISprite m_Sprite_Icon;
	public UILabel m_Label_Name;
	public UILabel m_Label_Count;

	public void SetData_Item(long code, int count)
	{
		m_Group_Unit.SetActive(false);
		m_Group_Item.SetActive(code != 0L);
		if (code == 0L)
			return;
		m_Sprite_Icon.spriteName = CommonDefine.UI.GetMailItemIconName((int)code);
		m_Label_Name.text = LocalizationManager.Instance.GetTextValue(code, LanguageDefine.Type.Item, LanguageDefine.StringType.name);
		m_Label_Count.text = string.Format("X{0}", count);
	}

	public void SetData_Unit(RecvUpgradeUnitInfo info)
	{
		m_Group_Item.SetActive(false);
		m_Group_Unit.SetActive(info != null);
		if (info == null)
			return;
		RecvUnitInfo unitInfo = new RecvUnitInfo(info.m_nCode, false);
		m_Sprite_Icon.spriteName = string.Format("Square_{0}", unitInfo.GetData_ModelCodeName());
		m_Label_Name.text = unitInfo.GetData_Name();
		m_Label_Count.text = info.GetTime();
	}
}
