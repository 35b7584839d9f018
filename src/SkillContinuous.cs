/*
 * Represents a timed effect on a game object and applies it to targets. Execute checks a cooldown
 * and the row's activation conditions, then works on the target's continuous skill component.
 * There it either refreshes and stacks an existing unique effect, or builds a started instance,
 * lengthens it through crowd-control passives, registers it and fires its enter events. Update
 * advances started instances each tick, running their SkillOnEvent list and state effects until
 * the duration elapses. DestroySkill then ends the events and removes the instance. The Find
 * methods search the passives those events expose.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// An instance built without bStartTrigger has no events and stays inactive, so Update does nothing
/// for it. Only instances built with the flag run and expire.
/// </summary>
public class SkillContinuous:SkillExecutable
{
    #region Member Variables

    readonly skillContInfo m_SkillData;
    public enum GROUP_TYPE
    {
        stun = 0,
        knockBack,
        instDmg,
        incATK,
        incAS,
        decRMDmg,
        slow,
        taunt,
        decATK,
        incRDmg,
        haste,
        silence,
        shaman,
        ignoreCollision,
        mindControl,
        unableMove,
        none,
        mark,
        MAX,
    }
    /// <summary>
    /// Group converted from the row's groupType text. Execute uses it to look up an existing
    /// instance on the target and to choose the crowd-control duration bonus.
    /// </summary>
    public readonly GROUP_TYPE eGroupType;

    readonly Entity m_ettCaster;
    readonly GameWorldObject m_objCaster;
    readonly GameWorldObject m_objSelf;
    Entity m_ettSelf;
    /// <summary>
    /// Condition codes that must all pass in Execute before anything is applied.
    /// </summary>
    public readonly List<long> m_nActiveConditionCode;
    public readonly int m_nCoolDown;         // (ms)

    int m_nDuration;         // (ms) - if duration == -1, unlimited duration
    readonly int m_nID;				    // 버프어빌리티 유니크ID
    /// <summary>
    /// Elapsed time in ms. CoverSkill resets it to 0, which restarts the full duration.
    /// </summary>
    int m_nSkillProcessTime;        // 1장당 진행된 Time
    bool m_bActive;
    /// <summary>
    /// Game time of the last Execute on this instance. A value of 0 counts as never used, and the
    /// cooldown check is skipped.
    /// </summary>
    int m_nLastUseTime;

    List<SkillOnEvent> m_listSkillOnEvent = new List<SkillOnEvent>();

    /// <summary>
    /// Starts at 1, but instances built with bStartTrigger take the row's initStack instead.
    /// </summary>
    int m_nStackCnt = 1;

    #endregion
    #region Interface
    // property
    public int nDuration { get { return m_nDuration; } }

    public skillContInfo SkillData { get { return m_SkillData; } }
    public bool bIsDispel { get { return m_SkillData.isDispel; } }
    public int nID { get { return m_nID; } }
    public int nSkillProcessTime { get { return m_nSkillProcessTime; } set { m_nSkillProcessTime = value; } }
    public int nStackCnt { get { return m_nStackCnt; } }

    // constructor
    public SkillContinuous(skillContInfo skillData, GameWorldObject objCaster, GameWorldObject objSelf, int nID, SkillInfo skillinfo, bool bStartTrigger = false)
    {
        lCode = skillData.code;
        m_SkillInfo = skillinfo;
        m_SkillData = skillData;
        m_objCaster = objCaster;
        m_ettCaster = objCaster as Entity;
        m_objSelf = objSelf;
        m_ettSelf = m_objSelf as Entity;
        m_nID = nID;
        m_nCoolDown = skillData.cooldown;
        m_nLastUseTime = 0;

        eGroupType = (GROUP_TYPE)UnityUtil.GetEnumTypeIndexByString<GROUP_TYPE>(m_SkillData.groupType);

        m_nActiveConditionCode = skillData.activeConditionCode;

        // Only a started instance builds its events and sets its stack and duration. It needs
        // objCaster to be an Entity, because the duration bonus is read from the caster's passives
        // for this code.
        if (bStartTrigger)
        {
            for (int i = 0; i < m_SkillData.contOnEvent.Count; i++)
            {
                if (m_SkillData.contOnEvent.Count == 0) continue;
                SkillOnEvent _OnEvent = new SkillOnEvent(m_SkillData.contOnEvent[i], objCaster, objSelf, m_objSelf, m_nID, m_SkillInfo, this);
                m_listSkillOnEvent.Add(_OnEvent);
            }
            m_bActive = true;

            m_nStackCnt = m_SkillData.initStack;
            m_nSkillProcessTime = 0;

            long enhanceDuration = 0;
            m_ettCaster.GetPassiveData(out enhanceDuration, SkillPassive.PassiveType.enhanceCont, SkillPassive.ActionType.duration, lCode);

            // Duration is the row's base duration plus the caster's bonus. For example, a 5000 ms
            // base with a bonus of 1000 gives 6000.
            m_nDuration = m_SkillData.duration + (int)enhanceDuration;
        }
    }

    public override SkillExecutable.Type GetSkillType()
    {
        return SkillExecutable.Type.Continuous;
    }
    /// <summary>
    /// Restarts the duration of an already applied effect without changing its stacks.
    /// </summary>
    void CoverSkill()
    {
        m_nSkillProcessTime = 0;                //유지시간 초기화
    }

    /// <summary>
    /// Adds initStack on each reapplication, clamped at maxStack. With initStack 2 and maxStack 5,
    /// the count goes 2, 4, 5.
    /// </summary>
    void StackSkill()
    {
        m_nStackCnt+= m_SkillData.initStack;
        if(m_nStackCnt > m_SkillData.maxStack)
        {
            m_nStackCnt = m_SkillData.maxStack;
        }
    }

    /// <summary>
    /// Removes stacks, clamps the count at 0, and returns true once none remain. For example, 3
    /// stacks spending 5 leaves 0 and returns true.
    /// </summary>
    public bool StackSpend(int nAmount)
    {
        bool bResult = false;
        m_nStackCnt -= nAmount;
        if(m_nStackCnt <= 0)
        {
            m_nStackCnt = 0;
            bResult = true;
        }

        return bResult;
    }

    /// <summary>
    /// With bApply false, time still advances but the events and state effects are skipped.
    /// </summary>
    public void Update(int nDeltaMilliSec, bool bApply)
    {
        if (m_bActive == false)
            return;

        // The check runs before time is added. With duration 3000 and 1000 ms ticks, the effect
        // applies on four updates (times 0 to 3000) and expires on the fifth, when 4000 exceeds
        // 3000. A duration of -1 never adds time and never ends here.
        if (m_nSkillProcessTime <= m_nDuration || m_nDuration == -1)
        {
            if (m_nDuration > 0)
            {
                m_nSkillProcessTime += nDeltaMilliSec;
            }

            if (bApply)
            {
                for (int i = 0; i < m_listSkillOnEvent.Count; i++)
                {
                    m_listSkillOnEvent[i].Update(nDeltaMilliSec);
                }

                if (m_ettSelf != null)
                {
                    for (int i = 0; i < m_SkillData.stateEffectCode.Count; i++)
                    {
                        // Codes of 0 or below are skipped, and positive codes are reapplied on
                        // every applied tick.
                        if (m_SkillData.stateEffectCode[i] > 0)
                        {
                            m_ettSelf.SetStateEffectAuto(m_SkillData.stateEffectCode[i]);
                        }
                    }
                }
            }
        }
        else
        {
            // On expiry each event is notified before DestroySkill tears the events down.
            for (int i = 0; i < m_listSkillOnEvent.Count; i++)
            {
                m_listSkillOnEvent[i].OnDurationOver();
            }

            DestroySkill();
        }
    }

    /// <summary>
    /// Each event gets its done callback before Destroy, the list is emptied, and the instance then
    /// removes itself from its self object's component.
    /// </summary>
    public void DestroySkill()
    {
        for (int i = 0; i < m_listSkillOnEvent.Count; i++)
        {
            m_listSkillOnEvent[i].OnContinuousSkillDone();
            m_listSkillOnEvent[i].Destroy();
        }
        m_listSkillOnEvent.Clear();
        ContinuousSkillComponent component = m_objSelf.GetComponent(GameWorldObject.COMPONENT.SKILL_CONTINUOUSE) as ContinuousSkillComponent;
        if (component != null)
        {
            component.RemoveContinuousSkill(this);
        }
    }
    #endregion

    /// <summary>
    /// Applies this effect to objTarget. The cooldown and conditions use this instance's own state,
    /// while the effect that lands on the target is a separate started instance.
    /// </summary>
    public override void Execute(GameWorldObject objCaster, GameWorldObject objTarget, GameWorldObject objCriterion, int nStackCount, object[] listParam, SkillContinuous parent)
    {
        int time = GameWorld.Get().nGameProcessTime - m_nLastUseTime;
        if (time < m_nCoolDown && m_nLastUseTime != 0)
        {
            return;
        }
        // The use time is stored before the conditions run, so a call that fails its conditions
        // still starts the cooldown. Example: with cooldown 2000 and the last use at 10000, a call
        // at 11500 gives time 1500 and returns early.
        m_nLastUseTime = GameWorld.Get().nGameProcessTime;

        bool bExecute = true;
        for (int i = 0; i < m_nActiveConditionCode.Count; i++)
        {
            // Self is passed as null, so self criteria fail and enemyHero falls back to the
            // caster's side.
            if (!SkillCondition.CheckCondition(m_nActiveConditionCode[i], objCaster, objTarget, null, listParam))
            {
                bExecute = false;
                break;
            }
        }

        if (!bExecute)
            return;

        // A target without a continuous skill component receives nothing.
        ContinuousSkillComponent component = objTarget.GetComponent(GameWorldObject.COMPONENT.SKILL_CONTINUOUSE) as ContinuousSkillComponent;

        if (component != null)
        {
            SkillContinuous skillcontinuous = component.GetSkillContinuousByCode(eGroupType, m_SkillData.code);

            // An existing unique effect is never duplicated. It is refreshed only if coverable and
            // stacked only if also stackable; a non-coverable one is left as it is.
            if (skillcontinuous != null && m_SkillData.unique == true)
            {
                if (m_SkillData.coverable == true)
                {
                    skillcontinuous.CoverSkill();

                    if (m_SkillData.stackable == true)
                    {
                        skillcontinuous.StackSkill();
                    }
                }
            }
            else
            {
                Entity entity = objTarget as Entity;

                // Immunity is checked only for named groups. The "none" group skips the check, as
                // does a target that is not an Entity.
                if (!m_SkillData.groupType.Equals("none") && entity != null)
                {
                    if (entity.CheckImmuneGroupType(m_SkillData.groupType) == true)
                    {
                        return;
                    }
                }

                // The new instance keeps this instance's stored caster rather than the objCaster
                // argument, and it gets ID 0.
                SkillContinuous skillCont = new SkillContinuous(m_SkillData, m_objCaster, objTarget, 0, m_SkillInfo, true);

                long additionalDurationRatio = 0;
                bool bHasCCDuration = true;
                // Only the five crowd-control groups read a duration bonus, and reading it
                // requires the target to be an Entity.
                switch (skillCont.eGroupType)
                {
                    case SkillContinuous.GROUP_TYPE.silence:
                        entity.GetPassiveData(out additionalDurationRatio, SkillPassive.PassiveType.enhanceCont, SkillPassive.ActionType.silenceDuration);
                        break;
                    case SkillContinuous.GROUP_TYPE.stun:
                        entity.GetPassiveData(out additionalDurationRatio, SkillPassive.PassiveType.enhanceCont, SkillPassive.ActionType.stunDuration);
                        break;
                    case SkillContinuous.GROUP_TYPE.unableMove:
                        entity.GetPassiveData(out additionalDurationRatio, SkillPassive.PassiveType.enhanceCont, SkillPassive.ActionType.unableMoveDuration);
                        break;
                    case SkillContinuous.GROUP_TYPE.taunt:
                        entity.GetPassiveData(out additionalDurationRatio, SkillPassive.PassiveType.enhanceCont, SkillPassive.ActionType.tauntDuration);
                        break;
                    case SkillContinuous.GROUP_TYPE.slow:
                        entity.GetPassiveData(out additionalDurationRatio, SkillPassive.PassiveType.enhanceCont, SkillPassive.ActionType.slowDuration);
                        break;
                    default:
                        bHasCCDuration = false;
                        break;
                }

                // Crowd-control groups also add the general mez duration bonus to their specific
                // one.
                if (bHasCCDuration)
                {
                    long mezDurationRatio = 0;

                    //state
                    entity.GetPassiveData(out mezDurationRatio, SkillPassive.PassiveType.enhanceCont, SkillPassive.ActionType.mezDuration);
                    additionalDurationRatio += mezDurationRatio;
                }

                if (additionalDurationRatio != 0)
                {
                    int contDuration = skillCont.m_nDuration;
                    // The summed bonus is added to the base ratio 100000 before scaling. A bonus
                    // of 20000 gives ratio 120000.
                    int ratio = 100000 + (int)additionalDurationRatio;

                    skillCont.m_nDuration = GameWorldUtil.GetMultipleRatio(contDuration, ratio);
                }

                // Enter callbacks run only after the instance is registered on the component.
                component.AddContinuousSkill(skillCont);

                for (int i = 0; i < skillCont.m_listSkillOnEvent.Count; i++)
                {
                    skillCont.m_listSkillOnEvent[i].OnContinuousSkillEnter();
                }
            }
        }
    }
    /// <summary>
    /// Returns true if any passive exposed by the events has the requested type. When searching for
    /// state, a passive whose param0 is unableMove or slow also counts.
    /// </summary>
    public bool FindPassivebuffType(SkillPassive.PassiveType type)
    {
        bool bResult = false;

        string[] cctype = new string[] { "unableMove", "slow"};

        if (m_listSkillOnEvent != null)
        {
            for (int i = 0; i < m_listSkillOnEvent.Count; i++)
            {
                List<SkillExecutable> ppp = m_listSkillOnEvent[i].FindPassive();
                if (ppp != null && ppp.Count > 0)
                {
                    for (int j = 0; j < ppp.Count; j++)
                    {
                        SkillPassive pp = ppp[j] as SkillPassive;
                        if (pp != null)
                        {
                            if (pp.m_ePassiveType == type)
                                return true;

                            else if (type == SkillPassive.PassiveType.state)
                            {
                                for (int k = 0; k < cctype.Length; k++)
                                {
                                    if (pp.m_skillData.param0.Equals(cctype[k]))
                                        return true;
                                }
                            }
                        }
                    }
                }
            }
        }

        return bResult;
    }

    /// <summary>
    /// Returns true if an event exposes a passive with the unableMove action, or a moveSpeed
    /// passive whose param2 is 0 or below.
    /// </summary>
    public bool FindPassiveMezMove()
    {
        bool bResult = false;

        if (m_listSkillOnEvent != null)
        {
            for (int i = 0; i < m_listSkillOnEvent.Count; i++)
            {
                List<SkillExecutable> ppp = m_listSkillOnEvent[i].FindPassive();
                if(ppp != null && ppp.Count > 0)
                {
                    for (int j = 0; j < ppp.Count; j++)
                    {
                        SkillPassive pp = ppp[j] as SkillPassive;
                        if (pp != null)
                        {
                            if (pp.m_eActionType == SkillPassive.ActionType.unableMove)
                            {
                                return true;
                            }

                            if(pp.m_eActionType == SkillPassive.ActionType.moveSpeed)
                            {
                                if (pp.m_skillData.param2 <= 0)
                                    return true;
                            }
                        }
                    }
                }
            }
        }

        return bResult;
    }
    /// <summary>
    /// Returns the first passive of the given type in event order, or null if none matches.
    /// </summary>
    public SkillPassive FindPassiveType(SkillPassive.PassiveType type)
    {
        if (m_listSkillOnEvent != null)
        {
            for (int i = 0; i < m_listSkillOnEvent.Count; i++)
            {
                List<SkillExecutable> ppp = m_listSkillOnEvent[i].FindPassive();

                if (ppp != null && ppp.Count > 0)
                {
                    for (int j = 0; j < ppp.Count; j++)
                    {
                        SkillPassive pp = ppp[j] as SkillPassive;
                        if (pp != null)
                        {
                            if (pp.m_ePassiveType == type)
                                return pp;
                        }
                    }
                }
            }
        }

        return null;
    }
}
