/*
 * Model kinds for map objects, numbered from zero, so MAX equals 17, the count of entries above
 * it.
 */
using UnityEngine;

public enum MAPOBJECT_MODEL_TYPE
{
	BG_Crystal_Blue01 = 0,
	BG_Crystal_Red01,
	BG_Gate_01,
	BG_PVE03_Buoy01,
	BG_PVE03_Buoy02,
	BG_PVP03_Castle,
	BG_PVP03_Castle_B,
	BG_PVP03_Castle_Blue01,
	BG_PVP03_Castle_Blue01_B,
	BG_PVP03_Castle_Red01,
	BG_PVP03_Castle_Red01_B,
	BG_PVP_Dragon01_Blue,
	BG_PVP_Dragon01_Broken_Blue,
	BG_PVP_Dragon01_Red,
	BG_PVP_Dragon01_Red_Broken,
	HolyArk_001,
	Tower_Chest_001,
	MAX
};
