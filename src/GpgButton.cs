/*
 * Shows or hides one achievements button at start and opens the Google Play achievements screen
 * when it is clicked.
 */
using UnityEngine;

public class GpgButton : MonoBehaviour
{
    private static GpgButton instance = null;
    public static GpgButton Get()
    {
        return instance;
    }

    private void Awake()
    {
        instance = this;
    }

    public GameObject Gbutton = null;

    void Start()
    {
        // Whenever Gbutton is assigned, the login check below overwrites this tutorial-based
        // choice, so login state decides the final visibility.
        if (Gbutton != null && TutorialManager.Get() != null)
        {
            if (TutorialManager.Get().isPlay() == true)
            {
                Gbutton.SetActive(false);
            }
            else
            {
                Gbutton.SetActive(true);
            }
        }


        if (Gbutton != null)
        {
            if (GooglePlayManager.Get() != null &&
                GooglePlayManager.Get().CheckLogin() == true)
            {

                Gbutton.SetActive(true);
            }
            else
            {

                Gbutton.SetActive(false);
            }
        }
    }

    public void ButtonSetActive(bool how)
    {

        // Gbutton must be assigned before this is called.
        Gbutton.SetActive(how);
    }

    /// <summary>
    /// 클릭시
    /// </summary>
    public void OnButtonClick()
    {
        // Has no visible effect when no GooglePlayManager exists or the player is not logged in,
        // since ShowAchievementUI checks isConnect first.
        if (GooglePlayManager.Get() != null)
        {
            GooglePlayManager.Get().ShowAchievementUI();
        }
    }
}
