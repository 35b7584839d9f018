/*
 * Shows the local player's hero skill icons. It finds three child buttons on wake, fills them with
 * the hero's skill data when a hero of the user's player type is created, and hides the panel
 * again when such a hero dies.
 */
using UnityEngine;

public class UISkillIconManager : MonoBehaviour {

	/// <summary>
	/// Slot i is bound to the child named Button_Hero_Skill_(i+1).
	/// </summary>
	private UISkillIcon[] m_objChild = new UISkillIcon[3];

	// Use this for initialization
	void Awake () 
	{
		for(int i=0; i< 3; ++i)
		{
			m_objChild[i] = UnityUtil.FindChildComponent<UISkillIcon>( gameObject,"Button_Hero_Skill_"+ (i+1));
		}
		GameWorldEventManager.Get().AddListener(WORLD_EVENT_TYPE.HERO_CREATE , WorldEventListener);
		GameWorldEventManager.Get().AddListener(WORLD_EVENT_TYPE.HERO_DIE , WorldEventListener);
	}
	
	void Start () 
	{	
		// The panel stays hidden until a matching HERO_CREATE event activates it.
		gameObject.SetActive(false);
	}

	void Update () {
	
	}

	public void WorldEventListener(WORLD_EVENT_TYPE eEventType, object param1, object param2)
	{
		switch(eEventType)
		{
		case WORLD_EVENT_TYPE.HERO_CREATE:
			{	
				var pHero = param1 as Entity;
				if(GameWorld.Get().eUserPlayerType == pHero.GetPlayerType() )
				{	
					for(int i=0; i<3; ++i)
					{	
						// Slots 0 and 1 get talent id 0. Slot 2 also gets the hero's talent skill
						// id.
						if(i<2)
						{		
							m_objChild[i].SetSkillData(pHero.GetSkillInformation(i) ,0 );

						}else
						{			
							// During a tutorial, the talent id is replaced by the first passive
							// skill in the hero's table row, if that list is non-empty.
							if(TutorialManager.Get() != null && TutorialManager.Get().isPlay() ){
								heroInfo heroInfo  = new heroInfo();
								TableManager.Get().m_HeroInfoTable.GetData(pHero.lEntityCode , out heroInfo );

								if(heroInfo.passiveSkill != null && heroInfo.passiveSkill.Count > 0){
									pHero.m_talentSkillID = heroInfo.passiveSkill[0];
								}

							}
							m_objChild[i].SetSkillData(pHero.GetSkillInformation(i) , pHero.m_talentSkillID);
						}

						
					}

					gameObject.SetActive(true);
				}
			}
			break;
		case WORLD_EVENT_TYPE.HERO_DIE:
			{
				var pEntity = param1 as Entity;
				if(GameWorld.Get().eUserPlayerType == pEntity.GetPlayerType() )
				{	
						gameObject.SetActive(false);
				}
			}
			break;
		default:
			break;
		}
	}
}
