/*
 * Enums for PVE play: six game modes, eleven state values from NONE to BATTLEEND, and step
 * outcomes.
 */
using UnityEngine;

public enum PVEGameType
{ 
	extermination					=  0,   // 섬멸모드
	objectDefense					=  1,   // 기지방어모드
	timeAttack						=  2,   // 시간생존모드
	conquer							=  3,   // 축성모드
	escort							=  4,   // 호위모드
	monsterSnipe					=  5,   // 몬스터사냥모드

}; 

public enum PVESTATE
{
	NONE							= 0,
	INIT_SETTING					= 1,
	STARTDIALOG						= 2,
	BOSSPRODUCE						= 3,
	STARTDEPLOY						= 4,
	PVEPLAY							= 5,
	BOSS_KILL						= 6,
	ENDDIALOG						= 7,
	STEPNEXT						= 8,
	STEPSTARTCOUNT					= 9,
	BATTLEEND						= 10,
}; 

public enum PVESTEPENDSTATE
{
	/// <summary>
	/// A default-initialized field of this enum is 0, which is STATE_DEPEAT, not STATE_NONE.
	/// </summary>
	STATE_NONE						= -1,
	STATE_DEPEAT					=  0,
	STATE_WIN						=  1,
	STATE_NEXTSTEP					=  2,
}; 
