/*
 * Plays the pre-battle versus sequence once PvP opponents are known. Enabling the panel hides
 * every element and calls Invalidate, whose handler fills in the player's name, rank and three
 * deck heroes, then the enemy's, sliding each trio in with staggered delays. SetEnemyInfo starts
 * the VS fade, whose finish callback slides both trios out and, one second later, closes the panel
 * and loads the gameplay scene. From enable to scene load this takes about 2.5 s: a 1 s fade
 * delay, a 0.5 s fade and a 1 s wait.
 */
using UnityEngine;
using System.Collections;


public class UIPanel_PVPBattleSearch : UI_Panel
{
    public UILabel m_Label_UserName;
    public UILabel m_Label_UserRank;
    public UILabel m_Label_EnemyName;
    public UILabel m_Label_EnemyRank;
    public UILabel m_Label_Time;

    public GameObject m_Object_Find;

    public GameObject m_Object_VS;

    public GameObject m_Object_Player;
    public GameObject m_Object_Enemy;

    public UIPVPBattleSearch_Hero m_Object_UserHero_1;
    public UIPVPBattleSearch_Hero m_Object_UserHero_2;
    public UIPVPBattleSearch_Hero m_Object_UserHero_3;

    public UIPVPBattleSearch_Hero m_Object_EnemyHero_1;
    public UIPVPBattleSearch_Hero m_Object_EnemyHero_2;
    public UIPVPBattleSearch_Hero m_Object_EnemyHero_3;

    public UITexture m_Texture_User_ClassIcon;
    public UITexture m_Texture_Enemy_ClassIcon;

    public UISprite m_Sprite_Cancel;

    public TweenAlpha m_TweenAlpha_VS;

    private bool m_isInvalidateState = false;
    

    protected override void OnAwake()
    {
        UI.AddPanel(this);

        this.EnableFade(0.2f, 0.15f);
    }



    /// <summary>
    /// Hides every element first so that a reused panel replays the entry animation from a blank
    /// state.
    /// </summary>
    private void OnEnable()
    {
        m_Object_UserHero_1.gameObject.SetActive(false);
        m_Object_UserHero_2.gameObject.SetActive(false);
        m_Object_UserHero_3.gameObject.SetActive(false);
        m_Object_EnemyHero_1.gameObject.SetActive(false);
        m_Object_EnemyHero_2.gameObject.SetActive(false);
        m_Object_EnemyHero_3.gameObject.SetActive(false);

        m_Object_Find.SetActive(false);

        m_Object_VS.SetActive(false);

        m_Object_Player.SetActive(false);
        m_Object_Enemy.SetActive(false);

        m_isInvalidateState = false;

        Invalidate();
    }

    protected override void OnInvalidate()
    {
        m_isInvalidateState = true;

        SetUserInfo();
    }

    /// <summary>
    /// Reads data already stored in DataManager, and the deck lists need at least three heroes, or
    /// the indexing throws. The second argument of SetMoveIn and SetMoveOut is true for the
    /// player's side and false for the enemy's.
    /// </summary>
    public void SetUserInfo()
    {
        m_Label_UserName.text = DataManager.Instance.m_RecvUserData.m_strUserName;
        m_Label_UserRank.text = DataManager.Instance.m_RecvPvpInfo.m_nLeagueRank.ToString();

        // Shown here but hidden again by SetEnemyInfo during the same call, since the enemy data
        // is read immediately.
        m_Object_Find.SetActive(true);

        m_Object_Player.SetActive(true);

        m_Object_UserHero_1.gameObject.SetActive(true);
        m_Object_UserHero_2.gameObject.SetActive(true);
        m_Object_UserHero_3.gameObject.SetActive(true);

        m_Object_UserHero_1.SetData(DataManager.Instance.m_PVP_DeckData.m_List_Heroes[0]);
        m_Object_UserHero_2.SetData(DataManager.Instance.m_PVP_DeckData.m_List_Heroes[1]);
        m_Object_UserHero_3.SetData(DataManager.Instance.m_PVP_DeckData.m_List_Heroes[2]);

        // Delays of 0.2, 0.4 and 0.6 s make the three heroes arrive one after another.
        m_Object_UserHero_1.SetMoveIn(0.2f, true);
        m_Object_UserHero_2.SetMoveIn(0.4f, true);
        m_Object_UserHero_3.SetMoveIn(0.6f, true);

        SetEnemyInfo();
    }

