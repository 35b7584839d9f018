/*
 * Shows the phase countdown on labelTimer from the current game state's elapsed time in
 * milliseconds: a 15-second deployment window and a 3-minute play window.
 */
using UnityEngine;

public class UIInGameTimer : MonoBehaviour
{
    public UILabel labelTimer;
    TweenColor tweenColor;

    bool bTween = false;
    System.Text.StringBuilder sb;
    void Start()
    {
        tweenColor = GetComponent(typeof(TweenColor)) as TweenColor;
    }

    // Update is called once per frame
    void Update()
    {
        if (GameWorld.Get() == null)
            return;

        sb = new System.Text.StringBuilder();

        if (GameWorld.Get().GetCurrentGameState() == GameManager.GameState.PVP_UNIT_DEPLOY)
        {
            // Shows whole seconds left. For example, 4300 ms elapsed gives (15000 - 4300) / 1000 =
            // 10.
            sb.AppendFormat("배치시간\n{0:D2}", (15000 - GameWorld.Get().GetGameStateProcessTime()) / 1000);
            labelTimer.text = sb.ToString();
        }
        else if (GameWorld.Get().GetCurrentGameState() == GameManager.GameState.PLAY)
        {
            int nTime = 180000 - GameWorld.Get().GetGameStateProcessTime();
            if (nTime > 0)
            {
                // Above 10 s the time reads minutes:seconds, so 125000 ms gives 02:05. Below that
                // only the seconds argument is formatted, so 9500 ms shows 9.
                if (nTime > 10000)
                {
                    sb.AppendFormat("{0:D2}:{1:D2}", nTime / 60000, (nTime % 60000) / 1000);
                }
                else
                {
                    sb.AppendFormat("{1:D1}", nTime / 60000, (nTime % 60000) / 1000);
                }

                // bTween makes the warning color tween start only once.
                if (bTween == false && nTime < 10000)
                {
                    tweenColor.PlayForward();
                    bTween = true;
                }

                labelTimer.text = sb.ToString();
            }
            else
            {
                // When the time runs out the object is deactivated, which stops further Update
                // calls.
                gameObject.SetActive(false);
            }
        }
    }
}
