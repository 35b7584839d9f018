/// <summary>
/// Names of the active skill slot states as the AI reads them (values of ActiveSkillSlot.SKILL_SLOT_STATE).
/// </summary>
public class MyActiveSkillInformation
{
	public static class STATE
	{
		public const ActiveSkillSlot.SKILL_SLOT_STATE READY = ActiveSkillSlot.SKILL_SLOT_STATE.STANDBY;
	}
}
