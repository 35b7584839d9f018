/*
 * Runs an in-match guide built from a fixed set of rules. init creates the rules and splits them
 * into timed rules (positive dTime) and value rules. UpdateTime advances the timers that StartTime
 * armed and fires a rule once its counter reaches dTime; every pTimeValue units it also samples
 * the user's hero HP ratio and state. CheckValue matches reported game values against the value
 * rules. A fired rule posts a pop message, may pause the world, and copies its touch blocks into
 * the shared touch flags; SetEvent later closes the message by text code.
 */
using UnityEngine;
using System.Collections.Generic;
 	

public class InGameGuide{
	
	/// <summary>
	/// Created on the first Get call and kept for the rest of the process, so rule progress lasts
	/// until init or EndGuide replaces the lists.
	/// </summary>
	private static InGameGuide m_Instance = null;
	
	public enum CheckType{
		NONE = 0,
		FULL_MANA = 1,
		HERO_HP_PER_DOWN,
		HERO_DONT_MOVE,
		HERO_DONT_USE_SKILL,
		PLAY_TIME,
		HERO_DIE,
		TOWER_DIE,
		SUDDEN_DEATH,
		CREATE_HERO,
		CHANGE_POS,
	};
		
	public enum PlayerType{
		NONE = 0,
		ENEMY = 1,
		PLAYER = 2,
	};
		
	/// <summary>
	/// One guide rule. Fields starting with d are targets and fields starting with s are running
	/// counters (dTime/sTime, dPlayCount/sPlayCount). The block flags are copied into the outer
	/// touch flags when the rule fires, and the bg flags pick the tutorial highlights to show.
	/// </summary>
	private class CheckData{
		public CheckType type;
		public PlayerType playerType;
		public int id;
		public bool isnotify;
		public bool isdone;
		public bool checkTime;
		public long dTime;
		public long sTime;
		public int dValue;
		public int sValue;
		/// <summary>
		/// The default of -1 means the rule never becomes done by count, so it can fire again and
		/// again.
		/// </summary>
		public int dPlayCount = -1;
		public int sPlayCount;
		public bool skillTouchBlock;
		public bool landTouchBlock;
		public bool swapTouchBlock;
		public bool UnitTouchBlock;
		public bool skillbg;
		public bool unitbg;
		public bool herobg;
		public bool swapbg;
		public bool landbg;
		public int textCode;
		/// <summary>
		/// A textTime of -1 marks a blocking message: PlayNotification pauses the world for it, and
		/// play resumes it.
		/// </summary>
		public long textTime = -1;
		public CheckData(){
		}
		/// <summary>
		/// Each setter returns this so that init can chain them into one expression per rule.
		/// </summary>
		public CheckData CheckType(CheckType _type)
		{
			type = _type;
			return this;
		}
		public CheckData CheckTime(long _time)
		{
			dTime = _time;
			return this;
		}
		public CheckData CheckPlayerType(PlayerType _type)
		{
			playerType = _type;
			return this;
		}
		public CheckData CheckValue(int _value)
		{
			dValue = _value;
			return this;
		}
		public CheckData CheckPlayCount(int _playCount)
		{
			dPlayCount = _playCount;
			return this;
		}
		public CheckData SetTextCode(int _code)
		{
			textCode = _code;
			return this;
		}
		public CheckData SetTextTime(long _time)
		{
			textTime = _time;
			return this;
		}
		public CheckData SetBlockSkillTouch(bool how)
		{
			skillTouchBlock = how;
			return this;
		}
		public CheckData SetBlockLandTouch(bool how)
		{
			landTouchBlock = how;
			return this;
		}
		public CheckData SetBlockSwapTouch(bool how)
		{
			swapTouchBlock = how;
			return this;
		}
		public CheckData SetBlockUnitTouch(bool how)
		{
			UnitTouchBlock = how;
			return this;
		}
		public CheckData SetSkillBg(bool how)
		{
			skillbg = how;
			return this;
		}
		public CheckData SetUnitBg(bool how)
		{
			unitbg = how;
			return this;
		}
		public CheckData SetHeroBg(bool how)
		{
			herobg = how;
			return this;
		}
		public CheckData SetSwapBg(bool how)
		{
			swapbg = how;
			return this;
		}
		public CheckData SetLandBg(bool how)
		{
			landbg = how;
			return this;
		}
		/// <summary>
		/// Shows this rule's message unless the rule is done. Each show counts toward dPlayCount.
		/// For example, with dPlayCount 1 the first call raises sPlayCount to 1 and sets isdone, so
		/// every later call returns at once.
		/// </summary>
		public void PlayNotification()
		{
			if(isdone)
			{
				return;
			}
			GameWorldEventManager.Get().PostNotification(WORLD_EVENT_TYPE.GAME_POP_MESSAGE
																, (int)NotiType.POP, new NotiData(textCode, textTime));
			
			isnotify = true;
			// lockCode records which message holds the pause, so that play resumes the world only
			// when that same message is closed.
			if(textTime == -1) {
				// 강제로 Pause 걸때 가이드 코드 저장
				GameWorld.Get().PauseWorld();
				InGameGuide.Get().lockCode = textCode;
			}
				
			if(dPlayCount != -1)
			{
				sPlayCount ++;
				if(sPlayCount >= dPlayCount)
				{
					isdone = true;
				}
			}
			// The highlights switched on here are switched off again by play for the same flags.
			if(skillbg && TutorialUi.Get() != null) {
				TutorialUi.Get().SetVisibleSkillBg(true);
			}
			if(unitbg && TutorialUi.Get() != null) {
				TutorialUi.Get().SetVisibleUnitBg(true);
			}
			if(herobg && TutorialUi.Get() != null) {
				TutorialUi.Get().SetVisibleHeroBg(true);
			}
			if(swapbg && TutorialUi.Get() != null) {
				TutorialUi.Get().SetVisibleSwapBg(true);
			}
			if(landbg && TutorialUi.Get() != null) {
				TutorialUi.Get().SetVisibleLandBg(true);
			}
		}
		
