/*
 * Fills a hero detail tooltip from one RecvHeroInfo. It sets the name, class and race labels and
 * icons, base stats with equipment bonuses, attack range, story text, and which equipment slot
 * icons are shown.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class UIPanel_Tooltip_Hero : UI_Panel
{
    public UILabel m_Label_Name;

    public UILabel m_Label_Type;
    public UILabel m_Label_Racial;

    public UILabel m_Label_MaxHP;
    public UILabel m_Label_MoveSpeed;
    public UILabel m_Label_AttackSpeed;
    public UILabel m_Label_ContinuityAttack;
    public UILabel m_Label_CriticalHit_1;
    public UILabel m_Label_CriticalHit_2;
    public UILabel m_Label_Evasion;
    public UILabel m_Label_Time;

    public UILabel m_Label_Range;

    public UILabel m_Label_MaxHP_Plus;
    public UILabel m_Label_MoveSpeed_Plus;
    public UILabel m_Label_AttackSpeed_Plus;
    public UILabel m_Label_ContinuityAttack_Plus;
    public UILabel m_Label_CriticalHit_1_Plus;
    public UILabel m_Label_CriticalHit_2_Plus;
    public UILabel m_Label_Evasion_Plus;
    public UILabel m_Label_Time_Plus;

    public UISprite m_Sprite_Racial_Icon;
    public UISprite m_Sprite_Type_Icon;

    public UILabel m_Label_Story;
    public UISprite m_EnableEquip_Weapon;
    public UISprite m_EnableEquip_Armor;
    public UISprite m_EnableEquip_Ring;
    public UISprite m_EnableEquip_Acce;

    protected override void OnAwake()
    {
        UI.AddPanel(this);
        EnableFade(0.2f, 0.15f);
    }

    public void SetData(RecvHeroInfo m_HeroInfo)
    {
        m_Label_Name.text = m_HeroInfo.GetData_FullName();

        m_Label_Type.text = CommonDefine.UI.Hero.GetJobClass_Name(m_HeroInfo.GetData_Type());
        m_Label_Racial.text = CommonDefine.UI.Hero.GetRacial_Name(m_HeroInfo.GetData_Race());

        // Speed ratios start at 100000 and add the equipment total; for example, a total of 5000
        // gives 105000, which is passed to GameWorldUtil.GetMultipleRatio with the base speed. The
        // Plus labels for both speeds and deploy time are hard-coded to +0.
        int moveSpeedPercent = 100000 + m_HeroInfo.GetEquipTotal_MoveSpeed();
        int atkSpeedPercent = 100000 + m_HeroInfo.GetEquipTotal_AtkSpeed();

        int moveSpeed_Buff = GameWorldUtil.GetMultipleRatio(m_HeroInfo.GetData_MoveSpeed(), moveSpeedPercent);
        int atkSpeed_Buff = GameWorldUtil.GetMultipleRatio(m_HeroInfo.GetData_AttackSpeed(), atkSpeedPercent);

        m_Label_MaxHP.text = string.Format("{0}", m_HeroInfo.GetData_HP());
        m_Label_MoveSpeed.text = string.Format("{0}", moveSpeed_Buff);
        m_Label_AttackSpeed.text = string.Format("{0}", atkSpeed_Buff);
        // Chance values are scaled by 0.001, and 0.05 is added before rounding to one decimal,
        // which pushes the result up. For example, 12340 becomes 12.34 + 0.05 = 12.39 and shows as
        // 12.4, where plain rounding would give 12.3. Evasion and all the Plus labels use the same
        // steps, and both evasion labels omit the percent sign.
        m_Label_ContinuityAttack.text = string.Format("{0:F1}%", System.Math.Round((m_HeroInfo.GetData_MultiAttackChance() * .001f) + 0.05f, 1));
        m_Label_CriticalHit_1.text = string.Format("{0:F1}%", System.Math.Round((m_HeroInfo.GetData_CritialChance() * .001f) + 0.05f, 1));
        m_Label_CriticalHit_2.text = string.Format("{0:F1}%", System.Math.Round((m_HeroInfo.GetData_CritialMod() * .001f)+ 0.05f, 1));
        m_Label_Evasion.text = string.Format("{0:F1}", System.Math.Round((m_HeroInfo.GetData_DodgeChance() * .001f) + 0.05f, 1));

        m_Label_Time.text = string.Format("{0}s", m_HeroInfo.GetData_DeployTime());

        // The HP bonus adds the flat and percent equipment totals together as plain numbers.
        m_Label_MaxHP_Plus.text = string.Format("+{0}", m_HeroInfo.GetEquipTotal_HP() + m_HeroInfo.GetEquipTotal_HPPercent());
        m_Label_MoveSpeed_Plus.text = string.Format("+{0}", 0);
        m_Label_AttackSpeed_Plus.text = string.Format("+{0}", 0);
        m_Label_ContinuityAttack_Plus.text = string.Format("+{0:F1}%", System.Math.Round((m_HeroInfo.GetEquipTotal_MultiAtkChance() * .001f) + 0.05f, 1));
        m_Label_CriticalHit_1_Plus.text = string.Format("+{0:F1}%", System.Math.Round((m_HeroInfo.GetEquipTotal_CriChance() * .001f) + 0.05f, 1));
        m_Label_CriticalHit_2_Plus.text = string.Format("+{0:F1}%", System.Math.Round((m_HeroInfo.GetEquipTotal_CriMod() * .001f) + 0.05f, 1));
        m_Label_Evasion_Plus.text = string.Format("+{0:F1}", System.Math.Round((m_HeroInfo.GetEquipTotal_DodgeChance() * .001f) + 0.05f, 1));

        m_Label_Time_Plus.text = string.Format("+{0}s", 0);

        m_Label_Range.text = string.Format("{0} ~ {1}", m_HeroInfo.GetData_MinAttackRange(), m_HeroInfo.GetData_MaxAttackRange());

        m_Sprite_Type_Icon.spriteName = CommonDefine.UI.Hero.GetJobClass_Icon(m_HeroInfo.GetData_Type());
        m_Sprite_Racial_Icon.spriteName = CommonDefine.UI.Hero.GetRacial_Icon(m_HeroInfo.GetData_Race());

        // Only the description part of the localized hero text is used; the name comes from
        // GetData_FullName.
        LanguageString desc = LocalizationManager.Instance.GetTextAllValue(m_HeroInfo.m_nCode, LanguageDefine.Type.Hero);
        m_Label_Story.text = desc.desc;

        // Ring and accessory icons are always shown. Weapon and armor start hidden and appear only
        // when the hero's allowed list is non-empty, and the first entry alone picks the sprite.
        m_EnableEquip_Weapon.gameObject.SetActive(false);
        m_EnableEquip_Armor.gameObject.SetActive(false);
        m_EnableEquip_Ring.gameObject.SetActive(true);
        m_EnableEquip_Acce.gameObject.SetActive(true);

        System.Collections.Generic.List<string> enableWeapon = m_HeroInfo.GetData_EnableWeapon();
        if (enableWeapon.Count > 0)
        {
            m_EnableEquip_Weapon.gameObject.SetActive(true);
            m_EnableEquip_Weapon.spriteName = CommonDefine.Equip.GetItemType_SpriteName(enableWeapon[0]);
        }

        System.Collections.Generic.List<string> enableArmor = m_HeroInfo.GetData_EnableArmor();
        if (enableArmor.Count > 0)
        {
            m_EnableEquip_Armor.gameObject.SetActive(true);
            m_EnableEquip_Armor.spriteName = CommonDefine.Equip.GetItemType_SpriteName(enableArmor[0]);
        }
    }
}
