using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Fixed game rules and the names the UI builds from table values (sprites, class and race
/// names). The rule values come from the tables (commonInfo, makingInfo, equipCommonInfo), so a
/// table patch changes them; the codes below say which row holds which value.
/// </summary>
public static class CommonDefine
{
	// commonInfo codes of the rule values read below.
	const long CODE_DECK_HERO_SLOT          = 101;
	const long CODE_DECK_UNIT_SLOT          = 102;
	const long CODE_DECK_UNIT_MAX_COUNT     = 103;
	const long CODE_DECK_UNIT_MAX_COST      = 104;
	const long CODE_DECK_MAX_COUNT          = 105;
	const long CODE_DECK_ADD_GOLD           = 106;
	const long CODE_ITEM_ENCHANT_NEED       = 107;
	const long CODE_UPGRADE_UNIT_MAX_COUNT  = 108;
	const long CODE_UPGRADE_UNIT_MAX_LEVEL  = 109;
	const long CODE_HERO_MAX_ENCHANT        = 110;
	const long CODE_HERO_TOKEN_TO_ESSENCE   = 111;
	const long CODE_HERO_ESSENCE_TO_TOKEN   = 112;

	// The single row of makingInfo and equipCommonInfo.
	const long CODE_RULE_ROW                = 1;

	static int GetCommonParam(long code)
	{
		commonInfo info = null;
		if (TableManager.Get() != null && TableManager.Get().m_CommonInfoTable != null
			&& TableManager.Get().m_CommonInfoTable.GetData(code, out info))
		{
			return (int)info.param;
		}
		return 0;
	}

	/// <summary>
	/// Instantiates prefab under parent (local position, rotation and scale reset) on the next
	/// frame and hands the copy to callback. Run it with StartCoroutine.
	/// </summary>
	public static IEnumerator CreateObject(GameObject prefab, Transform parent, Action<GameObject> callback)
	{
		yield return null;

		GameObject obj = null;
		if (prefab != null)
		{
			obj = UnityEngine.Object.Instantiate(prefab) as GameObject;
			obj.transform.parent = parent;
			obj.transform.localPosition = Vector3.zero;
			obj.transform.localRotation = Quaternion.identity;
			obj.transform.localScale = Vector3.one;
		}

		if (callback != null)
		{
			callback(obj);
		}
	}

	// Kept as int: the mission kind travels as an int (RecvMissionInfo.m_nType, mission/reward).
	public static class MissionType
	{
		public const int Day = 0;
		public const int Season = 1;
		public const int Achievement = 2;
	}

	/// <summary>
	/// Item codes used as awards (supply tickets: 201 gold ticket, 203 instant ticket, as UIListItem_Supply sends them).
	/// </summary>
	public class IGAwardType
	{
		public static readonly IGAwardType GoldTicket           = new IGAwardType(201);
		public static readonly IGAwardType ImmediatelyComplete  = new IGAwardType(203);

		readonly int m_nCode;

		IGAwardType(int code)
		{
			m_nCode = code;
		}

		public int ToInt()
		{
			return m_nCode;
		}
	}

	public static class CommonInfo
	{
		public static int GetDeckHeroSlotCount()        { return GetCommonParam(CODE_DECK_HERO_SLOT); }
		public static int GetDeckUnitSlotCount()        { return GetCommonParam(CODE_DECK_UNIT_SLOT); }
		public static int GetDeckUnitMaxCount()         { return GetCommonParam(CODE_DECK_UNIT_MAX_COUNT); }
		public static int GetDeckUnitMaxCost()          { return GetCommonParam(CODE_DECK_UNIT_MAX_COST); }
		public static int GetDeckMaxDeckCount()         { return GetCommonParam(CODE_DECK_MAX_COUNT); }
		public static int GetItemEnchantNeedCount()     { return GetCommonParam(CODE_ITEM_ENCHANT_NEED); }
		public static int GetUpgradeUnitMaxCount()      { return GetCommonParam(CODE_UPGRADE_UNIT_MAX_COUNT); }
		public static int GetUpgradeUnitMaxLevel()      { return GetCommonParam(CODE_UPGRADE_UNIT_MAX_LEVEL); }

		/// <summary>
		/// Gold to open one more deck. UI_DeckInfo passes the index of the last deck minus one
		/// (-1 while there is one deck), so the second deck costs the base price, the third twice
		/// that, and so on.
		/// </summary>
		public static int GetDeckAddNeedGold(int deckIndex)
		{
			return GetCommonParam(CODE_DECK_ADD_GOLD) * Math.Max(deckIndex + 2, 1);
		}
	}

	public static class Hero
	{
		public static int MaxEnchantLevel()     { return GetCommonParam(CODE_HERO_MAX_ENCHANT); }

		/// <summary>Hero tokens given for one universal essence.</summary>
		public static int TokenToEssence()      { return GetCommonParam(CODE_HERO_TOKEN_TO_ESSENCE); }

		/// <summary>Universal essences that stand in for one missing hero token.</summary>
		public static int EssenceToToken()      { return GetCommonParam(CODE_HERO_ESSENCE_TO_TOKEN); }
	}

	public static class MakingInfo
	{
		static makingInfo GetRow()
		{
			makingInfo info = null;
			if (TableManager.Get() != null && TableManager.Get().m_MakingInfoTable != null)
			{
				TableManager.Get().m_MakingInfoTable.GetData(CODE_RULE_ROW, out info);
			}
			return info;
		}

		public static int GetDefaultSupplySlot()
		{
			makingInfo info = GetRow();
			return info != null ? info.defaultSupplySlot : 0;
		}

		public static int GetNormalSupplyNeedGold()
		{
			makingInfo info = GetRow();
			return info != null ? info.normalNeedGold : 0;
		}

		public static int GetNormalSupplyNeedElixir()
		{
			makingInfo info = GetRow();
			return info != null ? info.normalNeedElixir : 0;
		}

		public static int GetNormalSupplyImmediateCommitTicket()
		{
			makingInfo info = GetRow();
			return info != null ? info.normalImmediateTicket : 0;
		}

		public static int GetHeroSupplyNeedGold()
		{
			makingInfo info = GetRow();
			return info != null ? info.heroNeedGold : 0;
		}

		public static int GetHeroSupplyNeedElixir()
		{
			makingInfo info = GetRow();
			return info != null ? info.heroNeedElixir : 0;
		}

		public static int GetHeroSupplyImmediateCommitTicket()
		{
			makingInfo info = GetRow();
			return info != null ? info.heroImmediateTicket : 0;
		}

		/// <summary>
		/// Diamonds to open supply slot number slot (1-based); slots past the list cost the last
		/// price in it.
		/// </summary>
		public static int GetSlotExtendValue(int slot)
		{
			makingInfo info = GetRow();
			if (info == null || info.slotExtendDia == null || info.slotExtendDia.Count == 0)
			{
				return 0;
			}
			int index = Math.Min(Math.Max(slot - 1, 0), info.slotExtendDia.Count - 1);
			return info.slotExtendDia[index];
		}
	}

	public static class EquipCommonInfo
	{
		static equipCommonInfo GetRow()
		{
			equipCommonInfo info = null;
			if (TableManager.Get() != null && TableManager.Get().m_EquipCommonInfoTable != null)
			{
				TableManager.Get().m_EquipCommonInfoTable.GetData(CODE_RULE_ROW, out info);
			}
			return info;
		}

		/// <summary>Gold paid per exp point a level-up material gives.</summary>
		public static float GetLevelUpExpToGold()
		{
			equipCommonInfo info = GetRow();
			return info != null ? (float)info.levelUpExpToGold : 0f;
		}

		/// <summary>Elixir paid per exp point a level-up material gives.</summary>
		public static float GetLevelUpExpToElixir()
		{
			equipCommonInfo info = GetRow();
			return info != null ? (float)info.levelUpExpToElixir : 0f;
		}
	}

	/// <summary>
	/// Equipment: slot 1 weapon, 2 armor, 3 and 4 accessories. A weapon's type is the attack type
	/// it suits (normal, piercing, magical), an armor's the defence type (light, heavy).
	/// </summary>
	public static class Equip
	{
		static readonly string[] GRADE_NAME  = { "Common", "Uncommon", "Rare", "Epic", "Legendary" };
		static readonly string[] GRADE_COLOR = { "[ffffff]", "[7fff7f]", "[5fafff]", "[c07fff]", "[ffbf3f]" };

		/// <summary>The equip slot of a hero's slot number: both accessory slots take slot 3 items.</summary>
		public static int ConvertTypeToSlot(int type)
		{
			return type >= 3 ? 3 : type;
		}

		public static string GetItemGrade(int grade)
		{
			return GRADE_NAME[Math.Min(Math.Max(grade - 1, 0), GRADE_NAME.Length - 1)];
		}

		/// <summary>An NGUI colour tag for the grade.</summary>
		public static string GetItemGradeColor(int grade)
		{
			return GRADE_COLOR[Math.Min(Math.Max(grade - 1, 0), GRADE_COLOR.Length - 1)];
		}

		public static string GetItemType(string type)
		{
			switch (type)
			{
				case "normal":      return "Blade";
				case "piercing":    return "Bow";
				case "magical":     return "Staff";
				case "light":       return "Light Armor";
				case "heavy":       return "Heavy Armor";
				case "accessory":   return "Accessory";
			}
			return string.Empty;
		}

		public static string GetItemType_SpriteName(string type)
		{
			return string.IsNullOrEmpty(type) ? string.Empty : "Equip_Type_" + type;
		}
	}

	public static class UI
	{
		/// <summary>Seconds a press must be held to count as a long press.</summary>
		public static float Button_Press_Time = 0.5f;

		/// <summary>The heroes a new player may pick as the first one.</summary>
		public static long[] SelectCharterCode = { 1002100, 1004100, 1010200 };

		public enum SkillState
		{
			Normal_State,
			Enchant_State,
		}

		static readonly string[] PVP_GRADE_NAME = { "Bronze", "Silver", "Gold", "Platinum", "Diamond", "Master" };

		/// <summary>Grade name of a 1-based PVP grade.</summary>
		public static string GetPVPRankingGrade(int grade)
		{
			if (grade >= 1 && grade <= PVP_GRADE_NAME.Length)
			{
				return PVP_GRADE_NAME[grade - 1];
			}
			return "Grade " + grade;
		}

		/// <summary>Portrait sprite of a profile code (profileInfo codes start at 9200000).</summary>
		public static string GetPictureName(int code)
		{
			return "Picture_" + code;
		}

		/// <summary>Flag sprite of a nation code, from countryInfo.</summary>
		public static string GetNationName(int code)
		{
			countryInfo info = null;
			if (TableManager.Get() != null && TableManager.Get().m_CountyInfoTable != null
				&& TableManager.Get().m_CountyInfoTable.GetData(code, out info))
			{
				return info.icon;
			}
			return string.Empty;
		}

		public static string Crest_IconName(string code)
		{
			return "Crest_" + code;
		}

		/// <summary>
		/// Icon of a reward code: the resources (101 gold, 102 elixir, 103 diamond, 104 honor,
		/// 105 universal essence, 106 stamina) have their own, any other item is Icon_Item_code.
		/// </summary>
		public static string GetMailItemIconName(long code)
		{
			switch (code)
			{
				case 101: return "Icon_Gold";
				case 102: return "Icon_Elixir";
				case 103: return "Icon_Dia";
				case 104: return "Icon_Honor";
				case 105: return "Icon_Essence";
				case 106: return "Icon_Stamina";
			}
			return "Icon_Item_" + code;
		}

		/// <summary>Icon of an attendance reward; a large amount of a resource shows its pile icon.</summary>
		public static string GeAttendceItemIconName(int code, int count)
		{
			string name = GetMailItemIconName(code);
			if (code >= 101 && code <= 106 && count >= 100)
			{
				name += "_Pile";
			}
			return name;
		}

		/// <summary>Name of the attackRangeInfo band [min, max] that holds range.</summary>
		public static string GetAttackRangeName(int range)
		{
			if (TableManager.Get() != null && TableManager.Get().m_AttackRangeInfoTable != null)
			{
				foreach (attackRangeInfo info in TableManager.Get().m_AttackRangeInfoTable.dataMap.Values)
				{
					if (range >= info.min && range <= info.max)
					{
						return info.name;
					}
				}
			}
			return string.Empty;
		}

		/// <summary>Name of the attackSpeedInfo band [min, max] that holds speed.</summary>
		public static string GetAttackSpeedName(int speed)
		{
			if (TableManager.Get() != null && TableManager.Get().m_AttackSpeedInfoTable != null)
			{
				foreach (attackSpeedInfo info in TableManager.Get().m_AttackSpeedInfoTable.dataMap.Values)
				{
					if (speed >= info.min && speed <= info.max)
					{
						return info.name;
					}
				}
			}
			return string.Empty;
		}

		/// <summary>Name of the moveSpeedInfo band [min, max] that holds speed.</summary>
		public static string GetMoveSpeedName(int speed)
		{
			if (TableManager.Get() != null && TableManager.Get().m_MoveSpeedInfoTable != null)
			{
				foreach (moveSpeedInfo info in TableManager.Get().m_MoveSpeedInfoTable.dataMap.Values)
				{
					if (speed >= info.min && speed <= info.max)
					{
						return info.name;
					}
				}
			}
			return string.Empty;
		}

		public static class Hero
		{
			// Vocabulary of the table strings (the skill conditions name the same words).
			static readonly string[] JOB_CLASS   = { "tank", "melee", "range", "magic", "support" };
			static readonly string[] RACE        = { "human", "dwarf", "orc", "elf" };
			static readonly string[] ATTACK_TYPE = { "normal", "piercing", "magical" };

			static string Capital(string word)
			{
				return string.IsNullOrEmpty(word) ? string.Empty : char.ToUpper(word[0]) + word.Substring(1);
			}

			/// <summary>Sort order of a class; 0 for an unknown one.</summary>
			public static int GetHeroJobClass_Int(string type)
			{
				return Array.IndexOf(JOB_CLASS, type) + 1;
			}

			public static string GetJobClass_Name(string type)
			{
				return Capital(type);
			}

			public static string GetJobClass_Icon(string type)
			{
				return "Icon_Class_" + type;
			}

			/// <summary>Class sprite of cards and slots; big for the large frame.</summary>
			public static string GetJobClass_SpriteName(string type, bool big = false)
			{
				return (big ? "Char_Type_Big_" : "Char_Type_") + type;
			}

			/// <summary>Sort order of a race; 0 for an unknown one.</summary>
			public static int GetRacial_ToInt(string race)
			{
				return Array.IndexOf(RACE, race) + 1;
			}

			public static string GetRacial_Name(string race)
			{
				return Capital(race);
			}

			public static string GetRacial_Icon(string race)
			{
				return "Icon_Race_" + race;
			}

			/// <summary>Sort order of an attack type (also a weapon's type); 0 for an unknown one.</summary>
			public static int GetAttackType_Int(string type)
			{
				return Array.IndexOf(ATTACK_TYPE, type) + 1;
			}

			public static string GetAttackType_Name(string type)
			{
				return Capital(type);
			}

			public static string GetDefecneType_Name(string type)
			{
				return Capital(type);
			}
		}

		/// <summary>
		/// A hero token item shares the digits of its hero: hero 1xxxxxx, token 6xxxxxx.
		/// </summary>
		public static class Item
		{
			/// <summary>The hero of a token code; 0 when the code is no hero token.</summary>
			public static long ConvertTokenToHero(string tokenCode)
			{
				long code;
				if (!string.IsNullOrEmpty(tokenCode) && tokenCode.Length == 7 && tokenCode[0] == '6'
					&& long.TryParse("1" + tokenCode.Substring(1), out code))
				{
					return code;
				}
				return 0;
			}

			/// <summary>The token of a hero code; 0 when the code is no hero.</summary>
			public static long ConvertHeroToToken(string heroCode)
			{
				long code;
				if (!string.IsNullOrEmpty(heroCode) && heroCode.Length == 7 && heroCode[0] == '1'
					&& long.TryParse("6" + heroCode.Substring(1), out code))
				{
					return code;
				}
				return 0;
			}
		}
	}
}
