/*
 * Builds an attendance reward panel from the attendance record held by DataManager and the
 * attendance tables in TableManager. SetData is the entry point: with a record it fills the title,
 * message, reward grid and a separate final-reward block, and without one it hides itself and may
 * open the season start panel. SetList collects every reward row whose baseEventCode matches the
 * record's code. Each row goes into the grid except the last, which drives the final block. The
 * grade and season flag passed to SetData are kept so OnButton_Next can run the same check again.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIPanel_Attendance : UI_Panel
{
    public UIReuseGrid m_Grid_Attend;
    public UIPanel m_ScrollView;

    public UILabel m_Label_Title;
    public UILabel m_Label_Message;

    public GameObject m_Group_Final_Check;
    public UITexture m_Texture_Final_Icon;
    public UILabel m_Label_Final_Title;
    public UILabel m_Label_Final_Text;

    public UISprite m_Sprite_HeroIcon;
    public UILabel m_Hero_Count;

    public GameObject m_Group_Item;
    public GameObject m_Group_Hero;

    public TweenAlpha m_Tween_Alpha;
    public TweenScale m_Tween_Scale;
    
    /// <summary>
    /// Set by OnInvalidate and cleared by OnEnable, so RefreshSetting only passes its guard after
    /// an invalidation has happened since the panel was enabled.
    /// </summary>
    private bool m_isInvalidateState;

    /// <summary>
    /// Stored by SetData so that OnButton_Next, and the season start panel opened later, receive
    /// the same grade and season flag.
    /// </summary>
    private int m_nNewSSGrade;
    private bool m_SeasonStart;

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
        // The flag is cleared before Invalidate so that only a fresh OnInvalidate can set it
        // again.
        m_isInvalidateState = false;
        Invalidate();
    }

    public void RefreshSetting()
    {
        // Nothing runs past this check unless OnInvalidate set the flag.
        if (m_isInvalidateState == false)
        {
            return;
        }


    }

    public void SetData(int nNewssGrade, bool seasonStart)
    {
        m_nNewSSGrade = nNewssGrade;
        m_SeasonStart = seasonStart;

        // A null record means there is no attendance to show. The panel then hides, and only a
        // positive grade opens the season start panel.
        RecvAttendanceInfo recvAttendanceInfo = DataManager.Instance.m_RecvAttendanceData.GetData();
        if (recvAttendanceInfo != null)
        {
            SetList(recvAttendanceInfo);
        }
        else
        {
            SetVisible(false);
            if(m_nNewSSGrade > 0)
            {                
                // The grade and flag are handed to the season start panel in the visibility
                // callback, and only if that panel exists.
                UI.SetVisiblePanel<UIPanel_Season_Start>(true,
                (panel) =>
                {
                    if (panel != null)
                    {
                        panel.SetData(m_nNewSSGrade, m_SeasonStart);
                    }
                }
                );
            }
            
        }
    }

    public void ResetPos()
    {
        if (m_ScrollView == null)
            return;

        // The SpringPanel strength is zeroed before the position is reset, so the spring does not
        // pull the panel away from the origin.
        SpringPanel springPanel = m_ScrollView.GetComponent<SpringPanel>();
        if (springPanel != null)
        {
            springPanel.strength = 0.0f;
        }

        // The transform position and the clip offset are both zeroed, so the content and its
        // clipping window start at the same origin.
        m_ScrollView.transform.localPosition = new Vector3(0, 0, 0);
        m_ScrollView.clipOffset = new Vector2(0, 0);
    }

    private void SetList(RecvAttendanceInfo attendInfo)
    {
        ResetPos();

        // Old cells are removed first, so calling SetData again rebuilds the grid instead of
        // adding to it.
        m_Grid_Attend.ClearItem();

        attendanceInfo attend = null;
        int nCount = 0;
        attendanceRewardInfo attendanceLastRewardInfo = null;
        List <attendanceRewardInfo> list = new List<attendanceRewardInfo>();
        if (TableManager.Get().m_attendanceInfoTable.GetData(attendInfo.m_nCode, out attend))
        {
            m_Label_Title.text = LocalizationManager.Instance.GetTextValue(attend.langCode1, LanguageDefine.Type.Common, LanguageDefine.StringType.name);
            m_Label_Message.text = LocalizationManager.Instance.GetTextValue(attend.langCode2, LanguageDefine.Type.Common, LanguageDefine.StringType.name);

            // Matching rows are kept in dataMap enumeration order, and the last match becomes the
            // final reward. For example, rows with codes 101, 102 and 103 put 103 in the final
            // block.
            foreach(var pair in TableManager.Get().m_attendanceRewardInfoTable.dataMap)
            {
                if(pair.Value.baseEventCode == attendInfo.m_nCode)
                {
                    list.Add(pair.Value);
                    nCount++;
                    attendanceLastRewardInfo = pair.Value;
                }
            }

            if(attendanceLastRewardInfo != null)
            {
                // The final-check mark and its tween appear once the record's reward code has
                // reached the last reward's code. A reward code equal to that code counts as
                // reached.
                if (attendanceLastRewardInfo.code <= attendInfo.m_nRewardCode)
                {
                    m_Group_Final_Check.SetActive(true);
                    SetAnimation();
                }
                else
                {
                    m_Group_Final_Check.SetActive(false);
                }

                m_Label_Final_Title.text = string.Format(LocalizationManager.Instance.GetTextValue(9030000, LanguageDefine.Type.Common, LanguageDefine.StringType.name), attend.count);
                string rewardStr = string.Empty;
                // Each reward becomes a localized item name followed by its count, with a newline
                // only between entries. Two rewards give "NameA 10\nNameB 5".
                for (int i = 0; i < attendanceLastRewardInfo.reward.Count; i++)
                {
                    rewardStr += string.Format("{0} {1}",LocalizationManager.Instance.GetTextValue(attendanceLastRewardInfo.reward[i].lValue, LanguageDefine.Type.Item, LanguageDefine.StringType.name),attendanceLastRewardInfo.reward[i].nValue);

                    if (attendanceLastRewardInfo.reward.Count > i + 1)
                    {
                        rewardStr += "\n";
                    }
                }

                m_Label_Final_Text.text = rewardStr;
                int value;
                // Only the first decimal digit of the first reward's lValue is read. A 6 selects
                // the hero group, and any other digit selects the item icon group.
                value = System.Convert.ToInt32(attendanceLastRewardInfo.reward[0].lValue.ToString().Substring(0, 1));
                if (value.Equals(6))
                {
                    m_Group_Hero.SetActive(true);
                    m_Group_Item.SetActive(false);

                    long heroToken;
                    // The hero icon sprite comes from a lookup chain: token, then hero table, then
                    // model table. If either lookup fails, the sprite keeps its previous name.
                    heroToken = CommonDefine.UI.Item.ConvertTokenToHero(attendanceLastRewardInfo.reward[0].lValue.ToString());
                    heroInfo heroData = null;
                    if (TableManager.Get().m_HeroInfoTable.GetData(heroToken, out heroData))
                    {
                        modelInfo modelData = null;
                        if (TableManager.Get().m_ModelInfoTable.GetData(heroData.modelCode, out modelData))
                        {
                            m_Sprite_HeroIcon.spriteName = modelData.modelCodeName;
                        }
                    }

                    m_Hero_Count.text = string.Format("x{0}", attendanceLastRewardInfo.reward[0].nValue);

                }
                else
                {
                    m_Group_Hero.SetActive(false);
                    m_Group_Item.SetActive(true);

                    string iconTexName;
                    iconTexName = CommonDefine.UI.GeAttendceItemIconName((int)attendanceLastRewardInfo.reward[0].lValue, attendanceLastRewardInfo.reward[0].nValue);
                    // With asset bundles the icon is assigned later, in the load callback.
                    // Otherwise it is loaded at once from Resources under the "Texture/Texture/"
                    // prefix.
                    if (ResourceManager.Get().m_UseAssetBundle)
                    {
                        if (m_Texture_Final_Icon != null)
                        {
                            
                            AssetBundleManager.LoadTexture(iconTexName,
                                (tex) => {
                                    m_Texture_Final_Icon.mainTexture = tex;
                                }
                                );
                        }
                    }
                    else
                    {
                        if (m_Texture_Final_Icon != null)
                        {
                            iconTexName = string.Format("Texture/Texture/{0}", iconTexName);

                            Texture tex = Resources.Load(iconTexName) as Texture;
                            m_Texture_Final_Icon.mainTexture = tex;
                        }
                    }
                }

            }
        }
        
        // The loop stops one short of list.Count, so the final reward is shown only in the final
        // block. With five matches the grid gets four cells.
        for (int i = 0; i < list.Count-1; i++)
        {
            int state = 0;
            // Cell state compares each code with the record's reward code. Below gives 1, equal
            // gives 2, and above gives 0. With reward code 5 and codes 3, 5 and 7, the states are
            // 1, 2 and 0.
            if (list[i].code < attendInfo.m_nRewardCode)
            {
                state = 1;
            }
            else if (list[i].code == attendInfo.m_nRewardCode)
            {
                state = 2;
            }
            UIListItem_AttendanceCellData item = new UIListItem_AttendanceCellData(i, list[i], state);
            m_Grid_Attend.AddItem(item);
        }

        m_Grid_Attend.UpdateAllCellData();

        // The grid is scrolled only when more than six rewards matched. It receives the current
        // order minus one, so an order of 8 passes 7.
        if (nCount > 6 && attend != null)
        {
            m_Grid_Attend.SetPostion(attendInfo.m_nCurrentOrder-1);
        }

    }

    /// <summary>
    /// The final mark fades from 0 to 1 over 0.3 seconds while shrinking from double size to normal
    /// over 0.8 seconds. Each tween is reset first so it replays from the start.
    /// </summary>
    private void SetAnimation()
    {
        m_Tween_Alpha.enabled = true;
        m_Tween_Alpha.delay = 0f;
        m_Tween_Alpha.from = 0f;
        m_Tween_Alpha.to = 1f;
        m_Tween_Alpha.duration = 0.3f;

        m_Tween_Alpha.ResetToBeginning();
        m_Tween_Alpha.Play(true);

        m_Tween_Scale.enabled = true;
        m_Tween_Scale.delay = 0f;
        m_Tween_Scale.from = new Vector3(2f, 2f, 2f);
        m_Tween_Scale.to = Vector3.one;
        m_Tween_Scale.duration = 0.8f;

        m_Tween_Scale.ResetToBeginning();
        m_Tween_Scale.Play(true);
    }

    public void OnButton_Next()
    {
        SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_Cancel);
        // SetData is run again with the stored grade and flag, which re-reads the attendance
        // record and either rebuilds the list or hides the panel.
        SetData(m_nNewSSGrade, m_SeasonStart);
    }
}
