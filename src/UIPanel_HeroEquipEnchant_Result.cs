using UnityEngine;

/// <summary>
/// The enhanced item after equip/enhance: its name and its enhance level.
/// </summary>
public class UIPanel_HeroEquipEnchant_Result : UI_Panel
{
	public UILabel m_Label_ItemName;
	public UILabel m_Label_ItemLevel;

	protected override void OnAwake()
	{
		UI.AddPanel(this);
		EnableFade(0.2f, 0.15f);
	}

	public void SetData(RecvEquipInfo info)
	{
		SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_Upgrade_Equip_End, false);
		m_Label_ItemName.text = info.GetData_Name();
		m_Label_ItemLevel.text = string.Format("{0}/{1}", info.m_nLevel, info.GetData_MaxEnchant());
	}
}
