/*
 * Shows a season start or season end notice for a PvP grade: the text, a grade icon and an effect.
 * SetData fills the panel, stops the background music, plays a sound and records the time.
 * OnButtonClose uses that time to ignore close requests for the first two seconds. Once a close is
 * accepted, it restarts the lobby music.
 */
using UnityEngine;

public class UIPanel_Season_Start : UI_Panel
{
    public UILabel m_labelTitle;
    public UILabel m_labelTitle2;
    public UILabel m_labelContent;
    public UILabel m_labelTouch;
    public UITexture m_texIcon;

    bool m_isInvalidateState = false;
    protected override void OnAwake()
    {
        UI.AddPanel(this);

        EnableFade(0.20f, 0.15f);
    }

    void OnEnable()
    {
        m_isInvalidateState = false;
        Invalidate();
    }

    protected override void OnInvalidate()
    {
        m_isInvalidateState = true;
    }

    /// <summary>
    /// Time.time from the last SetData call; OnButtonClose measures the close delay from it.
    /// </summary>
    float time;
    public override void OnButtonClose()
    {
        // Close requests within two seconds of SetData are ignored. For example, with SetData at
        // 10.0, a press at 11.5 does nothing, while a press at 12.5 closes the panel and restarts
        // the lobby music.
        if (Mathf.Abs(Time.time - time) > 2f)
        {
            base.OnButtonClose();
            SoundManager.Get().PlayBGM(SSGBGMType.Lobby);
        }
    }

    public void SetData(int nGrade, bool seasonStart)
    {
        if (seasonStart) {
            m_labelTitle.text = LocalizationManager.Instance.GetTextValue(21302) ;
            m_labelTitle2.text = LocalizationManager.Instance.GetTextValue(21302) ;
            m_labelContent.text = string.Format(LocalizationManager.Instance.GetTextValue(21303), CommonDefine.UI.GetPVPRankingGrade(nGrade +1 ));
        } else {
            m_labelTitle.text = LocalizationManager.Instance.GetTextValue(21300) ;
            m_labelTitle2.text = LocalizationManager.Instance.GetTextValue(21300) ;
            m_labelContent.text = string.Format(LocalizationManager.Instance.GetTextValue(21301), CommonDefine.UI.GetPVPRankingGrade(nGrade +1 ));
        }

        // The labels above were formatted before this clamp, so they use the raw grade. The icon
        // suffix, nGrade + 1, always falls in 2 to 11. For example, a grade of 0 clamps to 1 and
        // loads Challenge_Class_2.
        if(nGrade < 1) {
            nGrade = 1;
        } 
        else if(nGrade> 10) {
            nGrade = 10;
        }

        // With asset bundles the texture arrives through the load callback; otherwise it is read
        // at once from Resources under Texture/Texture.
        if(ResourceManager.Get().m_UseAssetBundle)
        {
            string strPath = string.Format("Challenge_Class_{0}", nGrade + 1 );
            AssetBundleManager.LoadTexture(strPath, (tex) =>{
                m_texIcon.mainTexture = tex;
                m_texIcon.mainTexture = tex;
            } );
        }
        else
        {
            string path = string.Format("Texture/Texture/Challenge_Class_{0}", nGrade + 1 );
            Texture tex = Resources.Load(path) as Texture;
            m_texIcon.mainTexture = tex;
            m_texIcon.mainTexture = tex;
        }       

        m_labelTouch.text = LocalizationManager.Instance.GetTextValue (9910104);
        if(UIEffPlayerManager.Get() != null)
            UIEffPlayerManager.Get().play("뉴시즌시작");

        time = Time.time;

        // The background music stays stopped until an accepted close plays the lobby music again.
        SoundManager.Get().StopBGM();
        SoundManager.Get().PlayEffect(ZALRANEXEffectType.Sound_Common_UI_leaguePromotion);
    }


}
