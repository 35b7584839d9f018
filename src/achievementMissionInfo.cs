/// <summary>Row of table "achievementMissionInfo": Achievement mission.</summary>
public class achievementMissionInfo : dailyMissionInfo
{
}
