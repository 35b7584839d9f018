/*
 * Turns one passive-skill data row into a numeric modifier or a state change on an entity. The
 * constructor parses the row's string fields into three enums. Execute, called with a target and a
 * stack count, sets up a barrier amount on its first call and then hands the passive to the target
 * entity along with an optional delegate object. The two GetPassiveSkillResult overloads first
 * require every activation condition to pass, then call GetPassiveSkillValue, which picks a
 * formula by passive type, action type and calculate type. The stack count stored by Execute
 * multiplies param2 in most formulas, so results read before any Execute call come out as zero.
 */
using UnityEngine;
using System.Collections.Generic;

public class SkillPassive : SkillExecutable
{
    /// <summary>
    /// Parsed from param0. It picks the stat or effect the passive touches, the result kind for the
    /// enhance* types, and the delegate chosen in Execute.
    /// </summary>
    public readonly ActionType m_eActionType;
    /// <summary>
    /// Parsed from param1; it chooses the formula in GetPassiveSkillValue. A calculate type with no
    /// case in a branch leaves the result at 0 and returns false.
    /// </summary>
    public readonly CalculateType m_eCalcultateType;
    /// <summary>
    /// Parsed from the row's passiveType. The top-level branch in GetPassiveSkillValue switches on
    /// it, and initValue acts only for barrier.
    /// </summary>
    public readonly PassiveType m_ePassiveType;
    public readonly skillPassiveInfo m_skillData;
    /// <summary>
    /// This is the same list object as the data row's activeConditionCode, not a copy. An empty
    /// list lets every GetPassiveSkillResult call pass its condition check.
    /// </summary>
    public readonly List<long> m_nActiveConditionCode;
    public readonly long m_lParam3;
    /// <summary>
    /// Holds the stack count from the latest Execute call. It is 0 until then, which zeroes every
    /// value built from param2 * m_nStackCnt.
    /// </summary>
    int     m_nStackCnt;
    /// <summary>
    /// The barrier amount, set once by initValue and floored at 0 there.
    /// </summary>
    public int m_barrier = 0;
    /// <summary>
    /// Guards initValue so the barrier is computed from the first Execute target only. It is not
    /// recomputed on later calls or when the stack count changes.
    /// </summary>
    private bool m_binitValue = false;

    /// <summary>
    /// Member names must match the param0 strings exactly, because the constructor parses by name.
    /// </summary>
    public enum ActionType { stun, silence, unableMove, taunt, knockBack, ignoreColision, attackSpeed, moveSpeed, incomingHeal, criticalChance, attackRange,
        attack, damage, incomingPiercingDamage, incomingMagicalDamage, incomingNormalDamage, incomingDamage, incomingDamageL, incomingSkillDamage, incomingAbDamage, incomingCriticalDamage,
        maxHP, ignoreIncomingDamageOver, criticalMod, critcalDamage, incomingCriticalChance, attackCriticalChance, attackCriticalMod, atkMod, disableAttack, changeAtkMod, changeAmount, cooldown, duration, change, attackDamage,
        mezMove, mez, mindControl, slow, enemyHero, skillTarget, stunDuration, silenceDuration, unableMoveDuration, tauntDuration, slowDuration, mezDuration, uncontrollable, fixedMap,
        collisionSize, modelSize, lifeSteal, incomingAttackDamage, incomingAttackAbDamage, death
    };
    /// <summary>
    /// enemyInRange scales by how many enemy entities are near the criterion entity, and HPPercent
    /// works from buffed max HP. NULL has no case anywhere in GetPassiveSkillValue.
    /// </summary>
    public enum CalculateType { percent, absolute, damagedHPPercent, enemyInRange, HPPercent, NULL}; // 백분률, 절대값, 피격자 체력 백분률
    public enum PassiveType { mez, enhance, stat, enhanceActive, enhanceSkill, enhanceCont, immune, followTarget, barrier, pathFind, model, passiveAction, state };

    /// <summary>
    /// Keeps the skill info, whose caster and target are used by the condition checks and by
    /// Execute. The enum parses go through UnityUtil by string, so param0, param1 and passiveType
    /// must use the enum member spellings.
    /// </summary>
    public SkillPassive(skillPassiveInfo skillData, SkillInfo skillInfo)
    {
        m_SkillInfo = skillInfo;
        m_skillData = skillData;

        m_eActionType = (ActionType)UnityUtil.GetEnumTypeIndexByString<ActionType>(skillData.param0);
        m_eCalcultateType = (CalculateType)UnityUtil.GetEnumTypeIndexByString<CalculateType>(skillData.param1);
        m_ePassiveType = (PassiveType)UnityUtil.GetEnumTypeIndexByString<PassiveType>(skillData.passiveType);
        m_nActiveConditionCode = skillData.activeConditionCode;
        
        // Sets the inherited lCode to the row's code. The enhanceSkill branch of
        // GetPassiveSkillValue declares a local of the same name that hides it.
        lCode = m_skillData.code;
        m_lParam3 = m_skillData.param3;
    }

