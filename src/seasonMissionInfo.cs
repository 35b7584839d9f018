/// <summary>Row of table "seasonMissionInfo": Season mission.</summary>
public class seasonMissionInfo : dailyMissionInfo
{
}
