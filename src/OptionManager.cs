/*
 * Keeps the game's settings and flags in Unity PlayerPrefs through static properties, so callers
 * read and write them without an instance, and the empty Awake adds no state of its own. Each
 * property maps to a fixed key string and supplies its own default for when that key has never
 * been written. Booleans are stored as integers through GetBoolean and SetBoolean, and strings go
 * through GetString and SetString. The setters here never call PlayerPrefs.Save, so when values
 * reach disk depends on Unity's own flushing.
 */
using UnityEngine;
using UnityEngine.Purchasing;

public sealed class OptionManager : MonoBehaviour
{
	void Awake() { }
	
	#region BooleanOption
	/// <summary>Read the state of a boolean option.</summary>
	/// <param name='key'>The key name used for the option.</param>
	/// <param name='defaultValue'>The default value to be assumed if the option has not been set yet.</param>
	/// <returns>Returns <c>true</c>, if the option is 'on', <c>false</c> otherwise.</returns>
	static bool GetBoolean(string key, int defaultValue = 0) {
		// Any nonzero stored integer reads as true, not just 1, so a value of 5 written through an
		// int property still reads as on here.
		return (PlayerPrefs.GetInt (key, defaultValue) == 0) ? false : true;
	}
	
	/// <summary>Set the state of a boolean option.</summary>
	/// <param name='key'>The key name used for the option.</param>
	/// <param name='value'>Whether the option is on or off.</param>
	static void SetBoolean(string key, bool value) {
		// Only 0 or 1 is ever written, which keeps the stored form the same for every boolean key.
		if(value) {
			PlayerPrefs.SetInt(key, 1);
		} else {
			PlayerPrefs.SetInt(key, 0);
		}
	}
	
	/// <summary>Toggles a boolean option.</summary>
	/// <param name='key'>The key name used for the option.</param>
	static void ToggleOption(string key) {
		// The fallback is always 0, whatever default the matching property uses, so toggling an
		// unset Vibration key reads false and writes 1, leaving the visible value at true.
		bool curState = GetBoolean(key, 0);
		SetBoolean(key, !curState);
	}
	#endregion
	
	public static float BGM_Volume
	{
        // Defaults to full volume (1) when unset; setters store any float passed in, with no
        // clamping.
        get { return PlayerPrefs.GetFloat("BGM_VOLUME", 1f); }
        set { PlayerPrefs.SetFloat("BGM_VOLUME", value); }
	}

	public static float Effect_Volume
	{
        get { return PlayerPrefs.GetFloat("EFFECT_VOLUME", 1f); }
        set { PlayerPrefs.SetFloat("EFFECT_VOLUME", value); }
	}

	public static bool Vibration
	{
        // Defaults to on when the key has never been set.
        get { return GetBoolean("Vibration", 1); }
        set { SetBoolean("Vibration", value); }
	}

	public static bool Policy
	{
		get { return GetBoolean("Policy", 0); }
		set { SetBoolean("Policy", value); }
	}

    /// <summary>
    /// Shares the "Push" key with PushNotification but defaults to 1, so while the key is unset
    /// this reads 1 and PushNotification reads false; once either one writes, both agree, since any
    /// nonzero reads as true.
    /// </summary>
    public static int Push
    {
        get { return PlayerPrefs.GetInt("Push", 1); }
        set { PlayerPrefs.SetInt("Push", value); }
    }
    public static int Receive
    {
        get { return PlayerPrefs.GetInt("Receive", 1); }
        set { PlayerPrefs.SetInt("Receive", value); }
    }

	/// <summary>
	/// The account strings are written and read unchanged, with no checks on their content.
	/// </summary>
	public static string Account_Google
    {
        get { return GetString("Account_Google"); }
        set { SetString("Account_Google", value); }
	}
    public static string Account_Facebook
    {
        get { return GetString("Account_Facebook"); }
        set { SetString("Account_Facebook", value); }
    }
    public static string Account_GameCenter
    {
        get { return GetString("Account_GameCenter"); }
        set { SetString("Account_GameCenter", value); }
    }
    public static string Account_Guest
    {
        get { return GetString("Account_Guest"); }
        set { SetString("Account_Guest", value); }
    }
    public static int Language
    {
        get { return PlayerPrefs.GetInt("Language", 0); }
        set { PlayerPrefs.SetInt("Language", value); }
    }
	/// <summary>
	/// The table name itself is the PlayerPrefs key, so a table named like any other key here, such
	/// as "Language", would overwrite that option.
	/// </summary>
	public static void SetTableVersion(string name, int version) { PlayerPrefs.SetInt(name, version); }
	/// <summary>
	/// Returns 0 for a table whose version has never been stored.
	/// </summary>
	public static int GetTableVersion(string name) { return PlayerPrefs.GetInt(name, 0); }
    public static string ClientVersion
    {
        get { return GetString("ClientVersion"); }
        set { SetString("ClientVersion", value); }
    }
    public static void SetString(string key, string str)
    {
        PlayerPrefs.SetString(key,str);
    }

