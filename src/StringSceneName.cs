/// <summary>
/// Six scene names as compile-time constants; being const, their values are copied into each
/// calling assembly at build.
/// </summary>
public class StringSceneName
{
    public const string sceneInit = "SceneInit";
    public const string sceneLoading = "SceneLoading";
    public const string sceneLogin = "SceneLogin";
    public const string sceneMainMenu = "SceneMainMenu";
    public const string sceneGamePlay = "SceneGamePlay";
    public const string scenePve = "ScenePve";
}