		/// <summary>
		/// Closes the message by posting PUSH with the text code. It resumes the world if this rule
		/// took the pause and counts one more play. A rule that is shown and then closed therefore
		/// adds two to sPlayCount.
		/// </summary>
		public void play()
		{
			GameWorldEventManager.Get().PostNotification(WORLD_EVENT_TYPE.GAME_POP_MESSAGE
																, (int)NotiType.PUSH, textCode);
			if(textTime == -1 && InGameGuide.Get().lockCode == textCode) {
				GameWorld.Get().ResumeWorld();
			}
			if(dPlayCount != -1)
			{
				sPlayCount ++;
				if(sPlayCount >= dPlayCount)
				{
					isdone = true;
				}
			}
			// Disarms the timer, so UpdateTime stops counting for this rule until StartTime arms
			// it again.
			checkTime = false;
			if(skillbg && TutorialUi.Get() != null) {
				TutorialUi.Get().SetVisibleSkillBg(false);
			}
			if(unitbg && TutorialUi.Get() != null) {
				TutorialUi.Get().SetVisibleUnitBg(false);
			}
			if(herobg && TutorialUi.Get() != null) {
				TutorialUi.Get().SetVisibleHeroBg(false);
			}
			if(swapbg && TutorialUi.Get() != null) {
				TutorialUi.Get().SetVisibleSwapBg(false);
			}
			if(landbg && TutorialUi.Get() != null) {
				TutorialUi.Get().SetVisibleLandBg(false);
			}
		}
	};
	
	/// <summary>
	/// Holds every rule in init order, and GetData searches it. The two lists below hold the same
	/// objects, split by whether dTime is positive.
	/// </summary>
	private List<CheckData> m_CheckList = new List<CheckData>();
	
	private List<CheckData> m_CheckTimeList = new List<CheckData>();
	private List<CheckData> m_CheckNoneTimeList = new List<CheckData>();
	