    public void SetEnemyInfo()
    {
        m_Object_Find.SetActive(false);

        m_Object_Enemy.SetActive(true);

        m_Label_EnemyName.text = DataManager.Instance.m_PVPEnemyInfo.m_Name;
        m_Label_EnemyRank.text = DataManager.Instance.m_PVPEnemyInfo.m_Rank.ToString();

        m_Object_EnemyHero_1.gameObject.SetActive(true);
        m_Object_EnemyHero_2.gameObject.SetActive(true);
        m_Object_EnemyHero_3.gameObject.SetActive(true);



        m_Object_EnemyHero_1.SetData(DataManager.Instance.m_PVP_Enemy_DeckData.m_List_Heroes[0]);
        m_Object_EnemyHero_2.SetData(DataManager.Instance.m_PVP_Enemy_DeckData.m_List_Heroes[1]);
        m_Object_EnemyHero_3.SetData(DataManager.Instance.m_PVP_Enemy_DeckData.m_List_Heroes[2]);

        m_Object_EnemyHero_1.SetMoveIn(0.2f, false);
        m_Object_EnemyHero_2.SetMoveIn(0.4f, false);
        m_Object_EnemyHero_3.SetMoveIn(0.6f, false);

        ViewVS(1.0f);
    }


    /// <summary>
    /// ResetToBeginning rewinds the tween so each enable fades from alpha 0 again instead of
    /// starting at its previous end state.
    /// </summary>
    void ViewVS(float delayTime)
    {
        m_Object_VS.SetActive(true);

        m_TweenAlpha_VS.ResetToBeginning();
        m_TweenAlpha_VS.delay = delayTime;
        m_TweenAlpha_VS.from = 0.0f;
        m_TweenAlpha_VS.to = 1.0f;
        m_TweenAlpha_VS.duration = 0.5f;
        // Completion of the fade is the only trigger shown for SetInfoOut, so the rest of the
        // sequence depends on this tween finishing.
        m_TweenAlpha_VS.SetOnFinished(SetInfoOut);

        m_TweenAlpha_VS.Play(true);
    }

    void SetInfoOut()
    {
        m_Object_UserHero_1.SetMoveOut(0.2f, true);
        m_Object_UserHero_2.SetMoveOut(0.4f, true);
        m_Object_UserHero_3.SetMoveOut(0.6f, true);

        m_Object_EnemyHero_1.SetMoveOut(0.2f, false);
        m_Object_EnemyHero_2.SetMoveOut(0.4f, false);
        m_Object_EnemyHero_3.SetMoveOut(0.6f, false);

        StartCoroutine(BattleStart(1.0f));
    }


    /// <summary>
    /// The wait gives the slide-out animations time to play before the panel closes and the scene
    /// changes.
    /// </summary>
    IEnumerator BattleStart(float time)
    {
        yield return new WaitForSeconds(time);

        OnButtonClose();
        GameSceneManager.Instance.LoadScene("SceneGamePlay");
    }



    /// <summary>
    /// Closes this panel and shows the lobby after the given delay.
    /// </summary>
    IEnumerator DelayClose(float time)
    {
        yield return new WaitForSeconds(time);

        OnButtonClose();
        UI.SetVisiblePanel<UIPanel_PVPBattleLobby>(true, null);
    }


    /// <summary>
    /// Hides the search indicator and slides only the player's heroes out, without stopping the VS
    /// tween or a started coroutine.
    /// </summary>
    public void OnButton_FindCancel()
    {
        SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_Touch, false);

        m_Object_Find.SetActive(false);
        m_Object_UserHero_1.SetMoveOut(0.2f, true);
        m_Object_UserHero_2.SetMoveOut(0.4f, true);
        m_Object_UserHero_3.SetMoveOut(0.6f, true);
    }


    public void Callback_RoomOut()
    {
        OnButtonClose();
    }

}
