/*
 * Shows a hero's passive skills so one can be chosen as the hero's talent, and sends a change
 * request for it. SetPassiveSkill must run first: it stores the hero, fills up to three skill
 * icons, and marks the skill matching the hero's talent code. The three Temper buttons each select
 * a passive skill by index and move the selection marker over its icon. They then show the Use
 * button when the chosen skill is already the talent, and the change button when it is not.
 * OnButton_ChangeTemper checks gold and elixir against table-driven costs before sending the
 * request.
 */
using UnityEngine;

public class UIPanel_ChangeTemper : UI_Panel
{
    public UITooltip_HeroSkillIcon[]  m_HeroTemperSkillIcon;
    public UILabel    m_Label_Enchant;
    public UILabel    m_Label_Desc;    
    public GameObject[] m_Object_Limit;
    public UILabel  m_Label_Gold;
    public UILabel  m_Label_Elixir;
    public GameObject m_Button_Use;
    public GameObject m_Object_Use;
    public GameObject m_Object_Select;
    public GameObject m_Object_ChangeButton;

    /// <summary>
    /// Set by SetPassiveSkill and read by every button handler. The Temper handlers call it before
    /// any null check, so SetPassiveSkill has to run before they do.
    /// </summary>
    private RecvHeroInfo m_HeroInfo;
    /// <summary>
    /// Holds either the skill matching the current talent or the one last picked with a Temper
    /// button. The change button acts on this skill.
    /// </summary>
    private skillInfo m_Select_Skill;

    private bool m_isInvalidateState;

    protected override void OnAwake()
    {
        UI.AddPanel(this);
        EnableFade(0.2f, 0.15f);
    }

    protected override void OnInvalidate()
    {
        m_isInvalidateState = true;

        if (IsVisible())
        {
            RefreshSetting();
        }
    }

    void OnEnable()
    {
        m_isInvalidateState = false;
        Invalidate();
    }

    void RefreshSetting()
    {
        if (m_isInvalidateState == false)
        {
            return;
        }

        
    }

    public void SetPassiveSkill( RecvHeroInfo heroInfo)
    {
        m_HeroInfo = heroInfo;
        m_Select_Skill = null;

        // The enchant label shows the hero's enchant count against a fixed maximum of 3.
        m_Label_Enchant.text = string.Format("한계돌파 {0}/{1}", m_HeroInfo.GetData_Enchant(), 3);

        // Limit markers are lit for indices below the enchant count. An enchant of 2 lights the
        // first two and hides the rest.
        for (int i = 0; i < m_Object_Limit.Length; i++)
        {
            if (i < m_HeroInfo.GetData_Enchant())
            {
                m_Object_Limit[i].SetActive(true);
            }
            else
            {
                m_Object_Limit[i].SetActive(false);
            }
        }

        // All markers and the Use button start hidden, so only the talent skill found below turns
        // the use marker on.
        m_Object_Select.SetActive(false);
        m_Object_Use.SetActive(false);
        m_Button_Use.SetActive(false);

        if (m_HeroInfo != null)
        {
            // The icon array is indexed by passive-skill position, so it needs at least as many
            // entries as the hero has passive skills.
            for (int i = 0; i < m_HeroInfo.GetListPassiveSkill().Count; i++ )
            {
                skillInfo skillData = m_HeroInfo.GetPassiveSkill(i);
                m_HeroTemperSkillIcon[i].SetData(skillData, (int)CommonDefine.UI.SkillState.Enchant_State);

                // The skill whose code equals the hero's talent code is preselected, and the use
                // marker is moved onto its icon.
                if (m_HeroInfo.m_TalentCode.Equals(skillData.code))
                {
                    m_Select_Skill = skillData;
                    LanguageString langStr = LocalizationManager.Instance.GetTextAllValue(m_Select_Skill.code, LanguageDefine.Type.Skill);
                    m_Label_Desc.text = langStr.desc;

                    m_Object_Use.SetActive(true);
                    m_Object_Use.transform.localPosition = m_HeroTemperSkillIcon[i].transform.localPosition;
                }
            }
        }

        if (m_Select_Skill == null)
        {
            // With no matching talent, a fixed message replaces the description and the change
            // button is hidden.
            m_Label_Desc.text = "선택된 특성이 없습니다.";            
            m_Object_ChangeButton.SetActive(false);
        }
        else
        {
            // Selection here comes only from the talent match, so this test holds and the Use
            // button is shown.
            if (m_HeroInfo.m_TalentCode.Equals(m_Select_Skill.code))
            {
                m_Button_Use.SetActive(true);
                m_Object_ChangeButton.SetActive(false);
            }
            else
            {
                m_Button_Use.SetActive(false);
                m_Object_ChangeButton.SetActive(true);
            }
        }
    }

