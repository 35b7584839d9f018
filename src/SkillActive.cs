/*
 * Turns one row of active-skill table data into an effect that can be run against a caster, a
 * target and an optional criterion object. The constructor parses the effect, attack and font
 * types from the row's strings and keeps the raw amount, attack mod, condition codes and feature
 * codes. Execute works in a fixed order: cooldown gate, then deferral of calls that come from a
 * continuous parent, then the condition check, then passive and stack adjustment of amount and
 * attack mod, then one switch on the effect type. That switch queues damage or heal with
 * GameWorld, moves entities, edits skill slots or continuous skills, or applies deck buffs, and
 * most types then post an effect notification on the target. ExecuteSystemBuff is a static path
 * that reads a row by code and applies only its deck-buff types to a player type, with no instance
 * state.
 */
using System.Collections.Generic;
using Spine;

/// <summary>
/// 액티브 스킬
/// 
/// 대화형.
/// 부여 스킬.
/// 단기 스킬을 여러가지 조합해서 부여한다.
/// </summary>
public class SkillActive : SkillExecutable
{
	/// <summary>
	/// Parsed from the table's font string in the constructor; Execute never reads it.
	/// </summary>
	public enum FontType				// 폰트 타입
	{
		none,
		normal,
		skill,
		additional,

	};

	/// <summary>
	/// Execute reads this only to pick a variant inside an effect type: casterAtTarget for look,
	/// casterToTarget, targetToCaster and casterToPoint for projectile and line effects,
	/// savedDamage for damage, toCaster for reduceCooldown, magic for costUnitType, mez and mezMove
	/// for dispelDebuff, and several members for move. Members not named in a branch make that
	/// branch do nothing.
	/// </summary>
	public enum AttackType				// 공격 타입
	{
		normal,							// 일반
		piercing,						// 관통
		magical,						// 마법
		pure,							// 순수
		centerOfArea,					// 스킬 인디케이터의 중점				lAttackMod : 높이		eTargetType : 범위중심 지점 NONE		eTarget : 하위 eTarget Type
		mez,							// 군중 제어							lAttackMod : CC Type	eTargetType : none 		eTarget : 하위 eTarget Type		nAmount = Passive Index
		mezMove,						// 군중 제어 이동						lAttackMod : CC Type	eTargetType : none 		eTarget : 하위 eTarget Type
		savedDamage,
		frontCaster,
		lookTarget,
		casterToTarget,
		targetToCaster,
		casterToPoint,					// 캐스터를 기점으로 목표로 투사체 (투사체가 나가지 않음).	nAmount : effect index
		lookTargetBehind,
		lookTargetFront,
		none,
		magic,
		casterAtTarget,
		toCaster,

	}

	/// <summary>
	/// Execute has one switch case per member, and effectNormal's case is empty. The meaning of
	/// m_nAmount and m_lAttackMod depends on which member is chosen, as the per-member notes show.
	/// </summary>
	public enum EffectType				// 효과 타입
	{
		damage,							// 데미지													nAmount : 데미지양		lAttackMod : 데미지 공격력 % 비율	eTargetType : (eTarget)Type	eTarget : 캐스터 또는 스킬 타겟
		damageInitialCaster,			// 데미지													nAmount : 데미지양		lAttackMod : 데미지 공격력 % 비율	eTargetType : (eTarget)Type	eTarget : 캐스터 또는 스킬 타겟
		move,							// 캐릭터 이동												lAttackMod : 이동 속도	eTargetType : 이동타입			eTarget : 캐스터 또는 스킬 타겟			nAmount : 0(어그로 유지) / 1(어그로 유지 X)
		backMove,						// 반대 방향으로 캐릭터 이동								lAttackMod : 이동 속도	eTargetType : 이동타입			eTarget : 캐스터 또는 스킬 타겟
		heal,							// 힐														nAmount : 힐양			lAttackMod : 힐 공격력 % 비율
		healInitialCaster,				// 힐														nAmount : 힐양			lAttackMod : 힐 공격력 % 비율
		healMaxHPPercent,				// 캐릭터 최대 HP 기반 회복									nAmount : % 비율		eTargetType : (eTarget)Type	eTarget : 캐스터 또는 스킬 타겟
		dispelBuff,						// 상태 해제												eTargetType : (eTarget)Type	eTarget : 캐스터 또는 스킬 타겟
		savePoint,						// 시전자의 위치를 저장										nAmount : 0(이동 패시브 제외)			eTargetType : 이동타입	eTarget : 캐스터 또는 스킬 타겟
		summonUnit,						// 유닛 소환												lAttackMod : 유닛 코드	nAmount : 유닛 개수		eTargetType : 이동타입	eTarget : 캐스터 또는 스킬 타겟
		damageCurHPPercent,				// 캐릭터 현재 HP 기반 데미지								nAmount : %				eTargetType : (eTarget)Type	eTarget : 캐스터 또는 스킬 타겟
		warp,							// warp														eTargetType : 
		push,							// 넉백			//캐스터부터 밀림					Amount : Length	lAttackMod : knockback Length		eTargetType : 이동타입
		reduceCooldown,					// 쿨타임 감소							lAttackMod : CC Type	eTargetType : none 		eTarget : 하위 eTarget Type
		kill,							//바로 사망										eTargetType : (eTarget)Type	eTarget : 캐스터 또는 스킬 타겟
		triggerSkill,                   // lAttackMod : TriggerSkill Code
		removeCasterContSkill,          // 캐스터의 Continuous를 제거 //lAttackMod : 제거할 ContSkill code, TargetType : CONTINUOUSETYPE
		removeTargetContSkill,          // 타겟의 Continuous를 제거 //lAttackMod : 제거할 ContSkill code, TargetType : CONTINUOUSETYPE
		effectNormal,                   // 임의의 스킬 지점에 이펙트                        //lAttackMod : 높이
		effectProjectile,               // 투사체 이펙트                                    //lAttackMod : 높이
		effectLine,						// 직선형 이펙트, 2016-12-28 nAmount = 시작부터 타겟까지 Percent   , lAttackMod = 타겟을 넘어서서의 Length
		dispelDebuff,					// nAmount = number of buffs to remove
		damageMaxHPPercent,				// amount max health percentage of damage to deal
		damageCasterMaxHPPercent,       // amount = Int, attackMod = Percentage
		saveDamage,
		stackSpend,
		changeUnit,
		drain,
		drainTargetMaxHPPercent,
		drainTargetCurHPPercent,
		increaseDuration,			                //지속 되고 있는 스킬의 Duration 시간을 늘려줌      //ContinuousSkill
		switchAttack,				//일시적으로 적의 공격을 바꾸는 기능 //SkillCoe
		toggleCancel,
		costUnit,       // 유닛 코스트 사출 - 디버프는 음수로. attackMod = delayMS
		costUnitType,       // 유닛 코스트 사출 - 디버프는 음수로. attackMod = delayMS
		manaRegenPercent,	// 마나 리젠 시간 퍼센테이지 - 디버프는 음수로. attackMod = delayMS, Amount is negative
		gainMana, // 마나 획득
		look,
		reduceCDButTheSkill, // 해당 스킬을 제외한 나머지 스킬의 쿨타임 감소.
	}