    /// <summary>
    /// Only a barrier passive with param0 of maxHP or attack and param1 of percent sets anything,
    /// and it marks the target as holding a barrier. It matches the raw strings, not the parsed
    /// enums. Every other combination leaves m_barrier at 0 and the target flag untouched.
    /// </summary>
    private void initValue(Entity ettTarget)
    {
        switch (m_ePassiveType)
        {
            case PassiveType.barrier:       // 보호막
                switch (m_skillData.param0)
                {
                    case "maxHP":
                        switch (m_skillData.param1)
                        {
                            case "percent":
                                {
                                    // Uses the target's buffed max HP at the first Execute,
                                    // narrowed to int before the ratio is applied.
                                    long lMaxHp = ettTarget.GetParameterDataWithBuff(EntityParameter.NAME.MaxHealthPoint);
                                    m_barrier = GameWorldUtil.GetMultipleRatio((int)lMaxHp, m_skillData.param2);

                                    // A negative param2 would give a negative barrier, so the
                                    // amount is floored at 0.
                                    if(m_barrier <0)
                                    {
                                        m_barrier = 0;
                                    }

                                    ettTarget.m_bMakeBarrier = true;
                                }
                                break;
                            default:
                                break;
                        }
                        break;
                    case "attack":
                        switch (m_skillData.param1)
                        {
                            case "percent":
                                {
                                    // Same formula as the maxHP case, but based on the buffed
                                    // Attack stat.
                                    long lAttack = ettTarget.GetParameterDataWithBuff(EntityParameter.NAME.Attack);
                                    m_barrier = GameWorldUtil.GetMultipleRatio((int)lAttack, m_skillData.param2);

                                    if (m_barrier < 0)
                                    {
                                        m_barrier = 0;
                                    }
                                    ettTarget.m_bMakeBarrier = true;
                                }
                                break;
                            default:
                                break;
                        }
                        break;
                    default:
                        break;
                }
                break;
            default:
                break;
        }
    }


    public override Type GetSkillType() { return Type.Passive; }

