/*
 * Shows the current user's picture, nation flag, name, PVP win points and PVP grade badge, with
 * buttons that open the name, profile and nation change panels. OnEnable calls Invalidate, and
 * OnInvalidate redraws only while the panel is visible; Refresh lets other code force a redraw.
 */
using UnityEngine;

public class UIPanel_UserInfoChange : UI_Panel 
{
    public UISprite m_Sprite_Picture;
    public UISprite m_Sprite_Nation;
    public UILabel m_Label_Name;
    public UITexture m_Texture_PVPGrade;
    public UILabel m_Label_PVPGrade;

    private bool m_isInvalidateState = false;
    
    protected override void OnAwake()
    {
        UI.AddPanel(this);

        EnableFade( 0.0f , 0.15f);
    }

    protected override void OnInvalidate()
    {
        m_isInvalidateState = true;

        if(IsVisible() == true)
        {
            RefreshSetting();
        }
    }
    
    void OnEnable()
    {
        m_isInvalidateState = false;

        Invalidate();
    }

    public void RefreshSetting()
    {
        m_Sprite_Picture.spriteName = CommonDefine.UI.GetPictureName(DataManager.Instance.m_RecvUserData.m_nIconNumber);
        m_Sprite_Nation.spriteName = CommonDefine.UI.GetNationName(DataManager.Instance.m_RecvUserData.m_nIconNation);
        m_Label_Name.text = DataManager.Instance.m_RecvUserData.m_strUserName;

        int grade = DataManager.Instance.m_RecvPvpInfo.m_nGrade; // PVP 등급 set
        if (m_Label_PVPGrade != null)
        {
            // This label shows the user's win points, not the grade number.
            m_Label_PVPGrade.text = DataManager.Instance.m_RecvUserData.m_nWinPoint.ToString();
        }

        if (ResourceManager.Get().m_UseAssetBundle)
        {
            // The badge texture name adds one to the grade, so grade 0 loads Challenge_Class_1.
            string textureName = string.Format("Challenge_Class_{0}", grade + 1);
            // The texture is assigned whenever the asset bundle callback fires, which can be after
            // this method returns.
            AssetBundleManager.LoadTexture(textureName, delegate (Texture tex)
            {
                m_Texture_PVPGrade.mainTexture = tex;
            });
        }
        else
        {
            string textureName = string.Format("Texture/Texture/Challenge_Class_{0}", grade + 1);
            // Without asset bundles the texture is loaded at once from the Resources path; if
            // nothing is found there, the cast leaves null.
            Texture gradeTexture = Resources.Load(textureName) as Texture;
            m_Texture_PVPGrade.mainTexture = gradeTexture;
        }

    }

    public void Refresh()
    {
        RefreshSetting();
    }

    public void OnButon_ChangeName()
    {
        UI.SetVisiblePanel<UIPanel_SetUserName>(true);
    }

    public void OnButton_ChangeProfile()
    {
        UI.SetVisiblePanel<UIPanel_UserProfileChange>(true);
    }

    public void OnButton_ChangeNation()
    {
        UI.SetVisiblePanel<UIPanel_UserInfoWorld>(true);
    }
}