	/// <summary>
	/// Holds the arguments of a call to Execute that had a continuous parent, so the call can be
	/// run later from GameWorld's m_listFromCont.
	/// </summary>
	public struct ExecuteData
	{
		private GameWorldObject m_objCaster;
		private GameWorldObject m_objTarget;
		private GameWorldObject m_objCriterion;
		private int m_nStackCount;
		private object[] m_listParam;
		private SkillActive m_ActiveSkill;

		public ExecuteData(GameWorldObject objCaster, GameWorldObject objTarget, GameWorldObject objCriterion, int nStackCount, object[] listParam, SkillActive activeSkill)
		{
			m_objCaster = objCaster;
			m_objTarget = objTarget;
			m_objCriterion = objCriterion;
			m_nStackCount = nStackCount;
			m_listParam = listParam;
			m_ActiveSkill = activeSkill;
		}

		/// <summary>
		/// Replays the stored call with a null parent, so this time Execute goes past the deferral
		/// branch, stamps the use time and applies the effect.
		/// </summary>
		public void execute()
		{
			m_ActiveSkill.Execute(m_objCaster, m_objTarget, m_objCriterion, m_nStackCount, m_listParam, null);
		}
	}

	/// <summary>
	/// Raw table values. Execute makes passive-adjusted, stack-multiplied copies of these for most
	/// effects, but several cases (increaseDuration, changeUnit, push, summonUnit, dispelBuff,
	/// stackSpend, dispelDebuff, the savedDamage lookup) read these fields directly, so passives
	/// and stacks do not affect them.
	/// </summary>
	public readonly int				m_nAmount;							// Effect 값
	public readonly int				m_nCoolDown;						// 쿨타임
	public readonly long			m_lAttackMod;						// 공격 특성 변경 (속성 등)
	/// <summary>
	/// All of these condition codes must pass for Execute to apply the effect, and an empty list
	/// passes.
	/// </summary>
	public readonly List<long>		m_nActiveConditionCode;				// 액티브 효과 조건 코드
	/// <summary>
	/// Feature codes adjust the queued damage in the drain and damage cases; a code of 0 is
	/// skipped.
	/// </summary>
	public readonly List<int>		m_nFeatureCode;						// 액티브 효과 기능성 코드
	public readonly EffectType		m_eEffectType;						// 유닛 투영 액티브 타입
	public readonly AttackType		m_eAttackType;						// 공격 타입
	public readonly FontType		m_eFontType;						// 폰트 타입
	public readonly EFFECT_TYPE		eActiveEffect;                      // 이펙트 타입

	/// <summary>
	/// One instance is shared by every call on this skill. Cases change its LookTarget, projectile,
	/// line or position before posting it, so whatever a call does not set keeps the value from an
	/// earlier call.
	/// </summary>
	private EntityEventData.EFFECT_OCCURE_DATA m_effectData;
	/// <summary>
	/// Game process time of the last use that got past the deferral branch; 0 is treated as never
	/// used, so the cooldown gate lets the first call through.
	/// </summary>
	private int						m_nLastUseTime;

	/// <summary>
	/// Copies the table row into fields. The effect, attack and font type strings become enum
	/// values through an index from UnityUtil, and these enums use default sequential values, so
	/// that index and the member value stay equal only while no member is given an explicit value.
	/// </summary>
	public SkillActive(skillActiveInfo skillData, SkillInfo skillInfo)
	{
        this.m_nCoolDown		= skillData.cooldown;
		m_nLastUseTime			= 0;



		m_SkillInfo				= skillInfo;

		this.m_nAmount			= skillData.amount;
		this.m_lAttackMod		= skillData.atkMod;
		this.m_nActiveConditionCode = skillData.activeConditionCode;
		this.m_nFeatureCode		= skillData.featureCodes;

		lCode					= skillData.code;

		m_eEffectType			= (EffectType)UnityUtil.GetEnumTypeIndexByString<EffectType>(skillData.effectType);
		m_eAttackType			= (AttackType)UnityUtil.GetEnumTypeIndexByString<AttackType>(skillData.atkType);
		m_eFontType				= (FontType)UnityUtil.GetEnumTypeIndexByString<FontType>(skillData.fontType);

		// The effect data is built once here from the row's effect names and reused by every
		// Execute call.
		m_effectData			= new EntityEventData.EFFECT_OCCURE_DATA(skillData.activateEffectName.ToArray(), null);
	}

	public SkillInfo skillInfo
	{
		get { return m_SkillInfo; }
	}

	public override Type GetSkillType()
	{
		return Type.Active;
	}

