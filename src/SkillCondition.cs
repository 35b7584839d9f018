/// <summary>
/// Evaluates data-driven skill conditions. Each condition code names a row in the skill condition
/// table, whose text fields pick a criterion (the object or skill examined), a property to test and
/// parameters. CheckCondition resolves the criterion from the caster, target or self objects, or
/// from listParam slots 0 (attacking entity), 1 (attacked entity) and 2 (active skill), then tests
/// the property and returns the verdict. A code of 0, or a code not in the table, counts as no
/// condition and passes. GetEssentialParamDataType reports which kind of input a code's criterion
/// reads, without evaluating it.
/// </summary>
public class SkillCondition
{
    /// <summary>
    /// Kind of input a criterion reads. CheckCondition uses it to choose between the entity tests
    /// and the active skill tests, and NONE makes the check fail because no branch handles it.
    /// </summary>
    public enum CRITERIA_DATA_TYPE
    { 
        NONE,
        ENTITY,
        ENTITY_ATTACK,
        ACTIVE_SKILL
    };

    /// <summary>
    /// Which object a condition examines, converted from the row's criteriaType text through
    /// UnityUtil.GetEnumTypeIndexByString. skill and incomingSkill are handled identically: both
    /// read the SkillActive in listParam slot 2.
    /// </summary>
    enum CRITERIA_TYPE
    {
        caster,
        target,
        self,
        attacker,
        attackTarget,
        enemyHero,
        skill,
        incomingSkill,
    }

    /// <summary>
    /// Property being tested, converted from the row's name text. Any name, or any name and
    /// qualifier pair, that has no branch setting the flag in CheckCondition leaves the result
    /// false.
    /// </summary>
    enum NAME
    {
        curHP,
        objectType,
        race,
        type,
        defType,
        atkType,
        activeSkillType,
        activeOwner,
        mezType,
        ownCont,
        ownContStackCnt,
        checkRange,
        inRangeAllies,
        benefitType,
    }

    /// <summary>
    /// Qualifier for the property, converted from param0; its meaning depends on NAME. For example,
    /// structure tests the entity type under objectType but the class type under type.
    /// </summary>
    enum PARAM0
    {
        percent,
        hero,
        unit,
        human,
        dwarf,
        orc,
        elf,
        other,
        tankMelee,
        meleeRange,
        magicSupport,
        tank,
        magic,
        melee,
        range,
        support,
        baseUnitCode,
        normal,
        piercing,
        magical,
        skill,
        light,
        heavy,
        code,
        knockBack,
        structure,
        monster,
        unitORmonster,
        under,
        debuff,
    }

    /// <summary>
    /// Comparison direction for the curHP test, converted from param3. Anything other than under or
    /// over makes the HP test fail.
    /// </summary>
    enum PARAM3
    {
        NULL,
        under,
        over
    }

    /// <summary>
    /// Maps a condition code's criterion to the kind of input it needs, without evaluating
    /// anything. An unknown code yields NONE, and so does the enemyHero criterion, which has no
    /// case in this switch.
    /// </summary>
    public static CRITERIA_DATA_TYPE GetEssentialParamDataType(long SkillConditionCode)
    {
        CRITERIA_DATA_TYPE eResultType = CRITERIA_DATA_TYPE.NONE;
        if (TableManager.Get().m_SkillConditionInfoTable.IsContainKey(SkillConditionCode) == true)
        {
            skillConditionInfo skillConditionInfo;
            TableManager.Get().m_SkillConditionInfoTable.GetData(SkillConditionCode, out skillConditionInfo);

            CRITERIA_TYPE eCriteriaType = (CRITERIA_TYPE)UnityUtil.GetEnumTypeIndexByString<CRITERIA_TYPE>(skillConditionInfo.criteriaType);
            switch (eCriteriaType)
            {
                case CRITERIA_TYPE.caster:
                case CRITERIA_TYPE.target:
                case CRITERIA_TYPE.self:
                    eResultType = CRITERIA_DATA_TYPE.ENTITY;
                    break;

                case CRITERIA_TYPE.attacker:
                case CRITERIA_TYPE.attackTarget:
                    eResultType = CRITERIA_DATA_TYPE.ENTITY_ATTACK;
                    break;

                case CRITERIA_TYPE.skill:
                case CRITERIA_TYPE.incomingSkill:
                    eResultType = CRITERIA_DATA_TYPE.ACTIVE_SKILL;
                    break;
            }
        }

        return eResultType;
    }
    /// <summary>
    /// Returns whether the condition with this code holds. It first maps the criterion to a subject
    /// (an object or an active skill) and a data type, then branches on the data type and the NAME.
    /// bResult starts false, so every combination that no branch below recognises fails.
    /// </summary>
    public static bool CheckCondition(
        long SkillConditionCode, 
        GameWorldObject objCaster, GameWorldObject objTarget, GameWorldObject objSelf, 
        object[] listParam)
    {
        bool bResult = false;