    public void OnButton_Temper_1()
    {
        // Selecting the first passive skill updates the description and moves the selection
        // marker. The buttons then follow whether this skill is already the talent.
        m_Select_Skill = m_HeroInfo.GetPassiveSkill(0);
        LanguageString langStr = LocalizationManager.Instance.GetTextAllValue(m_Select_Skill.code, LanguageDefine.Type.Skill);
        m_Label_Desc.text = langStr.desc;

        m_Object_Select.SetActive(true);
        m_Object_Select.transform.localPosition = m_HeroTemperSkillIcon[0].transform.localPosition;

        if (m_HeroInfo.m_TalentCode.Equals(m_Select_Skill.code))
        {
            m_Button_Use.SetActive(true);
            m_Object_ChangeButton.SetActive(false);
        }
        else
        {
            m_Button_Use.SetActive(false);
            m_Object_ChangeButton.SetActive(true);
        }
    }

    public void OnButton_Temper_2()
    {
        // Same as the first Temper button, for the second passive skill and icon.
        m_Select_Skill = m_HeroInfo.GetPassiveSkill(1);
        LanguageString langStr = LocalizationManager.Instance.GetTextAllValue(m_Select_Skill.code, LanguageDefine.Type.Skill);
        m_Label_Desc.text = langStr.desc;

        m_Object_Select.SetActive(true);
        m_Object_Select.transform.localPosition = m_HeroTemperSkillIcon[1].transform.localPosition;

        if (m_HeroInfo.m_TalentCode.Equals(m_Select_Skill.code))
        {
            m_Button_Use.SetActive(true);
            m_Object_ChangeButton.SetActive(false);
        }
        else
        {
            m_Button_Use.SetActive(false);
            m_Object_ChangeButton.SetActive(true);
        }
    }

    public void OnButton_Temper_3()
    {
        // Same as the first Temper button, for the third passive skill and icon.
        m_Select_Skill = m_HeroInfo.GetPassiveSkill(2);
        LanguageString langStr = LocalizationManager.Instance.GetTextAllValue(m_Select_Skill.code, LanguageDefine.Type.Skill);
        m_Label_Desc.text = langStr.desc;

        m_Object_Select.SetActive(true);
        m_Object_Select.transform.localPosition = m_HeroTemperSkillIcon[2].transform.localPosition;

        if (m_HeroInfo.m_TalentCode.Equals(m_Select_Skill.code))
        {
            m_Button_Use.SetActive(true);
            m_Object_ChangeButton.SetActive(false);
        }
        else
        {
            m_Button_Use.SetActive(false);
            m_Object_ChangeButton.SetActive(true);
        }
    }

    public void OnButton_ChangeTemper()
    {
        if (m_HeroInfo == null)
            return;

        if (m_Select_Skill == null)
            return;


        // Both costs default to 500 and are replaced by the param of common table entries 31 and
        // 32 when those entries exist.
        int nCostGold = 500;
        int nCostElixir = 500;
        commonInfo gold;
        TableManager.Get().m_CommonInfoTable.GetData(31, out gold);
        if (gold != null)
        {
            nCostGold = (int)gold.param;
        }

        commonInfo elixir;
        TableManager.Get().m_CommonInfoTable.GetData(32, out elixir);
        if (elixir != null)
        {
            nCostElixir = (int)elixir.param;
        }

        // Gold is checked before elixir, so a player short of both sees only the gold notice, and
        // nothing is sent.
        if (DataManager.Instance.m_RecvUserData.m_nGold < nCostGold)
        {
            UI.OpenToastNotice(20045);
            return;
        }

        if (DataManager.Instance.m_RecvUserData.m_nElixir < nCostElixir)
        {
            UI.OpenToastNotice(20069);
            return;
        }

        long heroCode = m_HeroInfo.m_nCode;
        long skillCode = m_Select_Skill.code;
        // The request carries only the hero code and the selected skill code. The panel's display
        // is not changed here.
        WebPacketManager.Instance.Send_Packet_Hero_SetTalent(heroCode, skillCode);
    }
}
