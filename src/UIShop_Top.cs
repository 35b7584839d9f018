/*
 * Shows the shop's top-bar currency and switches which currency group is visible. SetData fills
 * the diamond, mileage and honor labels, skipping any that are unassigned; all three read m_nCash.
 * The Open methods leave exactly one of the three group objects active. OnButton_Diamond opens the
 * shop panel on its diamond tab.
 */
using UnityEngine;

// 상점 - 상단 재화
public class UIShop_Top : MonoBehaviour 
{
	public GameObject 				m_Object_Diamond;
	public GameObject				m_Object_Mileage;
	public GameObject				m_Object_Honor;
	public UILabel					m_Label_Diamond;
	public UILabel					m_Label_Mileage;
	public UILabel					m_Label_Honor;

	public void SetData()
	{
		if(m_Label_Diamond != null)
		{
			// With the "#,###" format, a cash value of zero shows an empty label, not "0".
			m_Label_Diamond.text = string.Format("{0:#,###}", DataManager.Instance.m_RecvUserData.m_nCash);
		}

		if(m_Label_Mileage != null)
		{
			m_Label_Mileage.text = string.Format("{0:#,###}", DataManager.Instance.m_RecvUserData.m_nCash);
		}

		if(m_Label_Honor != null)
		{
			m_Label_Honor.text = string.Format("{0:#,###}", DataManager.Instance.m_RecvUserData.m_nCash);
		}
	}

	//--------------------------------------------------------------------------------------------------
	// 오픈 - 다이아
	public void OpenDiamond()
	{
		// Each Open method sets all three objects, so the previous selection never stays active
		// alongside the new one.
		m_Object_Diamond.SetActive(true);
		m_Object_Mileage.SetActive(false);
		m_Object_Honor.SetActive(false);
	}

	// 오픈 - 마일리지
	public void OpenMileage()
	{
		m_Object_Diamond.SetActive(false);
		m_Object_Mileage.SetActive(true);
		m_Object_Honor.SetActive(false);
	}

	// 오픈 - 명예
	public void OpenHonor()
	{
		m_Object_Diamond.SetActive(false);
		m_Object_Mileage.SetActive(false);
		m_Object_Honor.SetActive(true);
	}

	//--------------------------------------------------------------------------------------------------
	// 다이아몬드 상점으로 이동
	public void OnButton_Diamond()
	{
		UI.SetVisiblePanel<UIPanel_Shop>(true,
			(panel) =>
			{
				if(panel != null)
				{
					panel.OpenDiamondShop();
				}
			}
		);
	}
}