        // A zero code, or one absent from the table, means there is no condition, so the check
        // passes instead of blocking the caller.
        if (SkillConditionCode == 0 ||
            TableManager.Get().m_SkillConditionInfoTable.IsContainKey(SkillConditionCode) == false)
            return true;

        skillConditionInfo skillConditionInfo;
        TableManager.Get().m_SkillConditionInfoTable.GetData(SkillConditionCode, out skillConditionInfo);

        NAME eName = (NAME)UnityUtil.GetEnumTypeIndexByString<NAME>(skillConditionInfo.name);
        CRITERIA_TYPE eCriteriaType = (CRITERIA_TYPE)UnityUtil.GetEnumTypeIndexByString<CRITERIA_TYPE>(skillConditionInfo.criteriaType);
        PARAM0 eParam0 = (PARAM0)UnityUtil.GetEnumTypeIndexByString<PARAM0>(skillConditionInfo.param0);
        PARAM3 eParam3 = (PARAM3)UnityUtil.GetEnumTypeIndexByString<PARAM3>(skillConditionInfo.param3);

        CRITERIA_DATA_TYPE eCriteriaDataType = CRITERIA_DATA_TYPE.NONE;
        GameWorldObject criterionObject = null;
        SkillActive ActiveSkill = null;

        // param1 and param2 are raw numbers from the row, and their meaning depends on NAME: a
        // threshold, a distance, a skill code or a 0/1 flag.
        long param1 = skillConditionInfo.param1;
        long param2 = skillConditionInfo.param2;
        switch (eCriteriaType)
        {
            case CRITERIA_TYPE.caster:
                criterionObject = objCaster;
                eCriteriaDataType = CRITERIA_DATA_TYPE.ENTITY;
                break;

            case CRITERIA_TYPE.target:
                criterionObject = objTarget;
                eCriteriaDataType = CRITERIA_DATA_TYPE.ENTITY;
                break;

            case CRITERIA_TYPE.self:
                criterionObject = objSelf;
                eCriteriaDataType = CRITERIA_DATA_TYPE.ENTITY;
                break;

            // The attacker criterion reads listParam slot 0. If that slot holds no Entity, the
            // whole check fails at once.
            case CRITERIA_TYPE.attacker:
                Entity casterEntity = listParam[0] as Entity;
                Entity targetEntity = listParam[1] as Entity;
                if (casterEntity != null)
                {
                    criterionObject = casterEntity;
                    eCriteriaDataType = CRITERIA_DATA_TYPE.ENTITY_ATTACK;
                }
                else
                    return false;
                break;

            // The attack target criterion reads listParam slot 1. When that slot is not an Entity,
            // the data type stays NONE, so the check also ends false.
            case CRITERIA_TYPE.attackTarget:
                if (listParam == null)
                    UnityEngine.Debug.Log("Error!!");

                Entity casterEntity2 = listParam[0] as Entity;
                Entity targetEntity2 = listParam[1] as Entity;
                if (targetEntity2 != null)
                {
                    criterionObject = targetEntity2;
                    eCriteriaDataType = CRITERIA_DATA_TYPE.ENTITY_ATTACK;
                }
                break;
            // Picks the current enemy hero for self's player side, and falls back to the caster's
            // side when self is null.
            case CRITERIA_TYPE.enemyHero:
                if(objSelf != null)
                    criterionObject = GameWorld.Get().GetCurrentEnemyHeroByPlayerType(objSelf.GetPlayerType());
                else
                    criterionObject = GameWorld.Get().GetCurrentEnemyHeroByPlayerType(objCaster.GetPlayerType());
                // If no enemy hero is returned, the subject is null, so the entity branch leaves
                // the result false.
                eCriteriaDataType = CRITERIA_DATA_TYPE.ENTITY;
                break;

            // Without a SkillActive in slot 2 the data type stays NONE and the check fails.
            case CRITERIA_TYPE.incomingSkill:
                ActiveSkill = listParam[2] as SkillActive;
                if (ActiveSkill != null)
                {
                    eCriteriaDataType = CRITERIA_DATA_TYPE.ACTIVE_SKILL;
                }

                break;
            case CRITERIA_TYPE.skill:
                ActiveSkill = listParam[2] as SkillActive;
                if (ActiveSkill != null)
                {
                    eCriteriaDataType = CRITERIA_DATA_TYPE.ACTIVE_SKILL;
                }
                break;
        }

