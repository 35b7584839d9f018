/*
 * Entity enums. ENTITY_TYPE is a bit-flag set whose combined members join single bits; race, class
 * and summon kind are plain enums.
 */
using UnityEngine;


[System.Flags]
public enum ENTITY_TYPE
{
	HERO = 0x00000001,
	UNIT = 0x00000002,
	MONSTER = 0x00000004,
	STRUCTURE_TOWER = 0x00000008,
	INVIS = 0x00000010,
	
	COMMON_ENTITY = HERO | UNIT | MONSTER,
	COMMON_UNIT = UNIT | MONSTER,
	
	COMMON_ALL = HERO | UNIT | MONSTER | STRUCTURE_TOWER,
	/// <summary>
	/// ALL sets every bit except the sign bit, so it also covers INVIS, which COMMON_ALL leaves
	/// out.
	/// </summary>
	ALL = 0x7FFFFFFF
}

public enum ENTITY_RACE
{
	orc,
	human,
	dwarf,
	elf,
	other,
	invis,
}

public enum ENTITY_CLASS_TYPE
{
	melee,
	tank,
	range,
	support,
	magic,
	structure,
	summon,
}

public enum ENTITY_SUMMON_TYPE
{
	Normal,
	Summon
}
