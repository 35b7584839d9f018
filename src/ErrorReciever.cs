using UnityEngine;

/// <summary>
/// Collects errors of the battle world (e.g. lock-step sync errors) and writes them to the log.
/// </summary>
public class ErrorReciever
{
	static ErrorReciever m_Instance = null;

	public static ErrorReciever Get()
	{
		if (m_Instance == null)
		{
			m_Instance = new ErrorReciever();
		}
		return m_Instance;
	}

	public void OnLog(string strCondition, string strStackTrace, LogType eType)
	{
		string strMsg = strCondition + " " + strStackTrace;
		if (eType == LogType.Error || eType == LogType.Exception || eType == LogType.Assert)
			Debug.LogError(strMsg);
		else if (eType == LogType.Warning)
			Debug.LogWarning(strMsg);
		else
			Debug.Log(strMsg);
	}
}
