/*
 * Common base of passive, active and continuous skills: each reports its kind through GetSkillType
 * and runs through the same Execute signature.
 */
using System;
using UnityEngine;

public abstract class SkillExecutable
{
    public enum Type
    {
        Passive = 0,
        Active,
        Continuous,
    }
    protected SkillInfo m_SkillInfo;
    public long lCode;

    public abstract SkillExecutable.Type GetSkillType();

    public abstract void Execute(GameWorldObject objCaster, GameWorldObject objTarget, GameWorldObject objCriterion, int nStackCount, object[] listParam, SkillContinuous parent);
}
