/// <summary>
/// Game modes of a PVE stage as PVEStage.GetGameMode() reports them (a PVEGameType). The scenario
/// (campaign) stages are played as extermination: the hero enters at the step's hero position.
/// </summary>
public static class PVEGameMode
{
	public const PVEGameType PVE_SINARIO = PVEGameType.extermination;
}