	/// <summary>
	/// These flags mirror the block settings of the last rule that fired. SetEvent sets all of them
	/// to false when a message is closed.
	/// </summary>
	private bool skillTouch;
	public bool GetSkillTouch(){ return skillTouch; }
	private bool landTouch;
	public bool GetLandTouch(){ return landTouch; }
	private bool swapTouch;
	public bool GetSwapTouch(){ return swapTouch; }
	private bool unitTouch;
	public bool GetUnitTouch(){ return unitTouch; }
	/// <summary>
	/// The sampling period for the HP and state check in UpdateTime. pTime starts at 0, so the
	/// first call samples at once.
	/// </summary>
	float pTimeValue = 330;
	float pTime;
	
	/// <summary>
	/// True when the last sample found a current user hero. SetEvent closes 9990403 only while this
	/// is true.
	/// </summary>
	bool OnHero = false; 
	
	Entity.STATE oldstate;
	
	int lastCode;
	
	int lockCode;
	
	public static InGameGuide Get()
	{
		if(m_Instance == null)
		{
			m_Instance = new InGameGuide();
		}
		return m_Instance;
	}
	
	/// <summary>
	/// deltaTime uses the same unit as dTime and pTimeValue.
	/// </summary>
	public void UpdateTime(int deltaTime) {
		
		for(int i = 0 ; i < m_CheckTimeList.Count; i++) {
			// An armed rule is not reset when it fires. A rule with no play count, such as
			// FULL_MANA, keeps firing on every update until play disarms it. For example,
			// HERO_DONT_MOVE with dTime 7000 fires on the seventh call of 1000 and then becomes
			// done.
			if(!m_CheckTimeList[i].isdone && m_CheckTimeList[i].checkTime) {
				m_CheckTimeList[i].sTime += deltaTime;
				if(m_CheckTimeList[i].sTime >= m_CheckTimeList[i].dTime) {
					// If the user has no hero, this rule does not fire, but sTime keeps growing.
					// It then fires on the first update in which a hero exists.
					if(m_CheckTimeList[i].type == CheckType.HERO_DONT_USE_SKILL) {
						Entity hero = GameWorld.Get().GetCurrentHeroByPlayerType(GameWorld.Get().eUserPlayerType);
						if(hero != null) {
							CheckPlay(m_CheckTimeList[i]);					
						}
					}
					else {
						CheckPlay(m_CheckTimeList[i]);					
					}
				}
			}
		}
		
		// value chekc
		pTime -= deltaTime;
		if(pTime <= 0) {
			Entity hero1 = GameWorld.Get().GetCurrentHeroByPlayerType(GameWorld.Get().eUserPlayerType);
			if(hero1 != null) {
				long cur = hero1.nCurHP;
				long max = hero1.GetParameterDataWithBuff(EntityParameter.NAME.MaxHealthPoint);
				// CheckValue compares this ratio with dValue * 1000. The HP rule with dValue 30
				// therefore fires once the ratio is 30000 or less.
				int pre = GameWorldUtil.GetDivideRatio(cur, max);
				CheckValue(CheckType.HERO_HP_PER_DOWN, pre, GameWorld.Get().eUserPlayerType);
				// Leaving DEPLOY arms both idle timers. StartTime skips rules that are already
				// armed, so repeated changes do not restart a count that is in progress.
				if(oldstate == Entity.STATE.DEPLOY && hero1.GetCurrentState() != Entity.STATE.DEPLOY) {
					StartTime(CheckType.HERO_DONT_MOVE, GameWorld.Get().eUserPlayerType);
					StartTime(CheckType.HERO_DONT_USE_SKILL, GameWorld.Get().eUserPlayerType);
				}
				oldstate = hero1.GetCurrentState();
				OnHero = true;
			}
			else {
				oldstate = Entity.STATE.NONE;
				OnHero = false;
			}
			pTime = pTimeValue;
		}
		
	}
	
