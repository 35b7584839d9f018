/*
 * Runs the tutorial's on-screen helpers: a skip button, highlight backgrounds, scripted hero moves
 * and unit spawns, and the screens shown at the end of the tutorial. Other code reaches the one
 * scene instance through the static Get, set in Awake. Skip opens a confirmation box, hides the
 * camera object and arms a one-second countdown. Update then sets Time.timeScale to 0, and the box
 * callback either leaves for the main menu or restores time and the camera. While the tutorial is
 * playing, Update also hides the skip button whenever the gacha result panel is visible.
 */
using UnityEngine;
using System;
using System.Xml.Serialization;
using System.Collections.Generic;

public class TutorialUi : MonoBehaviour
{
    /// <summary>
    /// Set by Awake and read through Get, so Get returns null before any instance has woken, and
    /// the latest Awake wins if there are several.
    /// </summary>
    private static TutorialUi instance = null;

    /// <summary>
    /// Arms the delayed freeze in Update: when true, stopTimeValue counts down and the game is
    /// paused once it reaches zero.
    /// </summary>
    public bool stopTime = false;
    /// <summary>
    /// Seconds left before the freeze; Skip sets it to 1, so the pause starts about one second
    /// after the prompt opens.
    /// </summary>
    private float stopTimeValue = 0f;

    public GameObject m_skip;

    public GameObject m_unitBg;
    public GameObject m_skillBg;
    public GameObject m_heroBg;
    public GameObject m_swapBg;
    public GameObject m_landBg;

    public GameObject m_camera;
    /// <summary>
    /// True only when Skip itself turned m_camera off, so the cancel path turns back on only a
    /// camera it hid.
    /// </summary>
    bool		   m_camera_on = false;

    public static TutorialUi Get()
    {
        return instance;
    }

    private void Awake()
    {
        instance = this;
    }

    public void TempTouchEvent() { }
    /// <summary>
    /// Starts at -1 until SetIntValue is called, and is passed unchanged to the attendance panel in
    /// LastTutoMsg.
    /// </summary>
    private int TempValue = -1;

    void Update()
    {
        if (stopTime)
        {
            // Time.deltaTime is scaled by Time.timeScale, so this countdown moves only while time
            // is running; after it fires, stopTime is cleared so timeScale is set to 0 just once.
            stopTimeValue -= Time.deltaTime;

            if (stopTimeValue <= 0f)
            {
                Time.timeScale = 0f;
                stopTime = false;
            }
        }

        if (TutorialManager.Get() != null && TutorialManager.Get().isPlay())
        {
            UIPanel_Gacha_Result gacha_result_panel = UI.GetPanel<UIPanel_Gacha_Result>();

            // The skip button is switched off on every frame the result panel shows; nothing in
            // this class turns it back on.
            if (gacha_result_panel != null && gacha_result_panel.IsVisible() == true)
            {
                if (m_skip != null)
                {
                    m_skip.SetActive(false);
                }
            }
        }
    }

    public void MoveHero()
    {
        // Every link in the chain (GameWorldInterface, its GameObject, the InGameInputManager
        // component) is checked, and a missing one makes the call do nothing.
        if (GameWorldInterface.Get() != null)
        {
            GameObject gwi_obj = GameWorldInterface.Get().gameObject;

            if (gwi_obj != null)
            {
                InGameInputManager input_manager = gwi_obj.GetComponent<InGameInputManager>();

                if (input_manager != null)
                {
                    input_manager.TutoMoveEvent();
                }
            }
        }
    }

    public void ClickUnit(GameObject obj)
    {
        if (GameWorldInterface.Get() != null && obj != null)
        {
            GameObject gwi_obj = GameWorldInterface.Get().gameObject;

            if (gwi_obj != null)
            {
                InGameInputManager input_manager = gwi_obj.GetComponent<InGameInputManager>();

                if (input_manager != null)
                {
                    Transform temp_tr = null;

                    // The parameter obj is only null-checked; the unit that gets clicked is the
                    // child found by this exact name under the GameWorldInterface transform, and
                    // if no such child exists nothing happens.
                    if ((temp_tr = GameWorldInterface.Get().gameObject.transform.Find("Unit_Swordman_002_lod(Clone)2")) != null)
                    {
                        input_manager.TutoClickUnitEvent(temp_tr.gameObject);
                    }
                }
            }
        }
    }