        switch (eCriteriaDataType)
        {
            case CRITERIA_DATA_TYPE.ENTITY:
            case CRITERIA_DATA_TYPE.ENTITY_ATTACK:
                // A null subject skips every entity test, so the result stays false.
                if (criterionObject != null)
                {
                    Entity criterionEntity = criterionObject as Entity;

                    // For curHP, only the percent qualifier computes a ratio. Any other qualifier
                    // leaves result at -1, which fails the >= 0 guard below.
                    if (eName == NAME.curHP)
                    {
                        int nCurHP = (int)criterionEntity.nCurHP;
                        // Maximum HP is read with buffs applied, so health bonuses from buffs
                        // change the ratio for the same current HP.
                        int nMaxHP = (int)criterionEntity.GetParameterDataWithBuff(EntityParameter.NAME.MaxHealthPoint);

                        int result = -1;
                        if (eParam0 == PARAM0.percent)
                        {
                            result = GameWorldUtil.GetDivideRatio(nCurHP, nMaxHP);
                        }

                        if (result >= 0)
                        {
                            // Both comparisons are strict. When param1 equals the ratio, neither
                            // under nor over passes.
                            if (eParam3 == PARAM3.under)
                            {
                                if (result < param1)
                                {
                                    bResult = true;
                                }
                            }
                            else if (eParam3 == PARAM3.over)
                            {
                                if (result > param1)
                                {
                                    bResult = true;
                                }
                            }
                        }
                    }
                    else if (eName == NAME.benefitType)
                    {
                        // Passes when the subject's continuous skill component reports at least
                        // one debuff. An entity without that component fails.
                        if (eParam0 == PARAM0.debuff)
                        {
                            ContinuousSkillComponent component = criterionEntity.GetComponent(GameWorldObject.COMPONENT.SKILL_CONTINUOUSE) as ContinuousSkillComponent;
                            if (component != null && component.CheckDebuffCnt() > 0)
                                bResult = true;
                        }
                    }
                    else if (eName == NAME.defType)
                    {

                    }
                    else if (eName == NAME.mezType)
                    {
                        // param1 works as a flag here. 1 requires the subject to be knocked back,
                        // 0 requires it not to be, and any other value never passes.
                        if (eParam0 == PARAM0.knockBack)
                        {
                            if (criterionEntity.CheckMez(Entity.MEZ.KNOCKBACK) && param1 == 1)
                            {
                                bResult = true;
                            }
                            else if (!criterionEntity.CheckMez(Entity.MEZ.KNOCKBACK) && param1 == 0)
                            {
                                bResult = true;
                            }
                        }
                    }
                    else if (eName == NAME.objectType)
                    {
                        // For hero, unit, structure and monster, param2 works as a flag. 0
                        // requires the subject to be of that entity type, 1 requires any other
                        // type, and other values fail.
                        if (eParam0 == PARAM0.hero)
                        {
                            if (criterionEntity != null && criterionEntity.eEntityType == ENTITY_TYPE.HERO && param2 == 0)
                            {
                                bResult = true;
                            }
                            else if (criterionEntity != null && criterionEntity.eEntityType != ENTITY_TYPE.HERO && param2 == 1)
                            {
                                bResult = true;
                            }

                        }
                        else if (eParam0 == PARAM0.baseUnitCode)
                        {
                            // baseUnitCode compares the subject's base code with param1 directly;
                            // param2 is not read here.
                            if (criterionEntity.lEntityBaseCode == param1)
                            {
                                bResult = true;
                            }
                        }
                        else if (eParam0 == PARAM0.unit)
                        {
                            if (criterionEntity != null && criterionEntity.eEntityType == ENTITY_TYPE.UNIT && param2 == 0)
                            {
                                bResult = true;
                            }
                            else if (criterionEntity != null && criterionEntity.eEntityType != ENTITY_TYPE.UNIT && param2 == 1)
                            {
                                bResult = true;
                            }
                        }
                        else if (eParam0 == PARAM0.structure)
                        {
                            // Structure here means the STRUCTURE_TOWER entity type. The structure
                            // qualifier under the type property checks the class type instead.
                            if (criterionEntity != null && criterionEntity.eEntityType == ENTITY_TYPE.STRUCTURE_TOWER && param2 == 0)
                            {
                                bResult = true;
                            }
                            if (criterionEntity != null && criterionEntity.eEntityType != ENTITY_TYPE.STRUCTURE_TOWER && param2 == 1)
                            {
                                bResult = true;
                            }
                        }
                        else if (eParam0 == PARAM0.monster)
                        {
                            if (criterionEntity != null && criterionEntity.eEntityType == ENTITY_TYPE.MONSTER && param2 == 0)
                            {
                                bResult = true;
                            }
                            if (criterionEntity != null && criterionEntity.eEntityType != ENTITY_TYPE.MONSTER && param2 == 1)
                            {
                                bResult = true;
                            }
                        }
                        else if (eParam0 == PARAM0.unitORmonster)
                        {
                            // With param2 0, unitORmonster accepts either type. With param2 1 it
                            // accepts only entities that are neither, such as a HERO or
                            // STRUCTURE_TOWER entity.
                            if (criterionEntity != null && (criterionEntity.eEntityType == ENTITY_TYPE.MONSTER || criterionEntity.eEntityType == ENTITY_TYPE.UNIT) && param2 == 0)
                            {
                                bResult = true;
                            }
                            if (criterionEntity != null && criterionEntity.eEntityType != ENTITY_TYPE.MONSTER && criterionEntity.eEntityType != ENTITY_TYPE.UNIT && param2 == 1)
                            {
                                bResult = true;
                            }
                        }
                    }
                    else if (eName == NAME.race)
                    {
                        // Race checks need an exact match and have no negation flag; param1 and
                        // param2 are not read.
                        if (eParam0 == PARAM0.human)
                        {
                            if (criterionEntity != null && criterionEntity.eRace == ENTITY_RACE.human)
                            {
                                bResult = true;
                            }
                        }
                        else if (eParam0 == PARAM0.dwarf)
                        {
                            if (criterionEntity != null && criterionEntity.eRace == ENTITY_RACE.dwarf)
                            {
                                bResult = true;
                            }
                        }
                        else if (eParam0 == PARAM0.orc)
                        {
                            if (criterionEntity != null && criterionEntity.eRace == ENTITY_RACE.orc)
                            {
                                bResult = true;
                            }
                        }
                        else if (eParam0 == PARAM0.elf)
                        {
                            if (criterionEntity != null && criterionEntity.eRace == ENTITY_RACE.elf)
                            {
                                bResult = true;
                            }
                        }
                        else if (eParam0 == PARAM0.other)
                        {
                            if (criterionEntity != null && criterionEntity.eRace == ENTITY_RACE.other)
                            {
                                bResult = true;
                            }
                        }
                    }
                    else if (eName == NAME.type)
                    {
                        // Class checks accept either of two classes for the combined qualifiers
                        // (tankMelee, meleeRange, magicSupport) and exactly one class for the
                        // rest.
                        if (eParam0 == PARAM0.tankMelee)
                        {
                            if (criterionEntity != null && (criterionEntity.eClassType == ENTITY_CLASS_TYPE.tank || criterionEntity.eClassType == ENTITY_CLASS_TYPE.melee))
                            {
                                bResult = true;
                            }
                        }
                        else if (eParam0 == PARAM0.meleeRange)
                        {
                            if (criterionEntity != null && (criterionEntity.eClassType == ENTITY_CLASS_TYPE.melee || criterionEntity.eClassType == ENTITY_CLASS_TYPE.range))
                            {
                                bResult = true;
                            }
                        }
                        else if (eParam0 == PARAM0.magicSupport)
                        {
                            if (criterionEntity != null && (criterionEntity.eClassType == ENTITY_CLASS_TYPE.magic || criterionEntity.eClassType == ENTITY_CLASS_TYPE.support))
                            {
                                bResult = true;
                            }
                        }
                        else if (eParam0 == PARAM0.tank)
                        {
                            if (criterionEntity != null && criterionEntity.eClassType == ENTITY_CLASS_TYPE.tank)
                            {
                                bResult = true;
                            }
                        }
                        else if (eParam0 == PARAM0.magic)
                        {
                            if (criterionEntity != null && criterionEntity.eClassType == ENTITY_CLASS_TYPE.magic)
                            {
                                bResult = true;
                            }
                        }
                        else if (eParam0 == PARAM0.melee)
                        {
                            if (criterionEntity != null && criterionEntity.eClassType == ENTITY_CLASS_TYPE.melee)
                            {
                                bResult = true;
                            }
                        }
                        else if (eParam0 == PARAM0.range)
                        {
                            if (criterionEntity != null && criterionEntity.eClassType == ENTITY_CLASS_TYPE.range)
                            {
                                bResult = true;
                            }
                        }
                        else if (eParam0 == PARAM0.structure)
                        {
                            if (criterionEntity != null && criterionEntity.eClassType == ENTITY_CLASS_TYPE.structure)
                            {
                                bResult = true;
                            }
                        }
                        else if (eParam0 == PARAM0.support)
                        {
                            if (criterionEntity != null && criterionEntity.eClassType == ENTITY_CLASS_TYPE.support)
                            {
                                bResult = true;
                            }
                        }
                    }
                    else if (eName == NAME.ownCont)
                    {
                        // Passes if the subject carries a continuous skill with code param1 or one
                        // with code param2, so a single row can name two alternative effects.
                        if (eParam0 == PARAM0.code)
                        {
                            ContinuousSkillComponent component = null;

                            Entity entity = criterionObject as Entity;

                            if (entity != null)
                            {
                                component = entity.GetComponent(GameWorldObject.COMPONENT.SKILL_CONTINUOUSE) as ContinuousSkillComponent;
                            }
                            if (component != null)
                            {
                                if (component.FindContinuousSkill(param1) != null)
                                    bResult = true;
                                if (component.FindContinuousSkill(param2) != null)
                                    bResult = true;
                            }
                        }
                    }
                    else if (eName == NAME.ownContStackCnt)
                    {
                        if (eParam0 == PARAM0.code)
                        {
                            ContinuousSkillComponent component = null;

                            Entity entity = criterionObject as Entity;

                            if (entity != null)
                            {
                                component = entity.GetComponent(GameWorldObject.COMPONENT.SKILL_CONTINUOUSE) as ContinuousSkillComponent;
                            }
                            if (component != null)
                            {
                                // Only the skill found for code param1 is checked, and its stack
                                // count must equal param2 exactly. For example, param2 3 passes at
                                // three stacks but fails at four or when the skill is absent.
                                SkillContinuous skillCont = component.FindContinuousSkill(param1);
                                if (skillCont != null)
                                {
                                    if (skillCont.nStackCnt == param2)
                                        bResult = true;
                                }
                            }
                        }
                    }
                    else if (eName == NAME.checkRange)
                    {
                        // Range is measured from the subject's position to objTarget, whatever the
                        // criterion is, and param1 is passed to CheckMaxRange as the range. A null
                        // objTarget fails the check.
                        if (eParam0 == PARAM0.under)
                        {
                            if (criterionObject != null && objTarget != null)
                            {
                                Entity entity = criterionObject as Entity;
                                if (entity != null)
                                {
                                    if (GameWorldUtil.CheckMaxRange(entity.Position, objTarget, (int)param1))
                                        bResult = true;
                                }
                            }
                        }
                    }
                    else if (eName == NAME.inRangeAllies)
                    {
                        // Entity filter for the area count. The unit qualifier narrows it to UNIT,
                        // while hero or any other qualifier keeps COMMON_ALL.
                        ENTITY_TYPE eTargetEntityType = ENTITY_TYPE.COMMON_ALL; // PARAM_0 : "hero", "unit"

                        if (eParam0 == PARAM0.unit)
                            eTargetEntityType = ENTITY_TYPE.UNIT;

                        int nBetweenDistance = (int)param1;

                        Entity entity = criterionObject as Entity;
                        if (entity != null)
                        {
                            // Passes only when the area count around the subject within param1
                            // comes back as zero.
                            if (GameWorld.Get().GetEntityCountInArea(entity, true, eTargetEntityType, nBetweenDistance) == 0)
                            {
                                bResult = true;
                            }
                        }
                    }
                }
                break;
            // This branch is reached only when slot 2 held a SkillActive, so ActiveSkill is
            // non-null in these tests.
            case CRITERIA_DATA_TYPE.ACTIVE_SKILL:
                // Compares the active skill's attack type with the qualifier. atkType paired with
                // any qualifier other than normal, piercing or magical fails.
                if (eName == NAME.atkType)
                {
                    if (eParam0 == PARAM0.normal)
                    {
                        if (ActiveSkill.m_eAttackType == SkillActive.AttackType.normal)
                        {
                            bResult = true;
                        }
                    }
                    else if (eParam0 == PARAM0.piercing)
                    {
                        if (ActiveSkill.m_eAttackType == SkillActive.AttackType.piercing)
                        {
                            bResult = true;
                        }
                    }
                    else if (eParam0 == PARAM0.magical)
                    {
                        if (ActiveSkill.m_eAttackType == SkillActive.AttackType.magical)
                        {
                            bResult = true;
                        }
                    }
                }
                else if (eName == NAME.activeSkillType)
                {
                    if (eParam0 == PARAM0.code)
                    {
                        // Passes when the active skill's code equals param1.
                        if (ActiveSkill.lCode == param1)
                        {
                            bResult = true;
                        }
                    }
                }
                else if (eName == NAME.activeOwner) // ActiveSkill 시전주체의 특징을 검사
                {
                    if (eParam0 == PARAM0.skill)
                    {
                        // Passes when the active skill's own SkillInfo reports containing that
                        // skill's code through FindSkillCode.
                        if (ActiveSkill.skillInfo.FindSkillCode(ActiveSkill.lCode) == true)
                        {
                            bResult = true;
                        }
                    }
                }
                else
                {

                }

                break;
        }

        return bResult;
    }
}
