/*
 * Fills a reused scroll-list cell with one attendance reward: check mark, hero or item icon, title
 * and reward text. Only the first entry of the reward array is shown. The check type selects
 * hidden (0), shown (1), or shown with a one-time tween (any other value). The first digit of the
 * reward code picks the hero layout (6) or the item layout.
 */
using UnityEngine;
using System;

public class UIListItem_Attendance : UIReuseScrollViewCell
{
	public GameObject m_Group_Check;

	public UITexture m_Texture_Check;
	public UITexture m_Texture_Icon;
	public UILabel m_Label_Title;
	public UILabel m_Label_Text;

	public UISprite m_Sprite_HeroIcon;
	public UILabel m_Hero_Count;

	public GameObject m_Group_Item;
	public GameObject m_Group_Hero;

	public TweenAlpha m_Tween_Alpha;
	public TweenScale m_Tween_Scale;

	private bool m_Check;

	public override void UpdateData(IReuseCellData CellData)
	{
		UIListItem_AttendanceCellData cellData = CellData as UIListItem_AttendanceCellData;
		if (cellData == null)
		{
			return;
		}

		attendanceRewardInfo info = cellData.m_Info;

		if (info == null)
		{
			return;
		}

		// Cells are reused, so scale and check alpha are reset here before the check state is
		// applied.
		transform.localScale = Vector3.one;
		m_Texture_Check.alpha = 1f;

		if (cellData.m_IsCheckType.Equals(0))
		{
			m_Group_Check.SetActive(false);
		}
		else if(cellData.m_IsCheckType.Equals(1))
		{
			m_Group_Check.SetActive(true);
		}
		else
		{
			m_Group_Check.SetActive(true);
			// m_Check is never cleared in this class, so the tween plays at most once per cell
			// object, even when it is reused for another row.
			if (!m_Check)
			{
				SetAnimation();
				m_Check = true;
			}
		}

		// Only the leading digit is kept: a code of 61005 becomes "6", giving idx 6 and the hero
		// layout.
		int idx = Convert.ToInt32(info.reward[0].lValue.ToString().Substring(0, 1));

		// 영웅
		if (idx.Equals(6))
		{
			m_Group_Hero.SetActive(true);
			m_Group_Item.SetActive(false);

			// The hero code leads to a model through two table lookups; if either fails, the
			// sprite keeps its previous name.
			long heroCode = CommonDefine.UI.Item.ConvertTokenToHero(info.reward[0].lValue.ToString());

			heroInfo _heroInfo = null;
			if (TableManager.Get().m_HeroInfoTable.GetData(heroCode, out _heroInfo))
			{
				modelInfo _modelInfo = null;
				if (TableManager.Get().m_ModelInfoTable.GetData(_heroInfo.modelCode, out _modelInfo))
				{
					m_Sprite_HeroIcon.spriteName = _modelInfo.modelCodeName;
				}
			}

			m_Hero_Count.text = string.Format("x{0}", info.reward[0].nValue);
		}
		else
		{
			m_Group_Hero.SetActive(false);
			m_Group_Item.SetActive(true);

			// The item icon comes from an asset bundle through a callback, or from Resources under
			// the Texture/Texture/ prefix.
			string strIconName = CommonDefine.UI.GeAttendceItemIconName((int)info.reward[0].lValue, info.reward[0].nValue);
			if (ResourceManager.Get().m_UseAssetBundle)
			{
				if (m_Texture_Icon != null)
				{
					AssetBundleManager.LoadTexture(strIconName, delegate (Texture tex)
					{
						m_Texture_Icon.mainTexture = tex;
						return;
					});
				}
			}
			else
			{
				if (m_Texture_Icon != null)
				{
					strIconName = string.Format("Texture/Texture/{0}", strIconName);
					Texture pTexture = Resources.Load(strIconName) as Texture;
					m_Texture_Icon.mainTexture = pTexture;
				}
			}
		}

		// The title format gets the 1-based day, so index 0 shows as 1.
		m_Label_Title.text = string.Format(LocalizationManager.Instance.GetTextValue(9030000, LanguageDefine.Type.Common, LanguageDefine.StringType.name), cellData.m_Index + 1);
		// Item name followed by a space and the reward count.
		m_Label_Text.text = LocalizationManager.Instance.GetTextValue(info.reward[0].lValue, LanguageDefine.Type.Item, LanguageDefine.StringType.name) + " " + info.reward[0].nValue;
	}

	/// <summary>
	/// Restarts both tweens from their start values.
	/// </summary>
	private void SetAnimation()
	{
		m_Tween_Alpha.ResetToBeginning();
		m_Tween_Alpha.Play(true);

		m_Tween_Scale.ResetToBeginning();
		m_Tween_Scale.Play(true);
	}
}

public class UIListItem_AttendanceCellData : IReuseCellData
{
	public int m_Index;
	public attendanceRewardInfo m_Info;
	/// <summary>
	/// 0 hides the check, 1 shows it, any other value shows it and animates once.
	/// </summary>
	public int m_IsCheckType;

	public UIListItem_AttendanceCellData(int index, attendanceRewardInfo info, int type)
	{
		m_Index = index;
		m_Info = info;
		m_IsCheckType = type;
	}

	public int Index
	{
		get { return m_Index; }
		set { m_Index = value; }
	}
}