	public void init()
	{
		// 리스트 리셋
		m_CheckList.Clear();
		m_CheckTimeList.Clear();
		m_CheckNoneTimeList.Clear();

		// A timed, player-only rule with no play count, so it can fire more than once.
		m_CheckList.Add(new CheckData()
							.CheckType(CheckType.FULL_MANA)
							.CheckTime(2000)
							.CheckPlayerType(PlayerType.PLAYER)
							.SetTextCode(9990401)
							.SetBlockSkillTouch(true)
							.SetBlockLandTouch(true)
							.SetUnitBg(true)
							);
		
		m_CheckList.Add(new CheckData()
							.CheckType(CheckType.HERO_HP_PER_DOWN)
							.CheckValue(30)
							.CheckPlayerType(PlayerType.PLAYER)
							.CheckPlayCount(1)
							.SetTextCode(9990402)
							.SetTextTime(5)
							);
		
		m_CheckList.Add(new CheckData()
							.CheckType(CheckType.HERO_DONT_MOVE)
							.CheckTime(7000)
							.CheckPlayCount(1)
							.SetTextCode(9990403)
							.SetBlockSkillTouch(true)
							.SetBlockSwapTouch(true)
							.SetBlockUnitTouch(true)
							);

		m_CheckList.Add(new CheckData()
							.CheckType(CheckType.HERO_DONT_USE_SKILL)
							.CheckTime(15000)
							.CheckPlayCount(1)
							.SetTextCode(9990404)
							.SetSkillBg(true)
							);
		
		m_CheckList.Add(new CheckData()
							.CheckType(CheckType.PLAY_TIME)
							.CheckTime(30000)
							.CheckPlayCount(1)
							.SetTextCode(9990405)
							.SetTextTime(5)
							);
		
		m_CheckList.Add(new CheckData()
							.CheckType(CheckType.HERO_DIE)
							.CheckValue(2)
							.CheckPlayerType(PlayerType.PLAYER)
							.CheckPlayCount(1)
							.SetTextCode(9990406)
							.SetTextTime(5)
							);
		
		m_CheckList.Add(new CheckData()
							.CheckType(CheckType.HERO_DIE)
							.CheckValue(2)
							.CheckPlayerType(PlayerType.ENEMY)
							.CheckPlayCount(1)
							.SetTextCode(9990407)
							.SetTextTime(5)
							);
		
		m_CheckList.Add(new CheckData()
							.CheckType(CheckType.PLAY_TIME)
							.CheckTime(150000)
							.CheckPlayCount(1)
							.SetTextCode(9990408)
							.SetTextTime(5)
							);
		
		m_CheckList.Add(new CheckData()
							.CheckType(CheckType.TOWER_DIE)
							.CheckValue(1)
							.CheckPlayerType(PlayerType.ENEMY)
							.CheckPlayCount(1)
							.SetTextCode(9990409)
							.SetTextTime(5)
							);
		
		m_CheckList.Add(new CheckData()
							.CheckType(CheckType.TOWER_DIE)
							.CheckValue(1)
							.CheckPlayerType(PlayerType.PLAYER)
							.CheckPlayCount(1)
							.SetTextCode(9990410)
							.SetTextTime(5)
							);
		
		m_CheckList.Add(new CheckData()
							.CheckType(CheckType.SUDDEN_DEATH)
							.CheckValue(1)
							.CheckPlayCount(1)
							.SetTextCode(9990412)
							.SetTextTime(5)
							);
		
		m_CheckList.Add(new CheckData()
							.CheckType(CheckType.CREATE_HERO)
							.SetTextCode(9990413)
							.SetBlockSkillTouch(true)
							.SetBlockSwapTouch(true)
							.SetBlockUnitTouch(true)
							.SetHeroBg(true)
							);
		
		m_CheckList.Add(new CheckData()
							.CheckType(CheckType.CHANGE_POS)
							.CheckValue(1)
							.CheckPlayCount(1)
							.SetTextCode(9990414)
							.SetBlockSkillTouch(true)
							.SetBlockUnitTouch(true)
							.SetSwapBg(true)
							);		
		
		// Rules with a positive dTime go to the timed list and all others go to the value list.
		// CREATE_HERO, which has no time or value, lands in the value list.
		for(int i = 0 ; i < m_CheckList.Count; i++) {
			if (m_CheckList[i].dTime > 0) {
				m_CheckTimeList.Add(m_CheckList[i]);	
			}
			else {
				m_CheckNoneTimeList.Add(m_CheckList[i]);	
			}
		}
	}
	
