/*
 * Sets a hero icon's portrait and class sprites, plus either a usage marker or a count label, from
 * a received hero, a table hero or raw strings. Each widget is written only when its reference is
 * assigned.
 */
using UnityEngine;

// 영웅 정보 표시
public class UITooltip_HeroIcon : MonoBehaviour 
{
	public UISprite					m_Sprite_Hero;
	public UISprite					m_Sprite_Class;
	public GameObject				m_Object_Use;
	public UILabel					m_Label_Count;

	//--------------------------------------------------------------------------------------------------
	public void SetData(RecvHeroInfo heroInfo, bool use)
	{
		if(m_Sprite_Hero != null)
		{
			// Received heroes use the model code name with a "Square_" prefix, while the table
			// overload below uses the model's name without a prefix.
			m_Sprite_Hero.spriteName = string.Format("Square_{0}", heroInfo.GetData_ModelCodeName());
		}

		if(m_Sprite_Class != null)
		{
			// 클릭박스: 마지막 인자를 true로
			m_Sprite_Class.spriteName = CommonDefine.UI.Hero.GetJobClass_SpriteName(heroInfo.GetData_Type(), false);
		}

		if(m_Object_Use != null)
		{
			m_Object_Use.SetActive(use);
		}
	}

	public void SetData(heroInfo info, int count = 1)
	{
		modelInfo modelTableData;
		if(m_Sprite_Hero != null)
		{
			// If the model lookup fails, the portrait keeps its previous sprite.
			if(TableManager.Get().m_ModelInfoTable.GetData(info.modelCode, out modelTableData) == true)
			{
				m_Sprite_Hero.spriteName = modelTableData.modelCodeName;
			}
		}

		if(m_Sprite_Class != null)
		{
			// 클릭박스: 마지막 인자를 true로
			m_Sprite_Class.spriteName = CommonDefine.UI.Hero.GetJobClass_SpriteName(info.type, false);
		}
		
		if(m_Label_Count != null)
		{
			// With the default count, the label reads "x1".
			m_Label_Count.text = string.Format("x{0}", count);
		}
	}

	/// <summary>
	/// This overload leaves the count label and usage marker untouched.
	/// </summary>
	public void SetData(string type, string icon)
	{
		if(m_Sprite_Hero != null)
		{
			m_Sprite_Hero.spriteName = icon;
		}
		if(m_Sprite_Class != null)
		{
			// 클릭박스: 마지막 인자를 true로
			m_Sprite_Class.spriteName = CommonDefine.UI.Hero.GetJobClass_SpriteName(type, false);
		}
	}
}