    // 최대한 소스 코드만으로 이펙트 연출을 할 수 있음.
	public override void Execute(GameWorldObject objCaster, GameWorldObject objTarget, GameWorldObject objCriterion, int nStackCount, object[] listParam, SkillContinuous parent)
    {
        //쿨타임 체크
        int		nCurTime = GameWorld.Get().nGameProcessTime - m_nLastUseTime;
        // Example: cooldown 3000, last use at 1000, now 2500, so 1500 has passed, which is below
        // 3000, and the call is dropped. A call from a parent is also dropped while the cooldown
        // runs, before it can be deferred.
        if (nCurTime < m_nCoolDown && m_nLastUseTime != 0)
		{
			return;
		}

		// A deferred call does not stamp the use time here; the time is stamped when ExecuteData
		// replays it with a null parent.
		if (parent != null)
		{
			GameWorld.Get().m_listFromCont.Add(new ExecuteData(objCaster, objTarget, objCriterion, nStackCount, listParam, this));

			return;
		}

		// The time is stamped before the condition check, so a call whose conditions fail still
		// starts the cooldown.
		m_nLastUseTime = GameWorld.Get().nGameProcessTime;

		//조건이 성립되지 않으면 리턴...
		bool	bActiveCondition = true;
		int nCondCnt = m_nActiveConditionCode.Count;
		for (int i = 0; i < nCondCnt; ++i)
		{
			// The first failing code stops the loop, and the effect is skipped entirely, including
			// the trailing effect notification.
			if (SkillCondition.CheckCondition(m_nActiveConditionCode[i], objCaster, objTarget, null, listParam) == false)
			{
				bActiveCondition = false;

				break;
			}
		}
		if (bActiveCondition == false)
		{
			return;
		}



		// The caster must be an Entity, since the passive lookups below call into it before any
		// case runs. The target may be a non-entity object, in which case objEntityTarget is null
		// and cases that need it either skip or use objTarget.Position.
		Entity	objEntityCaster = objCaster as Entity;
		Entity	objEntityTarget = objTarget as Entity;
		int		nAmount = this.m_nAmount;
		long	atkModFin = this.m_lAttackMod;
		long	lPassiveActionValue;

		//Passive 값 적용해야 함.
		if (objEntityCaster.GetPassiveData(out lPassiveActionValue, SkillPassive.PassiveType.enhanceActive, SkillPassive.ActionType.changeAtkMod, lCode) == true)
		{
			atkModFin = lPassiveActionValue;
		}
		if (objEntityCaster.GetPassiveData(out lPassiveActionValue, SkillPassive.PassiveType.enhanceActive, SkillPassive.ActionType.changeAmount, lCode) == true)
		{
			nAmount = (int)lPassiveActionValue;
		}

		//중첩한 만큼 재적용한다.
		nAmount = nAmount * nStackCount;
		atkModFin = atkModFin * nStackCount;

		//Passive 값 적용해야 함.
		long atkModAdd = 0;
		// The absolute passive adds a flat value. The percent passive adds a share of the already
		// stacked attack mod, computed by GameWorldUtil.GetMultipleRatio, so it grows with stacks.
		if (objEntityCaster.GetPassiveData(out lPassiveActionValue, SkillPassive.PassiveType.enhanceActive, SkillPassive.ActionType.atkMod, SkillPassive.CalculateType.absolute, lCode) == true)
		{
			atkModAdd = lPassiveActionValue;
		}

		//Passive 값 적용해야 함.
		long atkModPercent = 0;
		if (objEntityCaster.GetPassiveData(out lPassiveActionValue, SkillPassive.PassiveType.enhanceActive, SkillPassive.ActionType.atkMod, SkillPassive.CalculateType.percent, lCode) == true)
		{
			atkModPercent = GameWorldUtil.GetMultipleRatio((int)atkModFin, (int)lPassiveActionValue);
		}

		atkModFin += atkModAdd + atkModPercent;


		// Starts at 0; each damage or heal case builds its amount from here, and kill passes this
		// 0 before overwriting the amounts.
		int nResultAmount = 0;
    
		switch (m_eEffectType)
		{
			case EffectType.look:

				// casterAtTarget turns the caster toward the target. Any other attack type turns
				// the criterion toward the target, but only when the criterion is an Entity. Both
				// branches need a target Entity.
				if (m_eAttackType == AttackType.casterAtTarget)
				{
					objEntityCaster.LookPosition = objEntityTarget.Position;
				}
				else
				{
					if (objCriterion != null)
					{
						Entity objEntity = objCriterion as Entity;

						if (objEntity != null)
						{
							objEntity.LookPosition = objEntityTarget.Position;
						}
					}

				}


                break;
			case EffectType.increaseDuration:

				// The guard is on the target, but the durations extended belong to the caster's
				// continuous skills, using the raw attack mod and amount. The return also skips
				// the trailing notification.
				if (objEntityTarget == null)
					return;

				ContinuousSkillComponent contSkillComp = objEntityCaster.GetComponent(COMPONENT.SKILL_CONTINUOUSE) as ContinuousSkillComponent;

				//일단 MS 단위로 , 외부에서 바뀔 경우를 대비함.
				if (contSkillComp != null)
					contSkillComp.IncreaseDuration(this.m_lAttackMod, this.m_nAmount);
				break;

			case EffectType.effectProjectile:

				// Both target variants set the look target and a projectile toward the target
				// entity; targetToCaster differs only by the false flag. The notification goes to
				// the caster, and these types are excluded from the trailing post.
				if (m_eAttackType == AttackType.casterToTarget)
				{
					
					m_effectData.LookTarget = objEntityTarget;
					m_effectData.SetProjectile(objEntityTarget, (int)nAmount);
					objEntityCaster.PostNotification(Entity.ENTITY_EVENT.EFFECT_OCCURE, m_effectData);
				}
				else if (m_eAttackType == AttackType.targetToCaster)
				{
					
					m_effectData.LookTarget = objEntityTarget;
					m_effectData.SetProjectile(objEntityTarget, (int)nAmount, false);
					objEntityCaster.PostNotification(Entity.ENTITY_EVENT.EFFECT_OCCURE, m_effectData);
				}
				else if (m_eAttackType == AttackType.casterToPoint)
				{
					// The point variant uses the target object's position, so it also works when
					// the target is not an Entity.
					m_effectData.SetProjectile(objTarget.Position, (int)nAmount);
					objEntityCaster.PostNotification(Entity.ENTITY_EVENT.EFFECT_OCCURE, m_effectData);
				}

				break;
			case EffectType.effectLine:

				if (m_eAttackType == AttackType.casterToTarget)
				{
					
					m_effectData.LookTarget = objEntityTarget;
					// casterToTarget draws a line to the target entity, while casterToPoint below
					// falls back to a projectile toward the target position.
					m_effectData.SetLine(objEntityTarget, (int)nAmount);
					objEntityCaster.PostNotification(Entity.ENTITY_EVENT.EFFECT_OCCURE, m_effectData);
				}
				else if (m_eAttackType == AttackType.casterToPoint)// point는 의미가 없음.
				{
					m_effectData.SetProjectile(objTarget.Position, (int)nAmount);
					objEntityCaster.PostNotification(Entity.ENTITY_EVENT.EFFECT_OCCURE, m_effectData);
				}

				break;
			// Does nothing in the switch; its only effect is the trailing notification to the
			// target.
			case EffectType.effectNormal:

				

				break;
			case EffectType.toggleCancel:
				// The attack mod is the code of one of the caster's slots. Only a slot currently
				// in TOGGLE state is switched to cooldown, using its current skill's cool time,
				// with its toggle flag cleared.
				ActiveSkillSlot SkillSlot = objEntityCaster.GetActiveSkillSlot(m_lAttackMod);
				if (SkillSlot != null && SkillSlot.eState == ActiveSkillSlot.SKILL_SLOT_STATE.TOGGLE)
				{
					SkillSlot.SetState(ActiveSkillSlot.SKILL_SLOT_STATE.COOL_TIME, SkillSlot.GetCurrentSkillData().nCoolTime);
					SkillSlot.m_toggleState = false;
				}

				break;
			case EffectType.switchAttack:
				// Replaces the target's attack slot with a new slot built from the attack-mod
				// skill code; an attack mod of 0 leaves it unchanged.
				if (m_lAttackMod != 0)
				{
					objEntityTarget.m_AttackSkillSlot = new ActiveSkillSlot(this.m_lAttackMod, objEntityTarget);
				}
				break;
			case EffectType.changeUnit:
				if (objEntityTarget == null)
					break;

				// Puts the target into the change-unit state, passing the raw attack mod and
				// amount.
				objEntityTarget.ChangeState(Entity.STATE.CHANGE_UNIT, new State_CHANGE_UNIT.StateData(this.m_lAttackMod, this.m_nAmount));

				break;
            case EffectType.kill:
                if (objEntityTarget == null)
                    break;

	            // Built as DO_NOT_CALCULATE, so the amounts set below are used as given.
	            GameHealDamageManager.GameHealDamageData dataKill = new GameHealDamageManager.GameHealDamageData(
		            GameHealDamageManager.Type.DO_NOT_CALCULATE,
		            nResultAmount,
		            objEntityTarget.nObjID,
		            objEntityCaster.nObjID,
		            this,                //skillinfo
		            false,
		            true,
		            true);

                // Example: a target at 500 HP shows 501 and has 40500 applied, so the queued
                // damage is above its current HP.
                dataKill.SetResultAmountView((int)(objEntityTarget.nCurHP + 1));
                dataKill.SetResultAmount((int)(objEntityTarget.nCurHP + 40000));

	            GameWorld.Get().AddGameDamage(dataKill);

                break;
			case EffectType.reduceCDButTheSkill:
			{
				// listParam[0] must be a SkillInfo here; its code decides which of the caster's
				// slots is left untouched while every other slot's cooldown is cut by the stacked
				// amount.
				SkillInfo mySkillInfo = (SkillInfo)listParam[0];
				int skillCount = objEntityCaster.GetActiveSkillCnt();
				for (int i = 0; i < skillCount; i++)
				{
					ActiveSkillSlot slot = objEntityCaster.GetActiveSkillSlot(i);
					if (slot.m_lCode != mySkillInfo.lCode)
					{
						slot.ReduceSkillCoolTime(nAmount);
					}
				}
			}
				break;
			case EffectType.reduceCooldown:
				Entity target;
				
				// toCaster always uses the caster, and any other attack type needs a target Entity
				// or the case does nothing.
				if (m_eAttackType == AttackType.toCaster)
				{
					target = objEntityCaster;
				}
				else
				{
					if (objEntityTarget == null) break;
					target = objEntityTarget;
				}
				
				// An attack mod of 0 means all slots. The count and the slots both come from the
				// target.
				if (m_lAttackMod == 0)
				{
					int skillCount = target.GetActiveSkillCnt();
					for (int i = 0; i < skillCount; i++)
					{
						ActiveSkillSlot slot = target.GetActiveSkillSlot(i);
						slot.ReduceSkillCoolTime(nAmount);
					}
				}
				else
				{
					// A nonzero attack mod names one slot by skill code; if the target has no such
					// slot, nothing changes.
					long lCode = m_lAttackMod;
					ActiveSkillSlot slot = target.GetActiveSkillSlot(lCode);
					if (slot != null)
					{
						slot.ReduceSkillCoolTime(nAmount);
					}
				}
				break;
			case EffectType.damageMaxHPPercent:
                if (objEntityTarget == null)
                    break;

                // Damage is a share of the target's buffed max HP set by the stacked amount.
                // Critical damage is allowed only when the skill info's action type is NONE, the
                // same rule every damage and heal case below uses.
                int entityTargetMaxHealthPoint = (int)objEntityTarget.GetParameterDataWithBuff(EntityParameter.NAME.MaxHealthPoint);
                nResultAmount = GameWorldUtil.GetMultipleRatio(entityTargetMaxHealthPoint, nAmount);

				bool damageMaxHP_useCriticalDamage = false;
				if (m_SkillInfo.eActionType == SkillBuffInfo.ACTION_TYPE.NONE)
				{
					damageMaxHP_useCriticalDamage = true;
				}
                GameHealDamageManager.GameHealDamageData dataDamageMaxHP = new GameHealDamageManager.GameHealDamageData(
                    GameHealDamageManager.Type.DAMAGE,
                    nResultAmount,
                    objEntityTarget.nObjID,
                    objEntityCaster.nObjID,
                    this,				//skillinfo
                    false,
					damageMaxHP_useCriticalDamage,
                    false,
                    atkModFin);

                GameWorld.Get().AddGameDamage(dataDamageMaxHP);

                break;
			case EffectType.damageCurHPPercent:

				if (objEntityTarget == null)
					break;

				// Same as the max-HP case, but the base is the target's current HP, so repeated
				// hits shrink as HP falls.
				int entityTargetCurHealthPoint = (int)objEntityTarget.nCurHP;
				nResultAmount = GameWorldUtil.GetMultipleRatio(entityTargetCurHealthPoint, nAmount);

				bool damageCurHP_useCritDamage = false;
				if (m_SkillInfo.eActionType == SkillBuffInfo.ACTION_TYPE.NONE)
				{
					damageCurHP_useCritDamage = true;
				}

				GameHealDamageManager.GameHealDamageData dataDamageCurHP = new GameHealDamageManager.GameHealDamageData(
					GameHealDamageManager.Type.DAMAGE,
					nResultAmount,
					objEntityTarget.nObjID,
					objEntityCaster.nObjID,
					this,				//skillinfo
					false,
					damageCurHP_useCritDamage,
					false,
					atkModFin);

				GameWorld.Get().AddGameDamage(dataDamageCurHP);

				break;
			case EffectType.damageCasterMaxHPPercent:

				if (objEntityTarget == null)
					break;

				// The base is the caster's buffed max HP, but the damage still goes to the target,
				// which must be an Entity.
				int casterMaxHp = (int)objEntityCaster.GetParameterDataWithBuff(EntityParameter.NAME.MaxHealthPoint);
				nResultAmount = GameWorldUtil.GetMultipleRatio(casterMaxHp, nAmount);

				
				bool useCriticalDamage = false;
				if (m_SkillInfo.eActionType == SkillBuffInfo.ACTION_TYPE.NONE)
				{
					useCriticalDamage = true;
				}

				GameHealDamageManager.GameHealDamageData data = new GameHealDamageManager.GameHealDamageData(
					GameHealDamageManager.Type.DAMAGE,
					nResultAmount,
					objEntityTarget.nObjID,
					objEntityCaster.nObjID,
					this, //skillinfo
					false,
					useCriticalDamage,
					false,
					atkModFin);

				GameWorld.Get().AddGameDamage(data);
				
				break;
            case EffectType.drain:
            case EffectType.drainTargetMaxHPPercent:
            case EffectType.drainTargetCurHPPercent:
	            // Only a positive percentage adds damage, so 0 or a negative amount queues a drain
	            // of 0. drain uses the caster's attack and marks the damage as flat, while the two
	            // HP variants use the target's current or max HP and do not.
	            int percentage = nAmount;
	            int original = 0;

	            bool bUseFlatDamage = false;

	            if (m_eEffectType == EffectType.drain)
	            {
		            bUseFlatDamage = true;
		            original = (int)objEntityCaster.GetParameterDataWithBuff(EntityParameter.NAME.Attack);
	            }
	            else if (m_eEffectType == EffectType.drainTargetCurHPPercent)
	            {
		            bUseFlatDamage = false;
		            original = (int)objEntityTarget.nCurHP;
	            }
	            else if (m_eEffectType == EffectType.drainTargetMaxHPPercent)
	            {
		            bUseFlatDamage = false;
		            original = (int)objEntityTarget.GetParameterDataWithBuff(EntityParameter.NAME.MaxHealthPoint);
	            }

	            if (percentage > 0)
	            {
		            nResultAmount += GameWorldUtil.GetMultipleRatio(original, percentage);
	            }

	            bool bUseCriticalDamage = false;
	            if (m_SkillInfo.eActionType == SkillBuffInfo.ACTION_TYPE.NONE)
	            {
		            bUseCriticalDamage = true;
	            }

				GameHealDamageManager.GameHealDamageData dataDrain = new GameHealDamageManager.GameHealDamageData(
                    GameHealDamageManager.Type.DAMAGE,
                    nResultAmount,
                    objEntityTarget.nObjID,
                    objEntityCaster.nObjID,
                    this,				//skillinfo
                    bUseFlatDamage,
                    bUseCriticalDamage,
                    bUseFlatDamage);

                if (objEntityCaster != null)
                {
					// The heal returned to the caster is a share, set by the adjusted attack mod,
					// of the damage's result amount read now. Because it is read before the
					// feature codes below change the damage, the heal ignores those changes.
					long	lHealAmount = GameWorldUtil.GetMultipleRatio(dataDrain.GetResultAmount(), atkModFin);
                    GameHealDamageManager.GameHealDamageData	dataHealDrain = new GameHealDamageManager.GameHealDamageData(
                        GameHealDamageManager.Type.HEAL,
                        (int)lHealAmount,
                        objEntityCaster.nObjID,
                        objEntityCaster.nObjID,
						this,           //skillinfo
						false,
						bUseCriticalDamage,
						bUseFlatDamage);

					GameWorld.Get().AddGameHeal(dataHealDrain);
                }

				//기능성 코드
				int nFetCnt1 = m_nFeatureCode.Count;
				// Features run in list order, and each passing one rewrites both the applied and
				// the shown amount, so a later feature works on the result of an earlier one.
				for (int k = 0; k < nFetCnt1; ++k)
				{
					if (m_nFeatureCode[k] == 0)
						continue;

					if (SkillFeature.CheckFeatureCondition(m_nFeatureCode[k], objCaster, objTarget, objCriterion, listParam) == true)
					{
						int curResultAmount = dataDrain.GetResultAmount();

						SkillFeature.ApplySkillFeature(ref curResultAmount, m_nFeatureCode[k], SkillFeature.ApplyType.DAMAGE);

						dataDrain.SetResultAmount(curResultAmount);
						dataDrain.SetResultAmountView(curResultAmount);
					}
				}

				GameWorld.Get().AddGameDamage(dataDrain);

				break;

			case EffectType.damage:
			case EffectType.damageInitialCaster:
			case EffectType.saveDamage:

				// damageInitialCaster takes its attack stat, and its source ID, from the skill
				// info's caster rather than from the caster passed in.
				Entity originEntity = objEntityCaster;
				if(m_eEffectType == EffectType.damageInitialCaster) originEntity = m_SkillInfo.objCaster as Entity;

				int nPercentage = (int)atkModFin;
				int nOriginal = (int)originEntity.GetParameterDataWithBuff(EntityParameter.NAME.Attack);// 원본 기준값

				// Only positive parts count: a share of attack set by the attack mod, plus the
				// flat amount. Example: with amount 30 and attack mod 0, the result is just 30.
				if (nPercentage > 0)
				{
					nResultAmount += GameWorldUtil.GetMultipleRatio(nOriginal, nPercentage);
				}
				if(nAmount > 0)
                {
					nResultAmount += nAmount;
                }

				bool useCritDamage = false;
				if(m_SkillInfo.eActionType == SkillBuffInfo.ACTION_TYPE.NONE)
                {
					useCritDamage = true;
                }

				GameHealDamageManager.GameHealDamageData damage;

				// Normal damage is a DAMAGE entry, and lifesteal passives are checked only when
				// critical damage is allowed.
				if (m_eAttackType != AttackType.savedDamage)
				{
					damage = new GameHealDamageManager.GameHealDamageData(
					GameHealDamageManager.Type.DAMAGE,
					nResultAmount,
					objEntityTarget.nObjID,
					originEntity.nObjID,
					this,				//skillinfo
					true,
					useCritDamage,
					true);

					if (originEntity != null)
					{
						long lPercent = 0;
						if (useCritDamage == true)
						{
							if (originEntity.GetPassiveData(out lPercent, 
								SkillPassive.PassiveType.passiveAction,
								SkillPassive.ActionType.lifeSteal,
								objEntityTarget,
								damage) == true)
							{
								// The value returned by the passive is used directly as the heal
								// amount for the source entity, and only when it is positive.
								if (lPercent > 0)
								{
									GameHealDamageManager.GameHealDamageData healForHPLink
											= new GameHealDamageManager.GameHealDamageData(
											GameHealDamageManager.Type.HEAL,
											(int)lPercent,
											originEntity.nObjID,
											originEntity.nObjID,
											this,	//skillinfo
											false,
											useCritDamage,
											false);

									GameWorld.Get().AddGameHeal(healForHPLink);
								}
							}
						}
					}
				}
				else
				{
					// For savedDamage, a DO_NOT_CALCULATE entry is built first and then filled
					// from the stored damage below.
					damage = new GameHealDamageManager.GameHealDamageData
						(GameHealDamageManager.Type.DO_NOT_CALCULATE
						, nResultAmount
						, objEntityTarget.nObjID
						, objEntityCaster.nObjID
						, this        //skillinfo
						, true
						, useCritDamage
						, true);
				}

				// saveDamage stores this damage on the caster under this skill's own code, and
				// then still queues it below. A later skill with attack type savedDamage whose
				// attack mod equals this code reads it back.
				if (m_eEffectType == EffectType.saveDamage)
				{
					if (objCaster != null)
					{
						Entity Enitydamage = objCaster as Entity;
						Enitydamage.AddSaveDamage(this.lCode, damage);
					}
				}
				else if (m_eAttackType == AttackType.savedDamage)
				{
                    //스킬을 사용한 objCaster의 타임테이블에서 가져옴..
                    if (objCaster != null)
				    {
					    Entity entityCasterDamage = objCaster as Entity;
					    // Here the raw attack mod is the lookup key of the stored damage, so
					    // passives and stacks do not change which entry is read. The stored amount,
					    // shown amount and critical flag replace the new ones.
					    GameHealDamageManager.GameHealDamageData saveDamage = entityCasterDamage.GetSaveDamage(this.m_lAttackMod);
					    damage.SetResultAmount(saveDamage.GetResultAmount());
					    damage.SetResultAmountView(saveDamage.GetResultViewAmount());
					    damage.SetCriticalDamage(saveDamage.GetCriticalDamage());
				    }
				}

				//기능성 코드
				nFetCnt1 = m_nFeatureCode.Count;
				// Same feature pass as in drain, and it also applies on top of a saved damage.
				for (int k = 0; k < nFetCnt1; ++k)
				{
					if (m_nFeatureCode[k] == 0)
						continue;

					if (SkillFeature.CheckFeatureCondition(m_nFeatureCode[k], objCaster, objTarget, objCriterion, listParam) == true)
					{
						int curResultAmount = damage.GetResultAmount();

						SkillFeature.ApplySkillFeature(ref curResultAmount, m_nFeatureCode[k], SkillFeature.ApplyType.DAMAGE);

						damage.SetResultAmount(curResultAmount);
						damage.SetResultAmountView(curResultAmount);
					}
				}
				
				GameWorld.Get().AddGameDamage(damage);

				break;
			case EffectType.heal:
			case EffectType.healInitialCaster:

				// healInitialCaster takes its attack stat from the skill info's caster. Both the
				// source and the target must be Entities, or no heal is queued.
				Entity healInitialEntity = objEntityCaster;
				if (m_eEffectType == EffectType.healInitialCaster) healInitialEntity = m_SkillInfo.objCaster as Entity;

				if (healInitialEntity != null && objEntityTarget != null)
				{
					int nPercentage_Heal = (int)atkModFin;
					int nOriginal_Heal = (int)healInitialEntity.GetParameterDataWithBuff(EntityParameter.NAME.Attack);
					if (nPercentage_Heal > 0)
					{
						nResultAmount += GameWorldUtil.GetMultipleRatio(nOriginal_Heal, nPercentage_Heal);
					}
					if (nAmount > 0)
					{
						nResultAmount += nAmount;
					}


					bool healInitialUseCritDamage = false;
					if (m_SkillInfo.eActionType == SkillBuffInfo.ACTION_TYPE.NONE)
					{
						healInitialUseCritDamage = true;
					}
					GameHealDamageManager.GameHealDamageData data1 = new GameHealDamageManager.GameHealDamageData(
					GameHealDamageManager.Type.HEAL,
					nResultAmount,
					objEntityTarget.nObjID,
					healInitialEntity.nObjID,
					this,              //skillinfo
					true,
					healInitialUseCritDamage,
					true);

					GameWorld.Get().AddGameHeal(data1);
				}



				break;
			case EffectType.healMaxHPPercent:

				if (objEntityCaster == null)
					break;

				// The heal is a share of the caster's buffed max HP, but it goes to the target.
				int entityCasterMaxHealthPoint = (int)objEntityCaster.GetParameterDataWithBuff(EntityParameter.NAME.MaxHealthPoint);
				nResultAmount = GameWorldUtil.GetMultipleRatio(entityCasterMaxHealthPoint, nAmount);

				bool  bUseCritDamage = false;
				if (m_SkillInfo.eActionType == SkillBuffInfo.ACTION_TYPE.NONE)
				{
					bUseCritDamage = true;
				}

				GameHealDamageManager.GameHealDamageData dataHealMaxHP = new GameHealDamageManager.GameHealDamageData(
                    GameHealDamageManager.Type.HEAL,
                    nResultAmount,
                    objEntityTarget.nObjID,
                    objEntityCaster.nObjID,
                    this,              //skillinfo
                    false,
					bUseCritDamage,
					false,
					atkModFin);

				GameWorld.Get().AddGameHeal(dataHealMaxHP);

				break;
			case EffectType.warp:
				if (objEntityCaster == null) break;

				// The caster warps to the target object's position, timed by the skill info's
				// delay and action times.
				objEntityCaster.SKillWarp(objTarget.Position, m_SkillInfo.dataSkillInfo.delayTime, m_SkillInfo.dataSkillInfo.actionTime);

				break;

			case EffectType.push:

				// Towers and targets immune to knockback or mez are not pushed.
				if (objEntityCaster == null || objEntityTarget == null ||
					(objEntityTarget.eEntityType == ENTITY_TYPE.STRUCTURE_TOWER))
					break;

				if (objEntityTarget.CheckImmune(Entity.IMMUNE.KNOCKBACK) == true ||
					objEntityTarget.CheckImmune(Entity.IMMUNE.MEZ) == true)
					break;

				// The offset is the unit direction from caster to target times the raw amount.
				// Example: caster at (0,0), target at (3,4), amount 10 gives direction (0.6,0.8),
				// offset (6,8) and destination (9,12).
				GameWorldPosition from_target = (objEntityTarget.Position - objCaster.Position).normalized * m_nAmount;
				UnityEngine.Debug.Log("form =" + objCaster.Position.vec3Position + ", target = " + objEntityTarget.Position.vec3Position + " pushed = " + from_target.vec3Position + " pushDest = " + (objEntityTarget.Position + from_target).vec3Position);
				objEntityTarget.Pushed(objEntityCaster.Position, objEntityTarget.Position + from_target, (int)m_lAttackMod);

				break;
			
			case EffectType.backMove:

				if (objEntityCaster == null)
					break;

				// The caster moves relative to the target object's position, and the raw attack
				// mod is passed as an int.
				objEntityCaster.SkillBackMove(objTarget.Position, (int)m_lAttackMod);

				break;
			case EffectType.move:
				// The attack type decides who moves and where: centerOfArea moves the target to
				// the criterion; frontCaster moves the target in front of the caster; the
				// lookTarget variants move the caster behind, in front of or in line with the
				// target; none moves the caster in line with the target, or to the target object's
				// position when the target is not an Entity. Other attack types move nothing.
				if (m_eAttackType == AttackType.centerOfArea)
				{
					if (objCriterion == null || objEntityTarget == null)
						break;

					objEntityTarget.SkillMoveFixed(objCriterion.Position, (int)m_lAttackMod, null);
					break;
				}
				else if (m_eAttackType == AttackType.frontCaster)
				{
					if (objEntityTarget == null || objEntityCaster == null)
						break;

					objEntityTarget.SkillMove(objEntityCaster.GetFrontPosition(), (int)m_lAttackMod);
					break;
				}
				else if (m_eAttackType == AttackType.lookTargetBehind)
				{
					if (objEntityTarget == null || objEntityCaster == null)
						break;

					objEntityCaster.SkillMove(objEntityTarget.GetBehindPosition(), (int)m_lAttackMod, objEntityTarget);
					break;
				}
				else if (m_eAttackType == AttackType.lookTargetFront)
				{
					if (objEntityTarget == null || objEntityCaster == null)
						break;

					objEntityCaster.SkillMove(objEntityTarget.GetFrontPosition(), (int)m_lAttackMod, objEntityTarget);
					break;
				}
				else if (m_eAttackType == AttackType.lookTarget)
				{
					if (objEntityTarget == null || objEntityCaster == null)
						break;

					objEntityCaster.SkillMoveFixed(objEntityTarget.GetStraightLinePosition(objEntityCaster), (int)m_lAttackMod, objEntityTarget);
					break;
				}
				else if (m_eAttackType == AttackType.none)
				{
					if (objEntityCaster == null)
						break;

					if (objEntityTarget != null)
					{
						objEntityCaster.SkillMove(objEntityTarget.GetStraightLinePosition(objEntityCaster), (int)m_lAttackMod);
					}
					else
					{
						objEntityCaster.SkillMove(objTarget.Position, (int)m_lAttackMod);
					}
					break;
				}
				break;

			case EffectType.dispelBuff:

				// Reads the component from the target object itself, so a non-entity target with a
				// continuous-skill component also works; the raw amount is passed.
				ContinuousSkillComponent removeSkills = objTarget.GetComponent(COMPONENT.SKILL_CONTINUOUSE) as ContinuousSkillComponent;
				
				if (removeSkills != null)
				{
					removeSkills.DispellContSkills(m_nAmount);
				}

				break;
			case EffectType.savePoint:

				if (objEntityCaster == null)
					break;

				
				// Passes the stacked, passive-adjusted amount.
				objEntityCaster.SavePosition(nAmount);

				break;
			case EffectType.summonUnit:
				// Only runs for a caster owned by the local user's player type, and only when the
				// skill targets the caster itself. It places the raw amount of units of the
				// attack-mod unit code at spread positions around that point.
				if (objEntityCaster.GetPlayerType() == GameWorld.Get().eUserPlayerType)
				{
					if (objCaster == objTarget)
					{
						GameWorldPosition[]	targetPositions
						            = GameWorldUtil.GetUnitCreatePosition(objTarget.Position, m_nAmount, objTarget.ePlayerType);
						for (int i = 0; i < (int)m_nAmount; i++)
						{
							GameWorld.Get().CreateSummonedCreatureCommand(targetPositions[i], this.m_lAttackMod, objCaster.nObjID, objCaster.ePlayerType);
							if (eActiveEffect != EFFECT_TYPE.MAX && objEntityTarget != null)
							{
								// Each summon overwrites the shared effect position, so the
								// trailing notification carries the last one.
								m_effectData.SetPosition(targetPositions[i]);
							}
						}
					}
				}

				break;
			case EffectType.triggerSkill:

				// Fires the attack-mod skill code through the skill info's slot, at the target
				// object.
				m_SkillInfo.SkillSlot.TriggerSkill(m_lAttackMod, objTarget);


				break;
			case EffectType.removeCasterContSkill:

				// The return skips the trailing notification, unlike the break used by most cases;
				// the same holds for the target variant below.
				if (objEntityCaster == null) return;

				ContinuousSkillComponent contSkillsCaster = objEntityCaster.GetComponent(COMPONENT.SKILL_CONTINUOUSE) as ContinuousSkillComponent;

				if (contSkillsCaster != null)
                {
					contSkillsCaster.RemoveContinuousSkill(m_lAttackMod);
                }

				break;

			case EffectType.removeTargetContSkill:

				if (objEntityTarget == null) return;

				ContinuousSkillComponent contSkillsTarget = objEntityTarget.GetComponent(COMPONENT.SKILL_CONTINUOUSE) as ContinuousSkillComponent;

				if (contSkillsTarget != null)
				{
					contSkillsTarget.RemoveContinuousSkill(m_lAttackMod);
				}

				break;

			case EffectType.dispelDebuff:

				ContinuousSkillComponent debuffBuffRemover = (objTarget.GetComponent(COMPONENT.SKILL_CONTINUOUSE) as ContinuousSkillComponent);
				if (debuffBuffRemover != null)
				{
					// mezMove clears mez movement, and mez removes up to the raw amount of
					// mez-type entries. Other attack types remove nothing.
					switch (m_eAttackType)
					{
						case AttackType.mezMove:
							debuffBuffRemover.DispellMezMove();
							break;
						case AttackType.mez:
							debuffBuffRemover.Dispellbuff(this.m_nAmount, SkillPassive.PassiveType.mez);
							break;
						default:
							break;
					}
				}

				break;
			case EffectType.stackSpend:

				if (objEntityTarget == null)
					return;

				ContinuousSkillComponent cont = (objTarget.GetComponent(COMPONENT.SKILL_CONTINUOUSE) as ContinuousSkillComponent);
				if (cont != null)
				{
					// Passes the raw amount and attack mod, and reads the component from the
					// target object.
					cont.stackSpend(m_nAmount, m_lAttackMod);
				}
				break;

			case EffectType.costUnit:

				// Applies to the whole side of the target's player type, not to one unit, using
				// the adjusted amount and attack mod; the three deck-buff cases share this shape.
				GameWorld.Get().GetGameManager().ApplyDeckBuff(
					objTarget.GetPlayerType()
					, GameManager.DECK_BUFF_TYPE.UNIT_COST
					, nAmount
					, (int)atkModFin
					, -1);

				break;

			case EffectType.costUnitType:

				if (m_eAttackType == AttackType.magic)
				{
					GameWorld.Get().GetGameManager().ApplyDeckBuff(
						objTarget.GetPlayerType()
						, GameManager.DECK_BUFF_TYPE.UNIT_COST_MAGIC_TYPE
						, nAmount
						, (int)atkModFin
						, -1);
				}

				break;

			case EffectType.manaRegenPercent:

				GameWorld.Get().GetGameManager().ApplyDeckBuff(
					objTarget.GetPlayerType()
					, GameManager.DECK_BUFF_TYPE.MANA_REGEN_TIME
					, nAmount
					, (int)atkModFin
					, -1);

				break;

			case EffectType.gainMana:

				// The target must be an Entity; its player type selects which player gains the
				// stacked amount of mana.
				InGamePlayerManager inGamePlayerManager = GameWorld.Get().GetGameManager().GetInGamePlayerManager(objEntityTarget.GetPlayerType());
				inGamePlayerManager.AddMana(nAmount);

				break;
			default:
				break;
		}

		// Every effect type that reaches here, except projectile and line effects, which post on
		// the caster, sends the effect to the target with the caster as the look target. Cases
		// that return early send nothing.
		if(m_eEffectType != EffectType.effectProjectile
		&& m_eEffectType != EffectType.effectLine
		&& objEntityTarget != null)
		{
			m_effectData.LookTarget = objEntityCaster;
			objEntityTarget.PostNotification(Entity.ENTITY_EVENT.EFFECT_OCCURE, m_effectData);
		}
	}

