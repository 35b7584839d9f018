using UnityEngine;

/// <summary>
/// A unit's icon: its model picture, level and cost (select: the selected frame).
/// </summary>
public class UITooltip_UnitIcon : MonoBehaviour
{
	public UISprite m_Sprite_Icon;
	public UILabel m_Label_Level;
	public UILabel m_Label_Cost;
	public GameObject m_Object_Select;

	public void SetData(RecvUnitInfo unitInfo, bool select)
	{
		m_Object_Select.SetActive(select);
		if (unitInfo == null)
			return;
		m_Sprite_Icon.spriteName = string.Format("Square_{0}", unitInfo.GetData_ModelCodeName());
		m_Label_Level.text = unitInfo.GetData_Level().ToString();
		m_Label_Cost.text = unitInfo.GetData_Cost().ToString();
	}
}
