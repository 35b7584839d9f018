using UnityEngine;

/// <summary>
/// Holds the base-defence object it created from server data. OnDestroy drops the reference.
/// </summary>
public class PVEArtifactObject : MonoBehaviour
{

    BaseDefenceObject baseDefence;
    // 생성 초기화

    // Use this for initialization
    void Awake()
    {
    }

    void Start()
    {
    }

    void Update()
    {

    }

    // 삭제
    public void OnDestroy()
    {
        baseDefence = null;
    }

    // 기지방어 물체 서버정보로 생성.
    public void CreateBaseDefenceObject(GameWorldPosition pos, int nCollSize, ZALRANEXPlayerType ePlayerType, int index)
    {
        // GameWorld.Get() must return the live world. The game index is set right after creation.
        baseDefence = GameWorld.Get().CreateBaseDefenceObject(pos, nCollSize, ePlayerType);
        baseDefence.SetGameIndex(index);
    }

    // 이벤트 등록
    public void RegistEvent()
    {

    }

    // 이벤트 해제
    public void RemoveEvent()
    {

    }

    public void WorldEventListner()
    {

    }
}
