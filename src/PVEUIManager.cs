/*
 * Runs the PVE battle's UI singleton. It registers the in-game UI prefabs by index, hides the
 * pause panel at start, and turns world events into health bars and floating damage or heal
 * numbers. Awake subscribes to the hero, unit, damage and heal events and OnDestroy removes the
 * same four, so the listener lives only as long as this component.
 */
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// UI of the PVE battle scene beside PVEInGameUI: the pool of health bars and damage numbers
/// (returned by UIHpBarControl and UIDamageText), the pause panel, and the scene's message box.
/// </summary>
public class PVEUIManager : MonoBehaviour
{
	static PVEUIManager m_Instance = null;

	public GameObject m_PausePanel;

	InGameResourceFactory m_UIResourceFactory = null;

	enum PREFABS
	{
		UI_InGame_HpBar,
		UI_InGame_DamageText,
		UI_InGame_HealText,
		Max,
	}

	/// <summary>
	/// The scene's manager; while ScenePVE is still loading (a reply failing then) a bare one is
	/// made so the message box can show.
	/// </summary>
	public static PVEUIManager Get()
	{
		if (m_Instance == null)
		{
			// AddComponent runs Awake at once, and Awake sets m_Instance, so the return below
			// yields the new component.
			new GameObject("PVEUIManager").AddComponent<PVEUIManager>();
		}
		return m_Instance;
	}

	public InGameResourceFactory UIResourceManager
	{
		get { return m_UIResourceFactory; }
	}

	void Awake()
	{
		m_Instance = this;

		m_UIResourceFactory = new InGameResourceFactory();
		string[] strPrefabs = System.Enum.GetNames(typeof(PREFABS));
		// The PREFABS names double as resource paths: resource index i loads "UI/" plus the i-th
		// enum name, and Max stays last as the count. Renaming an entry changes which prefab
		// loads.
		for (int i = 0; i < (int)PREFABS.Max; ++i)
		{
			m_UIResourceFactory.AddResourcePrefab(i, "UI/" + strPrefabs[i]);
		}

		if (m_PausePanel != null)
			m_PausePanel.SetActive(false);

		GameWorldEventManager.Get().AddListener(WORLD_EVENT_TYPE.HERO_CREATE, WorldEventListener);
		GameWorldEventManager.Get().AddListener(WORLD_EVENT_TYPE.UNIT_CREATE, WorldEventListener);
		GameWorldEventManager.Get().AddListener(WORLD_EVENT_TYPE.OBJECT_DAMAGE_OCCURE, WorldEventListener);
		GameWorldEventManager.Get().AddListener(WORLD_EVENT_TYPE.OBJECT_HEAL_OCCURE, WorldEventListener);
	}

	void OnDestroy()
	{
		GameWorldEventManager.Get().RemoveListener(WORLD_EVENT_TYPE.HERO_CREATE, WorldEventListener);
		GameWorldEventManager.Get().RemoveListener(WORLD_EVENT_TYPE.UNIT_CREATE, WorldEventListener);
		GameWorldEventManager.Get().RemoveListener(WORLD_EVENT_TYPE.OBJECT_DAMAGE_OCCURE, WorldEventListener);
		GameWorldEventManager.Get().RemoveListener(WORLD_EVENT_TYPE.OBJECT_HEAL_OCCURE, WorldEventListener);
		// Clears the slot only while it is still this one, so destroying an old manager does not
		// unregister a newer one.
		if (m_Instance == this)
			m_Instance = null;
	}

	public bool IsPauseActive()
	{
		return m_PausePanel != null && m_PausePanel.activeSelf;
	}

	public void ViewPause(bool view)
	{
		if (m_PausePanel != null)
			m_PausePanel.SetActive(view);
	}

	/// <summary>
	/// The scene's message box (title and body as UI.OpenMessageBox shows them).
	/// </summary>
	public void OpenMessageBox(int titleKey, string message, bool singleButton = true, bool bCloseButton = false, UnityAction<bool> callback = null)
	{
		UI.OpenMessageBox(titleKey, message, singleButton, bCloseButton, false, callback);
	}

	public void WorldEventListener(WORLD_EVENT_TYPE eEventType, object param1, object param2)
	{
		switch (eEventType)
		{
			case WORLD_EVENT_TYPE.HERO_CREATE:
			case WORLD_EVENT_TYPE.UNIT_CREATE:
				{
					Entity ett = param1 as Entity;
					if (ett == null)
						break;
					// Each new hero or unit gets its own bar from the factory. A missing prefab or
					// component just skips the bar.
					GameObject objHpBar = m_UIResourceFactory.CreateResource((int)PREFABS.UI_InGame_HpBar);
					UIHpBarControl hpBar = (objHpBar != null) ? objHpBar.GetComponent<UIHpBarControl>() : null;
					if (hpBar != null)
						hpBar.SetEntity(ett);
				}
				break;
			case WORLD_EVENT_TYPE.OBJECT_DAMAGE_OCCURE:
			case WORLD_EVENT_TYPE.OBJECT_HEAL_OCCURE:
				{
					// Damage and heal events carry the GameHealDamageData in param1 and the amount
					// as a boxed int in param2. The direct casts throw on any other payload.
					GameHealDamageManager.GameHealDamageData data = (GameHealDamageManager.GameHealDamageData)param1;
					Entity ettTarget = GameWorld.Get().GetGameWorldObjectByID(data.m_nTargetID) as Entity;
					if (ettTarget == null)
						break;
					bool bHeal = eEventType == WORLD_EVENT_TYPE.OBJECT_HEAL_OCCURE;
					GameObject objText = m_UIResourceFactory.CreateResource(bHeal ? (int)PREFABS.UI_InGame_HealText : (int)PREFABS.UI_InGame_DamageText);
					UIDamageText damageText = (objText != null) ? objText.GetComponent<UIDamageText>() : null;
					if (damageText != null)
					{
						// Texts handed back by the factory without a parent are placed under this
						// manager.
						if (objText.transform.parent == null)
							objText.transform.SetParent(transform);
						// The last flag is true only when the target is a hero.
						damageText.SetData(ettTarget.Position.vec3Position, (int)param2, bHeal ? 41 : 40, bHeal, false, ettTarget.eEntityType == ENTITY_TYPE.HERO);
					}
				}
				break;
		}
	}
}