	/// <summary>
	/// Empties every list. The touch flags, lockCode and the world pause are left as they are.
	/// </summary>
	public void EndGuide()
	{
		m_CheckList.Clear();
		m_CheckTimeList.Clear();
		m_CheckNoneTimeList.Clear();
	}
	
	/// <summary>
	/// Arms matching timed rules that are neither done nor already armed, and starts their count
	/// from 0.
	/// </summary>
	public void StartTime(CheckType type, ZALRANEXPlayerType ePlayerType) {
		for(int i = 0 ; i < m_CheckTimeList.Count; i++) {
			if(type == m_CheckTimeList[i].type && CheckPlayerType(m_CheckTimeList[i],ePlayerType) && !m_CheckTimeList[i].isdone && !m_CheckTimeList[i].checkTime) {
				m_CheckTimeList[i].checkTime = true;
				m_CheckTimeList[i].sTime = 0;
			}
		}
	}
	
	/// <summary>
	/// Disarms matching armed rules and zeroes their count, so the next StartTime counts from the
	/// beginning.
	/// </summary>
	public void EndTime(CheckType type, ZALRANEXPlayerType ePlayerType) {
		for(int i = 0 ; i < m_CheckTimeList.Count; i++) {
			if(type == m_CheckTimeList[i].type && CheckPlayerType(m_CheckTimeList[i],ePlayerType) && !m_CheckTimeList[i].isdone && m_CheckTimeList[i].checkTime) {
				m_CheckTimeList[i].checkTime = false;
				m_CheckTimeList[i].sTime = 0;
			}
		}
	}

	void SetTouchValue(CheckData temp) {
		SetSkillTouch(temp.skillTouchBlock);
		SetLandTouch(temp.landTouchBlock);
		SetSwapTouch(temp.swapTouchBlock);
		SetUnitTouch(temp.UnitTouchBlock);
	}
	
	/// <summary>
	/// The rule's four block settings overwrite the touch flags. A rule that sets no blocks
	/// therefore clears any blocks left by an earlier rule.
	/// </summary>
	void CheckPlay(CheckData temp) {
		temp.PlayNotification();
		lastCode = temp.textCode;		
		SetTouchValue (temp);
	}
	
	/// <summary>
	/// Only value rules of the given type that are not done are tested. HERO_HP_PER_DOWN ignores
	/// the player type, and CREATE_HERO fires for any value. For example, reporting HERO_DIE with
	/// value 2 for the user's side fires the PLAYER rule, while the ENEMY rule needs another side.
	/// </summary>
	public void CheckValue(CheckType type, int value, ZALRANEXPlayerType ePlayerType)
	{
		for(int i = 0 ; i < m_CheckNoneTimeList.Count; i++) {
			if(m_CheckNoneTimeList[i].type == type && !m_CheckNoneTimeList[i].isdone) {
				switch(m_CheckNoneTimeList[i].type) {
				case CheckType.HERO_HP_PER_DOWN:
					if(value <= m_CheckNoneTimeList[i].dValue * 1000) {
						CheckPlay(m_CheckNoneTimeList[i]);
					}
					break;
				case CheckType.HERO_DIE:
					if(CheckPlayerType(m_CheckNoneTimeList[i],ePlayerType) 
						&& value == m_CheckNoneTimeList[i].dValue) {
						CheckPlay(m_CheckNoneTimeList[i]);
					}
					break;
				case CheckType.TOWER_DIE:
					if(CheckPlayerType(m_CheckNoneTimeList[i],ePlayerType) 
						&& value == m_CheckNoneTimeList[i].dValue) {
						CheckPlay(m_CheckNoneTimeList[i]);
					}
					break;
				case CheckType.SUDDEN_DEATH:
					if(value == m_CheckNoneTimeList[i].dValue) {
						CheckPlay(m_CheckNoneTimeList[i]);
					}
					break;
				case CheckType.CREATE_HERO:
					CheckPlay(m_CheckNoneTimeList[i]);
					break;
				case CheckType.CHANGE_POS:
					if(value == m_CheckNoneTimeList[i].dValue) {
						CheckPlay(m_CheckNoneTimeList[i]);
					}
					break;
				}
			}
		}
	}
	
