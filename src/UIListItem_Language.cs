/*
 * Renders one language choice in a reusable list. The label text comes from a common text code
 * built from the language enum, and the background is blue for the language in use and gray
 * otherwise. Picking another language asks for confirmation, then stores the choice and reloads
 * the login scene.
 */
using UnityEngine;

public class UIListItem_Language : UIReuseScrollViewCell
{
    public UISprite m_Sprite_BG;
    public UILabel m_Label_Language;

    private UIListItem_LanguageCellData m_Info = null;

    public override void UpdateData(IReuseCellData CellData)
    {
        m_Info = CellData as UIListItem_LanguageCellData;
        if (m_Info == null)
            return;

        // The text code is 30000 plus the SystemLanguage value; for example, an enum value of 10
        // reads text 30010.
        int code = 30000 + (int)m_Info.m_Language;

        m_Label_Language.text = LocalizationManager.Instance.GetTextValue(code, LanguageDefine.Type.Common, LanguageDefine.StringType.name);

        if (m_Info.m_Use)
        {
            m_Sprite_BG.spriteName = "Common_Btn_Blue";
        }
        else
        {
            m_Sprite_BG.spriteName = "Common_Btn_Gray";
        }
    }
    
    public void OnButton_Select()
    {
        if (m_Info != null)
        {
            // Picking the language already set does nothing and shows no dialog.
            if (OptionManager.Language.Equals((int)m_Info.m_Language))
                return;

            int code = 30000 + (int)m_Info.m_Language;
            string Message = string.Format(LocalizationManager.Instance.GetTextValue(20085, LanguageDefine.Type.Common, LanguageDefine.StringType.name)
                , LocalizationManager.Instance.GetTextValue(code, LanguageDefine.Type.Common, LanguageDefine.StringType.name));
            UI.OpenMessageBox(10000, Message, false, true, false, (bool state) =>
            {
                // Only a confirmed dialog saves the language and reloads the login scene;
                // cancelling leaves the option unchanged.
                if (state)
                {
                    OptionManager.Language = (int)m_Info.m_Language;
                    GameSceneManager.Instance.LoadScene("SceneLogin");
                }
            });
        }
    }
}

public class UIListItem_LanguageCellData : IReuseCellData
{
    public int m_Index;
    public bool m_Use;
    public SystemLanguage m_Language;

    public UIListItem_LanguageCellData(int index, SystemLanguage language, bool use)
    {
        m_Index = index;
        m_Language = language;
        m_Use = use;
    }

    public int Index
    {
        get
        {
            return m_Index;
        }
        set
        {
            m_Index = value;
        }
    }
}