    /// <summary>
    /// Sets result and returns true only when the passive type, action type and calculate type hit
    /// a handled case; otherwise result stays 0 and the method returns false. value carries the
    /// heal/damage record for lifeSteal. lSkillID is the skill code that the enhanceActive,
    /// enhanceCont and enhanceSkill branches must match.
    /// </summary>
    private bool GetPassiveSkillValue(out long result, Entity ettCrieriton, object[] value, long lSkillID = 0)
    {
        bool bResult = false;
        result = 0;
        // stat and model share the stat-based formulas. eParam defaults to Attack, but bFlag
        // records whether the action really maps to a stat.
        if (m_ePassiveType == PassiveType.stat || m_ePassiveType == PassiveType.model)
        {
            bool bFlag = true;
            EntityParameter.NAME eParam = EntityParameter.NAME.Attack;
            switch (m_eActionType)
            {
                case ActionType.attackSpeed: eParam = EntityParameter.NAME.AttackSpeed; break;
                case ActionType.moveSpeed: eParam = EntityParameter.NAME.MoveSpeed; break;
                case ActionType.criticalChance: eParam = EntityParameter.NAME.CriticalChance; break;
                case ActionType.criticalMod: eParam = EntityParameter.NAME.CriticalMod; break;
                case ActionType.maxHP: eParam = EntityParameter.NAME.MaxHealthPoint; break;
                case ActionType.collisionSize: eParam = EntityParameter.NAME.CollisionSize; break;
                case ActionType.attackRange: eParam = EntityParameter.NAME.MaxAttackRange; break;
                // Unmapped actions, including attack itself, leave lParamValue at 0. Ratio-based
                // results are then taken from 0, while absolute still returns the raw stacked
                // value.
                default: bFlag = false; break;
            }

            long lParamValue = 0;
            if (bFlag)
            {
                // Reads the base stat without buffs, unlike the max HP reads below, and narrows it
                // to int.
                lParamValue = (int)ettCrieriton.GetParameterData(eParam);
            }
			// Example: a param2 of 5 at a stack count of 3 gives 15.
			int nPassiveValue = m_skillData.param2 * m_nStackCnt;

            switch (m_eCalcultateType)
            {
                case CalculateType.percent:
                    {
                        // Attack speed returns the stacked value itself rather than a share of the
                        // stat.
                        if(eParam == EntityParameter.NAME.AttackSpeed)
                        {
                            result = nPassiveValue;
                        }
                        else
                        {
                            result = GameWorldUtil.GetMultipleRatio((int)lParamValue, nPassiveValue);
                        }
                    }
                    bResult = true;
                    break;
                case CalculateType.absolute:
                    result = nPassiveValue;
                    bResult = true;
                    break;
                case CalculateType.damagedHPPercent:
                    long curHp = ettCrieriton.nCurHP;
                    long maxHp = ettCrieriton.GetParameterDataWithBuff(EntityParameter.NAME.MaxHealthPoint);
                    // Removes from the stacked value the part that the current-to-max HP ratio
                    // accounts for, so the bonus left grows as the criterion entity loses HP.
                    int nDamegaedRatio = GameWorldUtil.GetDivideRatio(curHp, maxHp);
                    int nPassivePercentValue = nPassiveValue - GameWorldUtil.GetMultipleRatio(nPassiveValue, nDamegaedRatio);
                    if (eParam == EntityParameter.NAME.AttackSpeed)
                    {
                        result = nPassivePercentValue;
                    }
                    else
                    {
                        result = GameWorldUtil.GetMultipleRatio((int)lParamValue, nPassivePercentValue);
                    }
                    bResult = true;
                    break;
                // Counts enemy-side Entity objects within param3 of the criterion entity and
                // returns true only if at least one is counted. Example: two enemies in range with
                // a stacked value of 15 pass 30 to the ratio on the stat. HPPercent and NULL have
                // no case in this switch, so they return false.
                case CalculateType.enemyInRange:
                        {
                            List<GameWorldObject> targetList = GameWorld.Get().GetGamePlayObjectsByPlayerType(GameWorld.Get().GetEnemyUserType(ettCrieriton.GetPlayerType()));
                            long lRange = m_skillData.param3;
                            int nMultipleNumber = 0;

                            bResult = false;
                            for (int nIndexObj = 0; nIndexObj < targetList.Count; ++nIndexObj)
                            {
                                GameWorldObject objCurrent = targetList[nIndexObj];
                                Entity entityCurrent = objCurrent as Entity;
                                if (null == entityCurrent)
                                    continue;

                                // 사정거리 판정.
                                // 지정범위 이내가 아니라면 다른 대상
                                if (false == GameWorldUtil.CheckMaxRange(ettCrieriton.Position, entityCurrent, (int)lRange))
                                    continue;

                                // 지정 객체의 타입이 Entity라면,
                                if (objCurrent.GetGameWorldObjectType() == GameWorldObject.Type.GameEntityObject)
                                {
                                    ++nMultipleNumber;
                                    bResult = true;
                                }
                            }

                            // This runs even when nothing was counted, giving a ratio of 0 while
                            // bResult stays false.
                            result = GameWorldUtil.GetMultipleRatio((int)lParamValue, nMultipleNumber * nPassiveValue);
                        }
                        break;
            }
        }
        else if (m_ePassiveType == PassiveType.enhance)
        {
            // For enhance, percent and absolute both return the stacked value unchanged, leaving
            // the caller to apply it. Only HPPercent turns it into an amount of buffed max HP, and
            // enemyInRange returns false.
            int nPassiveValue = m_skillData.param2 * m_nStackCnt;
            switch (m_eCalcultateType)
            {
                case CalculateType.percent:
                    result = nPassiveValue;
                    bResult = true;
                    break;
                case CalculateType.absolute:
                    result = nPassiveValue;
                    bResult = true;
                    break;
                case CalculateType.damagedHPPercent:
                    long curHp = ettCrieriton.nCurHP;
                    long maxHp = ettCrieriton.GetParameterDataWithBuff(EntityParameter.NAME.MaxHealthPoint);
                    int nDamegaedRatio = GameWorldUtil.GetDivideRatio(curHp, maxHp);
                    int nPassivePercentValue = nPassiveValue - GameWorldUtil.GetMultipleRatio(nPassiveValue, nDamegaedRatio);
                    result = nPassivePercentValue;
                    bResult = true;
                    break;
                case CalculateType.HPPercent:
                    long maxHp2 = ettCrieriton.GetParameterDataWithBuff(EntityParameter.NAME.MaxHealthPoint);
                    
                    result = GameWorldUtil.GetMultipleRatio(maxHp2, (long)nPassiveValue);
                    bResult = true;
                    break;
                default:
                    break;
            }
        }
        else if (m_ePassiveType == PassiveType.enhanceActive)
        {
            // enhanceActive applies only when lSkillID equals param3. It returns the stacked value
            // for the three attack-modifier actions and false for any other action.
            long lCriteriaCode = m_skillData.param3;
            if (lCriteriaCode == lSkillID)
            {
                int nPassiveValue = m_skillData.param2 * m_nStackCnt;
                switch (m_eActionType)
                {
                    case ActionType.atkMod:
                        result = nPassiveValue;
                        bResult = true;
                        break;
                    case ActionType.changeAtkMod:
                        result = nPassiveValue;
                        bResult = true;
                        break;
                    case ActionType.changeAmount:
                        result = nPassiveValue;
                        bResult = true;
                        break;
                }
            }
        }
        else if (m_ePassiveType == PassiveType.enhanceCont)
        {
            // Uses the same code match as enhanceActive and returns the stacked value for
            // duration-type actions.
            long lCriteriaCode = m_skillData.param3;
            
            if (lCriteriaCode == lSkillID)
            {
                int nPassiveValue = m_skillData.param2 * m_nStackCnt;
                switch (m_eActionType)
                {
                    case ActionType.duration:
                        result = nPassiveValue;
                        bResult = true;
                        break;
                    case ActionType.stunDuration:
                        result = nPassiveValue;
                        bResult = true;
                        break;
                    case ActionType.silenceDuration:
                        result = nPassiveValue;
                        bResult = true;
                        break;
                    case ActionType.tauntDuration:
                        result = nPassiveValue;
                        bResult = true;
                        break;
                    case ActionType.slowDuration:
                        result = nPassiveValue;
                        bResult = true;
                        break;
                    case ActionType.unableMoveDuration:
                        result = nPassiveValue;
                        bResult = true;
                        break;
                    case ActionType.mezDuration:
                        result = nPassiveValue;
                        bResult = true;
                        break;
                }
            }
        }
        else if (m_ePassiveType == PassiveType.enhanceSkill)
        {
            // A param3 of 0 applies the cooldown change to any skill ID, including the default 0
            // passed by callers that give no skill.
            long lCode = m_skillData.param3;
            if (lCode == lSkillID || lCode == 0)
            {
                int nPassiveValue = m_skillData.param2 * m_nStackCnt;
                switch (m_eActionType)
                {
                    case ActionType.cooldown:
                        result = nPassiveValue;
                        bResult = true;
                        break;
                }
            }
            else
            {

            }
        }
        else if (m_ePassiveType == PassiveType.passiveAction)
        {
            // lifeSteal needs the heal/damage record in value[0]. The overload that passes a null
            // value therefore returns false for it.
            int nPassiveValue = m_skillData.param2 * m_nStackCnt;
            switch (m_eActionType)
            {
                case ActionType.lifeSteal:
                    {
                        if(value != null)
                        { 
                            GameHealDamageManager.GameHealDamageData data = value[0] as GameHealDamageManager.GameHealDamageData;
                            switch (m_eCalcultateType)
                            {
                                case CalculateType.percent:
                                {
                                    // percent takes a param2 ratio of the record's result amount,
                                    // without the stack count, and floors it at 0.
                                    long resultAmount = data.GetResultAmount();
                                    result = GameWorldUtil.GetMultipleRatio((int)resultAmount, m_skillData.param2);
                                    if (result < 0)
                                    {
                                        result = 0;
                                    }
                                    bResult = true;
                                    }
                                    break;
                                case CalculateType.damagedHPPercent:
                                {
                                    long curHp = ettCrieriton.nCurHP;
                                    long maxHp = ettCrieriton.GetParameterDataWithBuff(EntityParameter.NAME.MaxHealthPoint);
                                    int nDamegaedRatio = GameWorldUtil.GetDivideRatio(curHp, maxHp);
                                    int nPassivePercentValue = nPassiveValue - GameWorldUtil.GetMultipleRatio(nPassiveValue, nDamegaedRatio);

                                    // damagedHPPercent instead scales buffed max HP by the
                                    // HP-adjusted stacked value.
                                    result = GameWorldUtil.GetMultipleRatio((int)maxHp, nPassivePercentValue);
                                    bResult = true;
                                    }
                                    break;
                            }
                        }
                        else { }
                    }
                    break;

                default:
                    break;
                
            }
        }
        else 
        {

        }
        return bResult;
    }

