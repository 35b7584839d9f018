/*
 * Lets a single finger spin the target model around its local Y axis. It also turns a short tap on
 * that model into a lobby slot click. Update raycasts when the touch begins and only starts a drag
 * if the hit object's name equals the target model's name. Moves rotate the model by the
 * horizontal touch delta. On release, a short enough touch on a model named as one of the slots
 * calls the matching UI_CharacterManager method and starts a one-second lockout.
 */
using UnityEngine;
using LitJson;
using System;

public class UI_ModelTouchDrag : MonoBehaviour
{
    public Camera       m_Target_Camera;
    public Transform    m_Target_Model;        // 드래그 이동할 타겟 모델 
    /// <summary>
    /// Degrees of rotation per pixel of horizontal finger movement.
    /// </summary>
    public float        m_DragSpeed = 1.0f;     // 드래그 이동 비율  
    /// <summary>
    /// When set, the model turns with the finger's direction; otherwise it turns the opposite way.
    /// </summary>
    public bool         m_Enable_Reverse;
    private bool        m_Draggle;
    private string      hitName = string.Empty;
    private Vector3     m_StartPos;
    /// <summary>
    /// Counts seconds only on Moved frames and during the lockout, so a touch held without moving
    /// still counts as a tap.
    /// </summary>
    private float       timer = 0f;
    private bool        heroTouch = false;
    /// <summary>
    /// Resets the model rotation each time the component is enabled.
    /// </summary>
    private void OnEnable()
    {
        if(m_Target_Model != null)
            m_Target_Model.localRotation = new Quaternion(0, 150, 0, 0);
    }

    void Update()
    {
        if (m_Target_Camera == null || m_Target_Model == null || !m_Target_Camera.enabled) return;
        // Input is ignored entirely while a tutorial is playing.
        if ((TutorialManager.Get() != null && TutorialManager.Get().isPlay())) return;

        // After a slot tap, further taps are ignored until more than one second passes; then the
        // stored hit name is cleared.
        if (heroTouch)
        {
            timer += Time.deltaTime;
            if (timer > 1f)
            {
                hitName = string.Empty;
                heroTouch = false;
                timer = 0f;
            }
        }

        // Only single-finger input is handled; two or more touches do nothing.
        if (Input.touchCount == 1)
        {
            Touch touch = Input.touches[0];

            if (touch.phase == TouchPhase.Began)
            {
                hitName = string.Empty;
                RaycastHit hit;
                Ray ray = m_Target_Camera.ScreenPointToRay(touch.position);
                
                if (Physics.Raycast(ray, out hit))
                {
                    // Compares names, not references, so any object sharing the target's name
                    // starts a drag.
                    if (hit.transform.name.Equals(m_Target_Model.name))
                    {
                        hitName = hit.transform.name;
                        m_StartPos = touch.position;
                        m_Draggle = true;
                        timer = 0f;
                    }
                }
            }
            if (m_Draggle && touch.phase == TouchPhase.Moved)
            {
                timer += Time.deltaTime;
                if (m_Enable_Reverse)
                    m_Target_Model.Rotate(new Vector3(0, touch.deltaPosition.x * m_DragSpeed, 0), Space.Self);
                else
                    m_Target_Model.Rotate(new Vector3(0, touch.deltaPosition.x * -m_DragSpeed, 0), Space.Self);
            }
            if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
            {
                // A tap needs under 0.2 seconds of Moved time and no active lockout.
                if (timer < 0.2f && !heroTouch)
                {
                    // hitName only ever holds the target model's name, so a tap fires only when
                    // that model is named Slot_1, Slot_2, Slot_3 or Slot.
                    if (hitName.Equals("Slot_1"))
                    {
                        heroTouch = true;
                        UI_CharacterManager.Instance.OnClick_LobbySlot_1();
                    }
                    else if (hitName.Equals("Slot_2"))
                    {
                        heroTouch = true;
                        UI_CharacterManager.Instance.OnClick_LobbySlot_2();
                    }
                    else if (hitName.Equals("Slot_3"))
                    {
                        heroTouch = true;
                        UI_CharacterManager.Instance.OnClick_LobbySlot_3();
                    }
                    else if (hitName.Equals("Slot"))
                    {
                        heroTouch = true;
                        UI_CharacterManager.Instance.OnClick_Slot();
                    }
                }
                m_Draggle = false;
            }
        }
    }
}
