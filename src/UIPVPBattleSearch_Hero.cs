/*
 * Shows one hero on the PVP search screen: a battle portrait texture, localized title and name, a
 * job-class icon and deck-buff skill text. It also slides the card in and out with a
 * TweenPosition. The portrait comes either asynchronously from an asset bundle or synchronously
 * from Resources, depending on ResourceManager's flag.
 */
using UnityEngine;
using System.Collections.Generic;

// PVP 영웅
public class UIPVPBattleSearch_Hero : MonoBehaviour 
{
	public UITexture				m_Texture_Hero;
	public UILabel					m_Label_Title;
	public UILabel					m_Label_Name;
	public UILabel					m_Label_Desc;
	public UISprite					m_Sprite_Type_Icon;
	public TweenPosition			m_TweenPosition;

	public void SetData(RecvHeroInfo info)
	{
		// The model code name must split into at least three '_' parts. Parts 1 and 2 form the
		// texture name, so "A_B_C" yields "Hero_B_C_Battle".
		string[] codeName = info.GetData_ModelCodeName().Split('_');
		
		// 애셋번들을 사용 중 일 때
		if(ResourceManager.Get().m_UseAssetBundle == true)
		{
			string search = string.Format("Hero_{0}_{1}_Battle", codeName[1], codeName[2]);
			// Every label is filled inside the load callback, so all of them keep their previous
			// text until the texture arrives.
			AssetBundleManager.LoadTexture(search,
				(texture) =>
				{
					LanguageString heroString = LocalizationManager.Instance.GetTextAllValue(info.m_nCode, LanguageDefine.Type.Hero);
					m_Texture_Hero.mainTexture = texture;
					m_Label_Title.text = heroString.desc2;
					m_Label_Name.text = heroString.name;
					m_Sprite_Type_Icon.spriteName = CommonDefine.UI.Hero.GetJobClass_Icon(info.GetData_Type());

					// 고유 버프 스킬
					List<long> deckBuff = info.GetDeckBuffSkill();
					// Each pass overwrites the description, so only the last deck-buff skill stays
					// visible. An empty list leaves the old text.
					for(int i=0; i < deckBuff.Count; i++)
					{
						LanguageString skillString = LocalizationManager.Instance.GetTextAllValue(deckBuff[i], LanguageDefine.Type.Skill);
						m_Label_Desc.text = skillString.desc;
					}
				}
			);
		}
		else
		{
			// The same texture name is used here, under the Texture/HeroPortrait folder, and is
			// loaded at once.
			string search = string.Format("Texture/HeroPortrait/Hero_{0}_{1}_Battle", codeName[1], codeName[2]);
			LanguageString heroString = LocalizationManager.Instance.GetTextAllValue(info.m_nCode, LanguageDefine.Type.Hero);
			Texture texture = Resources.Load(search) as Texture;
			m_Texture_Hero.mainTexture = texture;
			m_Label_Title.text = heroString.desc2;
			m_Label_Name.text = heroString.name;
			m_Sprite_Type_Icon.spriteName = CommonDefine.UI.Hero.GetJobClass_Icon(info.GetData_Type());

			// 고유 버프 스킬
			List<long> deckBuff = info.GetDeckBuffSkill();
			for(int i=0; i < deckBuff.Count; i++)
			{
				LanguageString skillString = LocalizationManager.Instance.GetTextAllValue(deckBuff[i], LanguageDefine.Type.Skill);
				m_Label_Desc.text = skillString.desc;
			}
		}
	}

	//--------------------------------------------------------------------------------------------------
	// 등장
	public void SetMoveIn(float delayTime, bool left)
	{
		// The tween restarts from its current from point after the given delay.
		m_TweenPosition.delay = delayTime;
		m_TweenPosition.ResetToBeginning();
		m_TweenPosition.Play(true);
	}

	// 퇴장
	public void SetMoveOut(float delayTime, bool left)
	{
		m_TweenPosition.delay = delayTime;

		// Swapping the endpoints makes the same tween play in reverse. The swap stays on the
		// component, so a later SetMoveIn starts from the former end point.
		Vector3 temp = m_TweenPosition.from;
		m_TweenPosition.from = m_TweenPosition.to;
		m_TweenPosition.to = temp;

		m_TweenPosition.ResetToBeginning();
		m_TweenPosition.Play(true);
	}
}