    /// <summary>
    /// Checks each activation condition against the skill caster, ettTarget and ettCrieriton, and
    /// stops at the first failure. Only conditions whose data type is entity attack or active skill
    /// receive the record's source object, target object and attack skill info; the others get
    /// null. data must therefore be non-null whenever such a condition exists.
    /// </summary>
    public bool GetPassiveSkillResult(out long result, Entity ettCrieriton, Entity ettTarget, GameHealDamageManager.GameHealDamageData data)
    {
        bool bCondition = true;
        bool bResult = false;
        result = 0;
        // 발동조건 검사
        // activeConditionCode
        for (int i = 0; i < m_nActiveConditionCode.Count; ++i)
        {
                object[] param = null;
				
                
                switch (SkillCondition.GetEssentialParamDataType(m_nActiveConditionCode[i]))
                {
                    case SkillCondition.CRITERIA_DATA_TYPE.ENTITY_ATTACK:
                    case SkillCondition.CRITERIA_DATA_TYPE.ACTIVE_SKILL:
                        {
                            param = new object[3];
                            param[0] = GameWorld.Get().GetGameWorldObjectByID(data.m_nSrcObjID);
                            param[1] = GameWorld.Get().GetGameWorldObjectByID(data.m_nTargetID);
                            param[2] = data.m_AttackSkillInfo;
                        }
                        break;
                    default:
                        break;
                }

                if (false == (SkillCondition.CheckCondition(m_nActiveConditionCode[i], m_SkillInfo.objCaster, ettTarget, ettCrieriton, param)))
                {
                    bCondition = false;
                    break;
                }
        }
        if(bCondition)
        {
            // Wraps the record so lifeSteal can read it. No skill ID is passed, so enhanceActive
            // and enhanceCont match only a param3 of 0.
            object[] param = { data };
            bResult = GetPassiveSkillValue(out result, ettCrieriton, param);
        }
        
            return bResult;
    }

