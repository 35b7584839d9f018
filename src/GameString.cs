/// <summary>
/// Resource folder prefixes and one asset name, kept as mutable statics so any code can change them
/// for all later callers.
/// </summary>
public class GameString
{
    public GameString()
    {
    }
    public static string pveMapPath = "Map/";
    public static string pveCharPath = "Character/";
    public static string pveEffPath = "Effect/";
    public static string pveUIPath = "UI/";
    public static string pveMapDeploySmall = "SpawnArrow";
    public static string pveLightMap = "Map/LightMap/";
}