    /// <summary>
    /// 시스템 버프 실행 
    /// </summary>
    public static void ExecuteSystemBuff(ZALRANEXPlayerType ePlayerType, long lSkillCode)
	{
		// Runs without an instance: there is no cooldown, condition, passive or stack handling,
		// and the raw table amount and attack mod are used. An unknown code does nothing.
		skillActiveInfo dataActiveSkill = null;
		bool bResult = TableManager.Get().m_SkillActiveInfoTable.GetData(lSkillCode, out dataActiveSkill);

		if (bResult == true)
		{
			EffectType															eEffectType
				= (EffectType)UnityUtil.GetEnumTypeIndexByString<EffectType>(dataActiveSkill.effectType);

			AttackType															eAttackType
				= (AttackType)UnityUtil.GetEnumTypeIndexByString<AttackType>(dataActiveSkill.atkType);

			//매개변수는 프로시져로 호출할 때 런타임에 주어짐
			switch (eEffectType)
			{
				case EffectType.costUnit:

					GameWorld.Get().GetGameManager().ApplyDeckBuff(
						ePlayerType
						, GameManager.DECK_BUFF_TYPE.UNIT_COST
						, dataActiveSkill.amount
						, (int)dataActiveSkill.atkMod
						, -1);

					break;

				case EffectType.costUnitType:

					if (eAttackType == AttackType.magic)
					{							
						GameWorld.Get().GetGameManager().ApplyDeckBuff(
							ePlayerType
							, GameManager.DECK_BUFF_TYPE.UNIT_COST_MAGIC_TYPE
							, dataActiveSkill.amount
							, (int)dataActiveSkill.atkMod
							, -1);
					}

					break;

				case EffectType.manaRegenPercent:

					GameWorld.Get().GetGameManager().ApplyDeckBuff(
						ePlayerType
						, GameManager.DECK_BUFF_TYPE.MANA_REGEN_TIME
						, dataActiveSkill.amount
						, (int)dataActiveSkill.atkMod
						, -1);

					break;
			}
		}
	}
}