    /// <summary>
    /// The condition checks use ettCrieriton as both target and criterion, with no parameters.
    /// lSkillID is forwarded for the enhance* code matches. lifeSteal cannot succeed here because
    /// no record is passed.
    /// </summary>
    public bool GetPassiveSkillResult(out long result, Entity ettCrieriton, long lSkillID = 0)
    {
        bool bResult = false;
        bool bCondition = true;
        result = 0;
        for (int i = 0; i < m_nActiveConditionCode.Count; ++i)
        {
            {
                if (false == (SkillCondition.CheckCondition(m_nActiveConditionCode[i], m_SkillInfo.objCaster, ettCrieriton, ettCrieriton, null)))
                {
                    bCondition = false;
                    break;
                }
            }
        }
        if(bCondition)
        {
            bResult = GetPassiveSkillValue(out result, ettCrieriton, null, lSkillID);
        }

            return bResult;
    }

    /// <summary>
    /// The delegate is the object the effect is tied to. It is the skill's caster for taunt and
    /// mindControl, the current enemy hero of the target's side for enemyHero, the skill's target
    /// for skillTarget, and null for every other action.
    /// </summary>
    public override void Execute(GameWorldObject objCaster, GameWorldObject objTarget, GameWorldObject objCriterion, int nStackCount, object[] listParam, SkillContinuous parent)
    {
        Entity ettCurrent = objTarget as Entity;
        GameWorldObject eettDelegate = null;
        if(m_binitValue == false)
        {
            m_binitValue = true;
            // Runs only on the first call and reads the target, so the barrier reflects the first
            // target's stats.
            initValue(ettCurrent);
        }
        // Stored before the hand-off, so later GetPassiveSkillResult calls scale by the current
        // stack.
        m_nStackCnt = nStackCount;

        switch (m_eActionType)
        {
            default:
                break;
            case ActionType.taunt:
                eettDelegate = m_SkillInfo.objCaster;
                break;
            case ActionType.mindControl:
                eettDelegate = m_SkillInfo.objCaster;
                break;
            case ActionType.enemyHero:
                eettDelegate = GameWorld.Get().GetCurrentEnemyHeroByPlayerType(ettCurrent.GetPlayerType());
                break;
            case ActionType.skillTarget:
                eettDelegate = m_SkillInfo.objTarget;
                break;
        }

        if (ettCurrent == null)
        {
            Debug.Log("ettNull?");
        }
        
        // The target receives both this passive and the delegate chosen above.
        ettCurrent.RecievePassive(this, eettDelegate);
    }
}
