using UnityEngine;

// 인게임에 사용되는 코어게이지 HitEffect에 대해 처리를 담당하는 컴포넌트
public class UIInGameHpHitEffect : MonoBehaviour
{
    //--------------------------------------------------------------------------------------------
    private TweenAlpha        hitEffectAlpha   = null;
    private TweenScale        hitEffectScale   = null;

    //--------------------------------------------------------------------------------------------
    private void Awake()
    {
        // Starts hidden; PlayHitEffect turns it on for each hit.
        this.gameObject.SetActive(false);

        // get tween alpha/scale component
        hitEffectAlpha = GetComponent(typeof(TweenAlpha)) as TweenAlpha;
        hitEffectScale = GetComponent(typeof(TweenScale)) as TweenScale;
    }

    public void PlayHitEffect()
    {
        this.gameObject.SetActive(true);

        // Play TweenAlpha Component
        hitEffectAlpha.ResetToBeginning();
        hitEffectAlpha.PlayForward();

        // Play TweenScale Component
        hitEffectScale.ResetToBeginning();
        hitEffectScale.PlayForward();
    }

    // 이펙트 콜백 호출될 엔티티 설정
    public void SetData(Entity ettObject)
    {
        // Each call registers one more callback, so linking the same entity twice plays the effect
        // twice per hit.
        ettObject.RegisterNotifyEventCallback(NotifyEvent);
    }

    // 이펙트 콜백 핸들러
    void NotifyEvent(Entity.ENTITY_EVENT eEventName, System.Object param1, System.Object param2)
    {
        switch (eEventName)
        {
            case Entity.ENTITY_EVENT.DAMAGE:
                PlayHitEffect();
                break;
        }
    }
}
