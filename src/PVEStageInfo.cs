using UnityEngine;

public class PVEStageInfo
{
    // 인덱스
    public int idx;
    // 스테이지 코드
    public int stageCode;
    // 이름
    public string name;


    /// <summary>
    /// 스테이지 잠금 상태
    /// </summary>
    public bool lockState;

    /// <summary>
    /// 새로운 스테이지 확인용
    /// </summary>
    public bool newState;
}

/// <summary>
/// PVP 랭킹 정보
/// </summary>
public class PVPRankingInfo
{
    //팀명
    public string name;
    //랭킹
    public int ranking;
    //등급
    public int grade;
    //레벨
    public int level;
    //점수
    public int score;


    /// <summary>
    /// 임의의 랭킹 정보 생성
    /// </summary>
    public PVPRankingInfo()
    {
        // Int Random.Range excludes its upper bound, so ranking falls in 1-99, grade and level in
        // 1-9, score in 1-999.
        ranking = Random.Range(1, 100);
        grade = Random.Range(1, 10);
        level = Random.Range(1, 10);
        score = Random.Range(1, 1000);
        // Name follows the drawn ranking, e.g. ranking 42 gives "PVP 랭킹 42".
        name = $"PVP 랭킹 {ranking}";
    }

    /// <summary>
    /// Values are stored as given, with no range checks.
    /// </summary>
    public PVPRankingInfo(string n, int r, int g, int l, int s)
    {
        name = n;
        ranking = r;
        grade = g;
        level = l;
        score = s;
    }


}