    public void MakeHeroTest()
    {
        string[]	temp_name_array;
        List<long>	temp_save_list = new List<long>();

        if (TutorialManager.Get() != null && TutorialManager.Get().EnemyHero != null)
        {
            // EnemyHero is a comma-separated id list: "101, ,202" gives 101 and 202 because blank
            // entries are skipped, while a non-numeric entry makes long.Parse throw.
            temp_name_array = TutorialManager.Get().EnemyHero.Split(',');

            temp_save_list = new List<long>();

            for (int br = 0; br < temp_name_array.Length; br++)
            {
                if (temp_name_array[br].Trim().Length > 0)
                {
                    temp_save_list.Add(long.Parse(temp_name_array[br].Trim()));
                }
            }
        }

        if (temp_save_list.Count > 0)
        {
            // Only the first parsed id is spawned, for Player2 at (20000, 0); an empty or missing
            // list spawns nothing.
            GameWorldPosition newPosition = new GameWorldPosition(20000, 0);

            GameWorld.Get().CreateUnitCommand(newPosition,
                                              temp_save_list[0],
                                              ZALRANEXPlayerType.Player2);
        }
    }

    public void MakeUnitP2(float code, float x, float y)
    {
        // The float arguments are cast by truncation toward zero, so x = 12.7 becomes 12; ids
        // above 16,777,216 cannot all be held exactly in a float.
        GameWorld.Get().CreateUnitCommand(new GameWorldPosition((int)x, (int)y),
                                          (long)code,
                                          ZALRANEXPlayerType.Player2);

        GameWorldPosition up;
    }

    public void ViewCharSelect()
    {
        // The main UI is hidden before the character select panel is shown.
        UI.SetVisiblePanel<UIPanel_MainUI>(false, null);

        UI.SetVisiblePanel<UIPanel_CharacterSelect>(true, null);
    }

    public void Skip()
    {
        if (TutorialManager.Get() != null && m_skip != null)
        {
            if (TutorialManager.Get().isPlay())
            {
                // When the tutorial is no longer playing, the else branch hides the skip button
                // instead of prompting.
                int		temp_index = TutorialManager.Get().GetNowTutoIndex();

                // The ranges are checked in order: below 8, below 18, below 34, then up to 37. At
                // index 38 or above no prompt opens, and neither the freeze nor the camera hiding
                // below runs.
                if (temp_index < 8)	// 첫아레나
                {
                    // The four branches differ only in the second message id; their callbacks are
                    // identical.
                    UI.OpenMessageBox(9990201
                                      , 9990202
                                      , false, true, delegate (bool state)
                                      {
                        if (state == true)
                        {
                            // Confirming marks the tutorial skipped, loads the main menu and
                            // resets timeScale to 1 so the freeze applied by Update does not carry
                            // over.
                            TutorialManager.Get().skipTuto = true;
                            GameSceneManager.Instance.LoadScene("SceneMainMenu");
                            Time.timeScale = 1.0f;
                        }
                        else
                        {
                            // Cancelling restores time and clears stopTime, which also stops a
                            // freeze that has not fired yet when the answer comes within the
                            // one-second countdown.
                            Time.timeScale = 1.0f;
                            stopTime = false;

                            if (m_camera != null && m_camera_on == true)
                            {
                                m_camera.SetActive(true);
                                m_camera_on = false;
                            }
                        }
                    });
                }
                else if (temp_index < 18)		// 첫 전장
                {
                    UI.OpenMessageBox(9990201
                                      , 9990203
                                      , false, true, delegate (bool state)
                                      {
                        if (state == true)
                        {
                            TutorialManager.Get().skipTuto = true;
                            GameSceneManager.Instance.LoadScene("SceneMainMenu");
                            Time.timeScale = 1.0f;
                        }
                        else
                        {
                            Time.timeScale = 1.0f;
                            stopTime = false;

                            if (m_camera != null && m_camera_on == true)
                            {
                                m_camera.SetActive(true);
                                m_camera_on = false;
                            }
                        }
                    });
                }
                else if (temp_index < 34)		// 첫 던전
                {
                    UI.OpenMessageBox(9990201
                                      , 9990204
                                      , false, true, delegate (bool state)
                                      {
                        if (state == true)
                        {
                            TutorialManager.Get().skipTuto = true;
                            GameSceneManager.Instance.LoadScene("SceneMainMenu");
                            Time.timeScale = 1.0f;
                        }
                        else
                        {
                            Time.timeScale = 1.0f;
                            stopTime = false;

                            if (m_camera != null && m_camera_on == true)
                            {
                                m_camera.SetActive(true);
                                m_camera_on = false;
                            }
                        }
                    });
                }
                else if (temp_index <= 37)
                {
                    UI.OpenMessageBox(9990201
                                      , 9990206
                                      , false, true, delegate (bool state)
                                      {
                        if (state == true)
                        {
                            TutorialManager.Get().skipTuto = true;
                            GameSceneManager.Instance.LoadScene("SceneMainMenu");
                            Time.timeScale = 1.0f;
                        }
                        else
                        {
                            Time.timeScale = 1.0f;
                            stopTime = false;

                            if (m_camera != null && m_camera_on == true)
                            {
                                m_camera.SetActive(true);
                                m_camera_on = false;
                            }
                        }
                    });
                }
                else
                {
                    return;
                }

                // Reached only when one of the four prompts was opened, because index 38 and above
                // returns early.
                stopTime = true;
                stopTimeValue = 1f;

                // The camera is hidden only if it was active, and m_camera_on remembers that so
                // the cancel path can restore it.
                if (m_camera != null && m_camera.activeSelf == true)
                {
                    m_camera.SetActive(false);
                    m_camera_on = true;
                }
            }
            else
            {
                m_skip.SetActive(false);
            }
        }
    }

