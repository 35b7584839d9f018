/// <summary>
/// The PVE stage being played: its code and the mode of its current step (the step data live in
/// GameWorld's PVEInfoManager).
/// </summary>
public class PVEStage
{
	static PVEStage m_Instance = null;

	public int m_nStageCode;

	public static PVEStage Get()
	{
		if (m_Instance == null)
		{
			m_Instance = new PVEStage();
		}
		return m_Instance;
	}

	public void SetStage(int stageCode)
	{
		m_nStageCode = stageCode;
	}

	public PVEInfoManager.StepInfo GetStep()
	{
		if (GameWorld.Get() == null || GameWorld.Get().GetPveInfo() == null)
			return null;
		return GameWorld.Get().GetPveInfo().GetCurStepInfo();
	}

	public PVEGameType GetGameMode()
	{
		PVEInfoManager.StepInfo step = GetStep();
		if (step == null)
			return PVEGameMode.PVE_SINARIO;
		return step.GetStepGameType();
	}
}
