using UnityEngine;

/// <summary>
/// One unit card of the PVE battle screen (prefab PVEPath._unititemobjectpath): shows the unit's
/// portrait, cost and squad size; a click asks the world to deploy the squad at the step's deploy
/// position (WORLD_EVENT_TYPE.UI_INPUT_UNIT_CREATE, as GameWorld.WorldEventListener reads it).
/// </summary>
public class PVEButtonUnitItem : MonoBehaviour
{
	public UISprite m_Sprite_Portrait;
	public UILabel m_Label_Cost;
	public UILabel m_Label_Count;

	public int nCost;

	UnitCardData m_CardData = null;

	void Awake()
	{
		UIButton button = GetComponent<UIButton>();
		if (button != null)
		{
			button.onClick.Add(new EventDelegate(this, "OnClickUnit"));
		}
	}

	public void SetData(UnitCardData cardData)
	{
		m_CardData = cardData;
		nCost = cardData.nCost;

		unitInfo unitinfo;
		if (TableManager.Get().m_UnitInfoTable.GetData(cardData.m_lCode, out unitinfo) && unitinfo != null)
		{
			modelInfo modelinfo;
			if (TableManager.Get().m_ModelInfoTable.GetData(unitinfo.modelCode, out modelinfo) && modelinfo != null)
			{
				m_Sprite_Portrait.spriteName = modelinfo.modelCodeName;
			}
		}
		m_Label_Cost.text = nCost.ToString();
		m_Label_Count.text = string.Format(PVEUIString._unitcount, cardData.nQuantity);
	}

	public void OnClickUnit()
	{
		if (m_CardData == null || PVEMapManager.Get() == null)
			return;

		GameWorldEventManager.Get().PostNotification(WORLD_EVENT_TYPE.UI_INPUT_UNIT_CREATE, PVEMapManager.Get().GetDeployPos(), m_CardData);
	}
}