    public void SkipDirect()
    {
        if (TutorialManager.Get() != null && m_skip != null)
        {
            if (TutorialManager.Get().isPlay())
            {
                // Unlike Skip, no confirmation is asked; it sets a separate flag, skipTutoDirect,
                // and loads the main menu at once.
                TutorialManager.Get().skipTutoDirect = true;
                GameSceneManager.Instance.LoadScene("SceneMainMenu");
            }
            else
            {
                m_skip.SetActive(false);
            }
        }
    }

    public void SetVisibleSkillBg(bool how)
    {
        // Each of these setters is a null-safe toggle of one background object; an unassigned
        // reference is ignored.
        if (m_skillBg != null)
        {
            m_skillBg.SetActive(how);
        }
    }

    public void SetVisibleUnitBg(bool how)
    {
        if (m_unitBg != null)
        {
            m_unitBg.SetActive(how);
        }
    }

    public void SetVisibleHeroBg(bool how)
    {
        if (m_heroBg != null)
        {
            m_heroBg.SetActive(how);
        }
    }

    public void SetVisibleSwapBg(bool how)
    {
        if (m_swapBg != null)
        {
            m_swapBg.SetActive(how);
        }
    }

    public void SetVisibleLandBg(bool how)
    {
        if (m_landBg != null)
        {
            m_landBg.SetActive(how);
        }
    }

    public void LastTutoMsg()
    {
        bool		temp_result = false;

        // Exactly one panel opens: the notice panel when notices exist and have not been viewed,
        // otherwise the attendance panel.
        if (!DataManager.Instance.m_RecvUserData.m_ViewNotice &&
            DataManager.Instance.m_RecvUserData.m_NoticeList.Count > 0)
        {
            temp_result = true;

            UI.SetVisiblePanel<UIPanel_Notice>(true, false, delegate (UIPanel_Notice panel)
                                               {
                                                   if (panel != null)
                                                   {
                                                       panel.SetData();
                                                   }
                                               });
        }

        if (!temp_result)
        {
            // This branch calls TutorialManager.Get() without a null check, so a TutorialManager
            // must exist here.
            TutorialManager.Get().okpop = false;
            UI.SetVisiblePanel<UIPanel_Attendance>(true, delegate (UIPanel_Attendance panel)
                                                   {
                                                       if (panel != null)
                                                       {
                                                           panel.SetData(TempValue, false);
                                                       }
                                                   });
        }
    }

    /// <summary>
    /// Stores the value that LastTutoMsg later hands to the attendance panel; call it before
    /// LastTutoMsg for it to take effect.
    /// </summary>
    public void SetIntValue(int _temp)
    {
        TempValue = _temp;
    }
}
