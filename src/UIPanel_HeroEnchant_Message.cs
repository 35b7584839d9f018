/*
 * Shows the hero name for a token and sends an exchange request for that token. SetData must run
 * before the exchange button is used, because the stored item is read without a check.
 */
using UnityEngine;

public class UIPanel_HeroEnchant_Message : UI_Panel
{
	public UILabel m_Label_Name = null;
	public UILabel m_Label_Message = null;

	private RecvItemInfo m_Data = null;
	
	
	private bool m_isInvalidateState = false;
	//-----------------------------------------------------------------------------
	protected override void OnAwake()
	{
		UI.AddPanel(this);
		EnableFade(0.2f,0.15f);			
	}
	
	
	protected override void OnInvalidate()
	{
		m_isInvalidateState = true;
		if(IsVisible() == true)
			RefreshSetting();
	}
	
	
	void OnEnable()
	{
		m_isInvalidateState = false;	
		Invalidate();
	}	
		
	void RefreshSetting()
	{	
	}


	public void SetData(RecvItemInfo data)
	{
		m_Data = data;

		// The token code is turned into a hero key through its string form, and that key is used
		// to look up the hero's name.
		long key = CommonDefine.UI.Item.ConvertTokenToHero(m_Data.m_nCode.ToString());
		m_Label_Name.text = LocalizationManager.Instance.GetTextValue(key, LanguageDefine.Type.Hero, LanguageDefine.StringType.name);
	}


	public void OnButton_EssenceExchange()
	{
		WebPacketManager.Instance.Send_Packet_Hero_Exchange(m_Data.m_nCode, 1);
	}
}
