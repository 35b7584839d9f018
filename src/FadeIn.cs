/*
 * Wraps an alpha tween on the same object so other code can start, time and reset a fade and
 * attach completion callbacks. Awake finds or adds the tween, resets it and disables it. Every
 * other method forwards to that tween, so they need Awake to have run first.
 */
using Spine;
using Animation = Spine.Animation;
using AnimationState = Spine.AnimationState;
using Event = Spine.Event;
using UnityEngine;
using UnityEngine.UI;

public class FadeIn : MonoBehaviour
{
    private TweenAlpha tweenAlpha;

    public FadeIn()
    {
    }

    void Awake()
    {
        tweenAlpha = transform.GetComponent<TweenAlpha>();
        // Adding the tween when absent keeps the field non-null for every later call.
        if (tweenAlpha == null)
        {
            tweenAlpha = transform.gameObject.AddComponent<TweenAlpha>();
        }
        tweenAlpha.ResetToBeginning();
        tweenAlpha.enabled = false;
    }


    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }


    public void SetFinish(EventDelegate evtdel)
    {
        tweenAlpha.SetOnFinished(evtdel);
    }

    public void RemoveFinish(EventDelegate evtdel)
    {
        tweenAlpha.RemoveOnFinished(evtdel);
    }


    public void FadeInStart(bool foward)
    {
        tweenAlpha.enabled = true;
        // True plays forward and false plays in reverse.
        if (foward)
            tweenAlpha.PlayForward();
        else
            tweenAlpha.PlayReverse();
    }

    public void SetDuration(float dura)
    {
        tweenAlpha.duration = dura;
    }

    public void ResetToBegin()
    {
        tweenAlpha.ResetToBeginning();
    }
}
