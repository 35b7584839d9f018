/*
 * String constants for locating asset bundles: one file extension and path prefixes for each kind
 * of content. Every prefix ends in a slash, so a name can follow it directly.
 */
using UnityEngine;

public static class AssetBundleDefine
{
	/// <summary>
	/// A const is copied into the code that uses it, so changing this value means rebuilding all
	/// callers.
	/// </summary>
	public const string AssetBundleExtension = ".unity3d";

	public const string CharacterAssetBundleName = "character/";
	public const string SoundAssetBundleName = "sound/";
	public const string SoundBGMAssetBundleName = "soundBGM/";
	public const string EffectAssetBundleName = "effect/";
	public const string TextureAssetBundleName = "texture/";
	public const string UIAssetBundleName = "ui/";
	public const string MapAssetBundleName = "map/";
	public const string MapObjectAssetBundleName = "mapobject/";
	public const string AnimationAssetBundleName = "animation/";
	/// <summary>
	/// The graphic prefixes sit under graphicdata/ and are split first by character, map or map
	/// object, then by the kind of asset.
	/// </summary>
	public const string Graphic_Char_Eff_AssetBundleName = "graphicdata/character/effect/";
	public const string Graphic_Char_Mat_AssetBundleName = "graphicdata/character/material/";
	public const string Graphic_Char_Mod_AssetBundleName = "graphicdata/character/model/";
    public const string Graphic_Map_Abl_AssetBundleName = "graphicdata/map/ableplan/";
	public const string Graphic_Map_Mat_AssetBundleName = "graphicdata/map/materials/";
	public const string Graphic_Map_Mod_AssetBundleName = "graphicdata/map/model/";
    /// <summary>
    /// This prefix lies inside the map model prefix above, so a match on prefix alone would also
    /// fit the model prefix.
    /// </summary>
    public const string Graphic_Map_Mod_Mat_AssetBundleName = "graphicdata/map/model/materials/";
	public const string Graphic_Map_Tex_AssetBundleName = "graphicdata/map/texture/";
	public const string Graphic_MapObj_AssetBundleName = "graphicdata/mapobject/";
	public const string Graphic_MapObj_Mat_AssetBundleName = "graphicdata/mapobject/materials/";
}
