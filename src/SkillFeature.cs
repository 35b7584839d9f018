/*
 * Reads rows of the skill feature table to decide whether a feature is active and to adjust an
 * amount. CheckFeatureCondition requires every activation condition on the row to pass.
 * ApplySkillFeature changes the amount only when the feature's own category matches the ApplyType
 * the caller passes.
 */
using System;

public class SkillFeature
{
    public enum ApplyType
    {
        NONE,
        DAMAGE,
        HEAL,
        STAT
    }

    enum Type
    {
        increaseDamage = 0,
        enhance
    }

    enum Param0
    {
        none,
    }

    enum Param1
    {
        none,
    }

    public readonly long m_lParam2;
    public readonly long m_lParam3;

    /// <summary>
    /// Fails for a code missing from the table. A row with an empty condition list passes.
    /// </summary>
    public static bool CheckFeatureCondition(long lCode, GameWorldObject objCaster, GameWorldObject objTarget, GameWorldObject objCriterion, object[] listParam)
    {
        bool bResult = false;

        skillFeatureInfo skillFeatureInfo;

        if (TableManager.Get().m_SkillFeatureInfoTable.GetData(lCode, out skillFeatureInfo))
        {
            bResult = true;

            for (int i = 0; i < skillFeatureInfo.activeConditionCode.Count; i++)
            {
                if (!SkillCondition.CheckCondition((long)skillFeatureInfo.activeConditionCode[i], objCaster, objTarget, objCriterion, listParam))
                {
                    bResult = false;
                    break;
                }
            }
        }

        return bResult;
    }

    public static void ApplySkillFeature(ref int nAmount, long lCode, ApplyType eApplyType)
    {
        skillFeatureInfo skillFeatureInfo;

        if (TableManager.Get().m_SkillFeatureInfoTable.GetData(lCode, out skillFeatureInfo))
        {
            Type eType = (Type)UnityUtil.GetEnumTypeIndexByString<Type>(skillFeatureInfo.type);

            // increaseDamage counts as DAMAGE and enhance counts as STAT. No feature type maps to
            // HEAL, so a HEAL request leaves the amount unchanged.
            if (GetApplyType(eType) == eApplyType)
            {
                switch (eType)
                {
                    case Type.increaseDamage:
                        // param2 is added to the base ratio 100000. For example, param2 5000 gives
                        // ratio 105000 for GetMultipleRatio.
                        int ratio = 100000 + (int)skillFeatureInfo.param2;
                        nAmount = GameWorldUtil.GetMultipleRatio(nAmount, ratio);
                        break;

                    case Type.enhance:
                        switch(skillFeatureInfo.param0)
                        {
                            // A critical enhance replaces the amount with param2 outright; other
                            // param0 values leave the amount unchanged.
                            case "critical":
                                nAmount = (int)skillFeatureInfo.param2;
                                break;
                        }

                        break;
                }
            }
        }       
    }

    private static ApplyType GetApplyType(Type eType)
    {
        ApplyType eResult = ApplyType.NONE;

        switch (eType)
        {
            case Type.increaseDamage:
                eResult = ApplyType.DAMAGE;
                break;

            case Type.enhance:
                eResult = ApplyType.STAT;
                break;
        }

        return eResult;
    }
}