	/// <summary>
	/// NONE matches any side. PLAYER matches when the reported side is the user's side. ENEMY
	/// matches when the reported side is any other side.
	/// </summary>
	private bool CheckPlayerType(CheckData data, ZALRANEXPlayerType ePlayerType) {
		ZALRANEXPlayerType localPlayerType = GameWorld.Get().eUserPlayerType;
		bool play = false;
		if(data.playerType == PlayerType.NONE) {
			play = true;		
		}
		else if(data.playerType == PlayerType.PLAYER) {
			if(ePlayerType == localPlayerType) {
				play = true;
			}
		}
		else {
			if(ePlayerType != localPlayerType) {
				play = true;
			}
		}
		return play;
	}

	private void SetSkillTouch(bool how) {
		skillTouch = how;
	}
	
	private void SetLandTouch(bool how) {
		landTouch = how;
	}

	private void SetSwapTouch(bool how) {
		swapTouch = how;
	}
	
	private void SetUnitTouch(bool how) {
		 unitTouch = how;
	}
	
	/// <summary>
	/// Returns the first rule with this text code, or null if none is found, for example after
	/// EndGuide.
	/// </summary>
	CheckData GetData(int TextCode) {
		for(int i = 0 ; i < m_CheckList.Count; i++) {
			if (m_CheckList[i].textCode == TextCode) {
				return m_CheckList[i];
			}
		}
		return null;
	}
	
	private void SetAllTouch(bool how) {
		SetSkillTouch(how);
		SetLandTouch(how);
		SetSwapTouch(how);
		SetUnitTouch(how);
	}
	
	/// <summary>
	/// Closes a guide message by its text code and then clears every touch block. Some codes need a
	/// condition first: 9990404 must have been shown, 9990408 and 9990414 must be done, and 9990403
	/// needs a current hero. Codes not listed do nothing.
	/// </summary>
	public void SetEvent(int code)
	{
		
		switch (code){
		case -1:
			GameWorldEventManager.Get().PostNotification(WORLD_EVENT_TYPE.GAME_POP_MESSAGE
																, (int)NotiType.POP_DEAD, 1234);
			break;
		case 9990401:	// 풀 마나
			CheckData data = GetData(code);
			if(data == null) {
				return;
			}
			data.play();				
			SetAllTouch(false);
			break;
		case 9990403:	// 무이동
			if(OnHero){
				CheckData data1 = GetData(code);
				if(data1 == null) {
					return;
				}
				data1.play();							
				SetAllTouch(false);
			}
			break;
		case 9990404:	// 무스킬
			CheckData data2 = GetData(code);
			if(data2 == null || !data2.isnotify) {
				return;
			}
			data2.play();
			SetAllTouch(false);
			break;
		case 9990408:	// end
			CheckData data3 = GetData(code);
			if(data3 == null || !data3.isdone) {
				return;
			}
			data3.play();
			SetAllTouch(false);
			break;
		case 9990413: // hero create
			CheckData data4 = GetData(code);
			if(data4 == null) {
				return;
			}
			data4.play();	
			SetAllTouch(false);
			break;
		case 9990414: // unit change
			CheckData data5 = GetData(code);
			if(data5 == null || !data5.isdone) {
				return;
			}
			data5.play();	
			SetAllTouch(false);
			break;
		default:
			break;
		}
	}
	
	/// <summary>
	/// Returns true only when dAI is set and aiCode is one of the three listed values.
	/// </summary>
	public bool Use()
	{
		if(GlobalUserData.Get().dAI){
			if(GlobalUserData.Get().aiCode == 9990091 || GlobalUserData.Get().aiCode == 9990092 || GlobalUserData.Get().aiCode == 9990093){
				return true;
			}
		}
		return false;
	}
	
}
