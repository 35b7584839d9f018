/*
 * Runs a two-sided cloud transition: two clouds slide in over the screen and later slide back out,
 * after which the panel hides itself. OnEnable parks both clouds off screen with their tweens
 * disabled. Cloud_MoveIn tweens them toward each other. Cloud_MoverOut reverses the motion after a
 * delay and starts a coroutine that waits out the tween, resets the clouds and hides the panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIPanel_Cloud : UI_Panel
{
    public GameObject m_Group_Cloud;
    public TweenPosition m_Tween_Cloud_Left;
    public TweenPosition m_Tween_Cloud_Right;


    protected override void OnAwake()
    {
        UI.AddPanel(this);
        EnableFade(0.2f, 0.15f);
    }

    void OnEnable()
    {
        // Re-enabling always starts from the parked state, so a cloud never shows left over from a
        // previous transition.
        SetCloud();
    }

    public void Cloud_MoveIn()
    {
        SetCloudMoveIn();
    }

    public void Cloud_MoverOut()
    {
        SetCloudMoveOut();
    }

    private void SetCloudMoveIn()
    {
        m_Group_Cloud.SetActive(true);

        #region Cloud_Left 설정
        m_Tween_Cloud_Left.enabled = true;
        m_Tween_Cloud_Left.delay = 0f;
        // The two clouds cross each other: left moves from -800 to 700 and right from 800 to -700
        // over 0.8 seconds, so they overlap in the middle.
        m_Tween_Cloud_Left.from = new Vector3(-800f, 0, 0);
        m_Tween_Cloud_Left.to = new Vector3(700.0f, 0, 0);
        m_Tween_Cloud_Left.duration = 0.8f;

        m_Tween_Cloud_Left.ResetToBeginning();
        m_Tween_Cloud_Left.Play(true);
        #endregion

        #region Cloud_Right 설정
        m_Tween_Cloud_Right.enabled = true;
        m_Tween_Cloud_Right.delay = 0f;
        m_Tween_Cloud_Right.from = new Vector3(800f, 0, 0);
        m_Tween_Cloud_Right.to = new Vector3(-700.0f, 0, 0);
        m_Tween_Cloud_Right.duration = 0.8f;

        m_Tween_Cloud_Right.ResetToBeginning();
        m_Tween_Cloud_Right.Play(true);
        #endregion
    }

    private void SetCloudMoveOut()
    {
        m_Group_Cloud.SetActive(true);

        #region Cloud_Left 설정
        m_Tween_Cloud_Left.enabled = true;
        // The half-second delay holds the clouds in place before they leave, and the positions
        // mirror the move-in.
        m_Tween_Cloud_Left.delay = 0.5f;
        m_Tween_Cloud_Left.from = new Vector3(700f, 0, 0);
        m_Tween_Cloud_Left.to = new Vector3(-800.0f, 0, 0);
        m_Tween_Cloud_Left.duration = 0.8f;

        m_Tween_Cloud_Left.ResetToBeginning();
        m_Tween_Cloud_Left.Play(true);
        #endregion

        #region Cloud_Right 설정
        m_Tween_Cloud_Right.enabled = true;
        m_Tween_Cloud_Right.delay = 0.5f;
        m_Tween_Cloud_Right.from = new Vector3(-700f, 0, 0);
        m_Tween_Cloud_Right.to = new Vector3(800.0f, 0, 0);
        m_Tween_Cloud_Right.duration = 0.8f;

        m_Tween_Cloud_Right.ResetToBeginning();
        m_Tween_Cloud_Right.Play(true);

        #endregion

        // The coroutine's 1.3 second wait equals the 0.5 second delay plus the 0.8 second tween,
        // so cleanup runs once the clouds have left.
        StartCoroutine(CloudMoveOutEnd());
    }

    private void SetCloud()
    {
        m_Group_Cloud.SetActive(false);
        m_Tween_Cloud_Left.enabled = false;
        m_Tween_Cloud_Right.enabled = false;
        // The parked positions at plus and minus 1300 lie beyond the tween start points of 800, so
        // the clouds stay out of view while disabled.
        m_Tween_Cloud_Left.transform.localPosition = new Vector3(-1300f, 0f, 0); 
        m_Tween_Cloud_Right.transform.localPosition = new Vector3(1300f, 0f, 0);      
    }


    private IEnumerator CloudMoveOutEnd()
    {
        yield return new WaitForSeconds(1.3f);
        m_Group_Cloud.SetActive(false);
        m_Tween_Cloud_Left.enabled = false;
        m_Tween_Cloud_Right.enabled = false;
        m_Tween_Cloud_Left.transform.localPosition = new Vector3(0f, 0f, 0);
        m_Tween_Cloud_Right.transform.localPosition = new Vector3(0f, 0f, 0);
        // The panel hides itself when the move-out ends, so callers do not have to close it.
        SetVisible(false);
    }
}