    /// <summary>
    /// With no default argument, an unset key returns whatever PlayerPrefs.GetString gives by
    /// default.
    /// </summary>
    public static string GetString(string key)
    {
        return PlayerPrefs.GetString(key);

    }

    /// <summary>
    /// The stored key strings differ from the property names, for example "CutProduce" and
    /// "Prologue1", so renaming a property keeps saved values but changing a key string loses them.
    /// </summary>
    public static int CUT_Produce
    {
        get { return PlayerPrefs.GetInt("CutProduce", 0); }
        set { PlayerPrefs.SetInt("CutProduce", value); }
    }
    public static int CUT_Prologue_1
    {
        get { return PlayerPrefs.GetInt("Prologue1", 0); }
        set { PlayerPrefs.SetInt("Prologue1", value); }
    }
    public static int CUT_Prologue_2
    {
        get { return PlayerPrefs.GetInt("Prologue2", 0); }
        set { PlayerPrefs.SetInt("Prologue2", value); }
    }
    public static int CUT_Prologue_3
    {
        get { return PlayerPrefs.GetInt("Prologue3", 0); }
        set { PlayerPrefs.SetInt("Prologue3", value); }
    }
    public static int CUT_Prologue_4
    {
        get { return PlayerPrefs.GetInt("Prologue4", 0); }
        set { PlayerPrefs.SetInt("Prologue4", value); }
    }
    public static int CUT_Prologue_5
    {
        get { return PlayerPrefs.GetInt("Prologue5", 0); }
        set { PlayerPrefs.SetInt("Prologue5", value); }
    }

    public static bool PushNotification
    {
        // Uses GetBoolean's default of 0, unlike the int Push property on the same key, which
        // defaults to 1.
        get { return GetBoolean("Push"); }
        set { SetBoolean("Push", value); }
    }

    /// <summary>
    /// Stored under "DeviceToken", not a key containing "Push".
    /// </summary>
    public static string PushDeviceToken
    {
        get { return GetString("DeviceToken"); }
        set { SetString("DeviceToken", value); }
    }

    /// <summary>
    /// The integer is an index into a sorting choice for each screen, starting at 0 when unset; the
    /// matching _UP flag beside it defaults to true.
    /// </summary>
    public static int Sort_DeckMode_Hero
    {
        get { return PlayerPrefs.GetInt("Sort_DeckMode_Hero", 0); }
        set { PlayerPrefs.SetInt("Sort_DeckMode_Hero", value); }
    }

    public static bool Sort_DeckMode_Hero_UP
    {
        get { return GetBoolean("Sort_DeckMode_Hero_UP", 1); }
        set { SetBoolean("Sort_DeckMode_Hero_UP", value); }
    }

    public static int Sort_DeckMode_Unit
    {
        get { return PlayerPrefs.GetInt("Sort_DeckMode_Unit", 0); }
        set { PlayerPrefs.SetInt("Sort_DeckMode_Unit", value); }
    }

    public static bool Sort_DeckMode_Unit_UP
    {
        get { return GetBoolean("Sort_DeckMode_Unit_UP", 1); }
        set { SetBoolean("Sort_DeckMode_Unit_UP", value); }
    }
    public static int Sort_HeroManage_Hero
    {
        get { return PlayerPrefs.GetInt("Sort_HeroManage_Hero", 0); }
        set { PlayerPrefs.SetInt("Sort_HeroManage_Hero", value); }
    }

    public static bool Sort_HeroManage_Hero_UP
    {
        get { return GetBoolean("Sort_HeroManage_Hero_UP", 1); }
        set { SetBoolean("Sort_HeroManage_Hero_UP", value); }
    }

    public static int Sort_HeroManage_Equip
    {
        get { return PlayerPrefs.GetInt("Sort_HeroManage_Equip", 0); }
        set { PlayerPrefs.SetInt("Sort_HeroManage_Equip", value); }
    }

    public static bool Sort_HeroManage_Equip_UP
    {
        get { return GetBoolean("Sort_HeroManage_Equip_UP", 1); }
        set { SetBoolean("Sort_HeroManage_Equip_UP", value); }
    }

    public static int Sort_UnitManage_Unit
    {
        get { return PlayerPrefs.GetInt("Sort_UnitManage_Unit", 0); }
        set { PlayerPrefs.SetInt("Sort_UnitManage_Unit", value); }
    }

    public static bool Sort_UnitManage_Unit_UP
    {
        get { return GetBoolean("Sort_UnitManage_Unit_UP", 1); }
        set { SetBoolean("Sort_UnitManage_Unit_UP", value); }
    }

    /// <summary>
    /// Like the other sort pairs, this int and the _UP boolean below it are separate keys, so
    /// resetting one leaves the other unchanged.
    /// </summary>
    public static int Sort_EquipLevelUP
    {
        get { return PlayerPrefs.GetInt("Sort_EquipLevelUP", 0); }
        set { PlayerPrefs.SetInt("Sort_EquipLevelUP", value); }
    }

    public static bool Sort_EquipLevelUP_UP
    {
        get { return GetBoolean("Sort_EquipLevelUP_UP", 1); }
        set { SetBoolean("Sort_EquipLevelUP_UP", value); }
    }
}
