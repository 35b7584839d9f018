/*
 * Global static flags and path or format strings shared by any code; all fields are mutable, so a
 * change is seen by every later reader.
 */
using UnityEngine;




public class STATIC
{
    /// <summary>
    /// Tool and debug switches; all of them start false.
    /// </summary>
    public static bool IS_TOOLMODE = false;
    public static bool IS_ACTIVE_EVENT_TOOL = false;
    public static bool IS_ACTIVE_TEST_SCENE = false;
    public static GameObject selectDynamicCollider = null;
    public static bool IS_SHOW_ANIMATION_FRAME = false;

    public STATIC()
    {
    }

    public static string   STR_EFFECTPATH = "Assets/AssetBundle/Effect/";
    public static string   STR_SOUNDPATH = "Assets/AssetBundle/Sound/Effect/";
    public static string   STR_ALPHASTR = "@";
    /// <summary>
    /// Format string where {0} is filled by string.Format, so "hero" gives
    /// "Assets/AssetBundle/Animation/hero_event.bytes".
    /// </summary>
    public static string STR_ANIMATIONPATH_EVENT = "Assets/AssetBundle/Animation/{0}_event.bytes";


    public static string STR_PRODUCENAME = "produce_{0}"; // 프로듀스 아이템 이름
    public static string STRPATH_Produce = "UI_Produce/ProduceTexture/";
    public static string STRPATH_PRODUCE_RSC = "UI_Produce/";
    /// <summary>
    /// Project-relative form of the same folder as STRPATH_PRODUCE_RSC, which is relative to a
    /// Resources folder.
    /// </summary>
    public static string STR_PATH_PRODUCE = "Assets/Resources/UI_Produce/";

    public static string STR_CINEMAITEMNAME = "cinema_{0}";
    public static string STR_CINEMAUNITPATH = "Character/";
    public static string STR_CINEMAEFFECTPATH = "Effect/";
    public static string STR_DIALOGPATH = "UI/PVEUI/";
    public static string STR_CINEMADATAPATH = "UI_Produce/";

    public static string DEFAULT_ENCRYPT_KEY = "ENCRYPT_KEY_PLACEHOLDER";
    public static string DECRYPT_KEY = "DECRYPT_KEY_PLACEHOLDER";


}
