// The row class lives in Common.Table.Entry (PVEHeroSkill.cs names it so); the alias lets the rest of
// the game name it plainly as skillInfo.
global using skillInfo = Common.Table.Entry.skillInfo;

using System.Collections.Generic;

namespace Common.Table.Entry
{
	/// <summary>
	/// Row of table "skillInfo": a skill as heroes, units and decks list it (icon, targeting, cooldown)
	/// and the active / continuous / passive parts it runs.
	/// </summary>
	public class skillInfo
	{
		public long code;
		public string icon;
		public string actionType;
		public string activeType;
		public string targetType;
		public string targetRelation;
		public int cooldown;
		public int maxRange;
		public int areaRange;
		public int useTime;
		public int delayTime;
		public int actionTime;
		public int useableInMez;
		public List<long> activeSkill;
		public List<long> contSkill;
		public List<long> passiveSkill;
	}
}
