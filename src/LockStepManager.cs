/*
 * Turns elapsed time into fixed 33 ms frames for a networked match and groups those frames into
 * lock-step turns. Each turn runs m_nFrameCntPerLockStep ordinary frames. The turn's closing frame
 * only proceeds once every player has marked that turn ready through SetReadyLockStepTurn, and
 * each player's report stores a value that is compared for sync. Callers run Start, then poll
 * IsNextTurn each update, and call ProcessLockStepTurn after a LockStepTurn result. That call
 * resets the frame count and advances the turn. Ready records live in a list kept sorted by turn.
 */
using UnityEngine;
using System.Collections.Generic;
public class LockStepManager
{
	private int m_nMaxPlayerNum;
	/// <summary>
	/// Frame length in milliseconds. Accumulated time is consumed in chunks of this size.
	/// </summary>
	private readonly int m_nFrameDuration;
    private int m_nNetworkCheckTerm;
	/// <summary>
	/// Turns between the current turn and the turn an action is scheduled for. Start pre-marks this
	/// many turns ready so the first turns have reports.
	/// </summary>
	private int m_nActionDelayTurnNum;
	/// <summary>
	/// Game frames per lock-step turn. Start derives it from travel time: 100 ms gives 100/33+1 =
	/// 4.
	/// </summary>
	private int m_nFrameCntPerLockStep;
    /// <summary>
    /// Holds the same value as m_nFrameCntPerLockStep. It is also the frame count used when
    /// IsNextTurn fills in a departed opponent's report.
    /// </summary>
    public int nFrameTrunByPing { get; private set; }
	/// <summary>
	/// Set to 1000 by Start. It is passed with each delta to GameWorldUtil.GetMultiple to get the
	/// time added to the accumulators.
	/// </summary>
	public int m_nTimeScale;
	private int m_nLockStepTurn;
    /// <summary>
    /// Counts every frame advanced, ordinary or turn-closing. Start does not reset it.
    /// </summary>
    private int m_nFrameTurn;
	/// <summary>
	/// Frames already run in the current turn. Only ProcessLockStepTurn resets it.
	/// </summary>
	private int m_nFrameCnt;
    /// <summary>
    /// Time accumulated but not yet consumed as frames.
    /// </summary>
    private int m_nProcessTime;

    private bool m_bActive;
	public bool bActive { get { return m_bActive;} set { m_bActive = value;} }
    /// <summary>
    /// When set, IsNextTurn fills in the opponent's missing report by copying the local player's
    /// value.
    /// </summary>
    public bool bOtherOut;

    private int m_nLogicProcessTime;
    /// <summary>
    /// Frames per second of logic time. For example, 300 frames over 10000 ms gives 30. It returns
    /// 0 before any time is counted, which avoids dividing by zero.
    /// </summary>
    public int nLogicFrame { get { if (m_nLogicProcessTime == 0) return 0; return (m_nFrameTurn * 1000 / m_nLogicProcessTime); }}



	/// <summary>
	/// Milliseconds spent stalled waiting for reports. It is reset when a turn completes or a delay
	/// popup fires.
	/// </summary>
	private int m_nDelayTimer = 0;

	/// <summary>
	/// Per-turn record of which players have reported and the value each sent, indexed by the
	/// player type cast to int.
	/// </summary>
	public class LockStepTurnReady
	{
		private int m_nLockStepTurn;
		
		private bool[] m_bReadyState;
		/// <summary>
		/// Holds one value per player. lValue reads the entry at index 0.
		/// </summary>
		public long[] m_lValues;

		/// <summary>
		/// Frame count for this turn. It is taken only from Player1's report.
		/// </summary>
		public int nFrameTurnPerLockStep = 0;

		public int nLockStepTurn
		{
			get{
				return m_nLockStepTurn;
			}
		}

		public long lValue
		{
			get{
				return m_lValues[0];
			}
		}

		/// <summary>
		/// Both arrays are sized to the player count. A player type whose int value is not below
		/// nMaxPlayerNum throws IndexOutOfRangeException in the setters and checks.
		/// </summary>
		public LockStepTurnReady(int nMaxPlayerNum, int nLockStepTurn)
		{
			m_nLockStepTurn = nLockStepTurn;

			m_bReadyState = new bool[nMaxPlayerNum];
			m_lValues = new long[nMaxPlayerNum];

			for (int i =0; i < m_bReadyState.Length; i++)
			{
				m_bReadyState[i] = false;
				m_lValues[i] = 0;
			}
		}

		/// <summary>
		/// A repeated report for the same player overwrites the stored value.
		/// </summary>
		public void SetUserReady(ZALRANEXPlayerType eType, long value)
		{
			m_bReadyState[(int)eType] = true;
			m_lValues[(int)eType] = value;
		}

		public bool CheckUserReady(ZALRANEXPlayerType ePlayerType)
		{
			return m_bReadyState[(int)ePlayerType];
		}

		public bool CheckAllUserReady()
		{
			bool bResult = true;

			for (int i = 0; i < m_bReadyState.Length; ++i)
			{
				if (m_bReadyState[i] == false)
				{
					bResult = false;
					break;
				}
			}

			if(bResult == true)
			{
				//안전하게 아래의값이 다 같은지 검증
				for (int i = 0; i < m_lValues.Length; ++i)
				{
					// Zeros are treated as unset and skipped. A mismatch is only logged and the
					// result stays true: values {5, 7} log "7 VS 5".
					if (i != 0 && m_lValues[i] != m_lValues[i - 1] && m_lValues[i] != 0 && m_lValues[i - 1] != 0)
					{
                        if(ErrorReciever.Get() != null)
						    ErrorReciever.Get().OnLog("SyncError!!!", m_lValues[i]+" VS "+ m_lValues[i - 1], LogType.Error);
					}
				}

			}
			return bResult;
		}

		/// <summary>
		/// Lists player types with no report, in index order. The list is empty when everyone is
		/// ready.
		/// </summary>
		public List<ZALRANEXPlayerType> GetNotReadyUsers()
		{
			List<ZALRANEXPlayerType> listNotReadyUser = new List<ZALRANEXPlayerType>();

			for (int i = 0; i < m_bReadyState.Length; ++i)
			{
				if (m_bReadyState[i] == false)
				{
					listNotReadyUser.Add((ZALRANEXPlayerType)i);
				}
			}

			return listNotReadyUser;
		}
	}

	/// <summary>
	/// SetReadyLockStepTurn keeps this sorted by ascending turn. It holds at most one record per
	/// turn, because a record is only created when the lookup finds none.
	/// </summary>
	private List<LockStepTurnReady> m_listReadyUsers = new List<LockStepTurnReady>();

	public enum LockStepState
	{
		GameFrameTurn,
		LockStepTurn,
		WaitTurn
	}

    public LockStepManager()
    {
        // Defaults before Start are 2 frames per turn and an action delay of 1 turn.
        nFrameTrunByPing = m_nFrameCntPerLockStep= 2;
        m_nActionDelayTurnNum = 1;
        m_nProcessTime = 0;
        m_nLockStepTurn = 0;
        m_nFrameTurn = 0;
        m_nFrameDuration = 33;
        m_bActive = false;
        m_nNetworkCheckTerm = 20;
    }

    /// <summary>
    /// Resets turn and time counters, but not m_nFrameCnt or m_nFrameTurn. A negative travel time
    /// keeps the previous frames-per-turn value, and 70 ms gives 3.
    /// </summary>
    public void Start(int nMaxPlayer, int nTravelTime)
	{
		m_nMaxPlayerNum = nMaxPlayer;
		m_nProcessTime = 0;
		m_nLockStepTurn = 0;
        m_bActive = true;
        m_nLogicProcessTime = 0;

        m_nTimeScale = 1000;
        if(nTravelTime >= 0)
        {
            m_nFrameCntPerLockStep = nFrameTrunByPing = (nTravelTime / m_nFrameDuration) + 1;
        }
        // Turns below the action delay get a ready report with value 0 from both players, so turn
        // 0 can close without waiting. m_nMaxPlayerNum must already be set because records size
        // their arrays from it.
        for(int i=0; i<m_nActionDelayTurnNum; ++i)
        {
            SetReadyLockStepTurn(ZALRANEXPlayerType.Player1, i, 0, m_nFrameCntPerLockStep);
            SetReadyLockStepTurn(ZALRANEXPlayerType.Player2, i, 0, m_nFrameCntPerLockStep);
        }

        Debug.Log("LockStep Start\n TravelTime = " + nTravelTime + " FrameCnt = " + m_nFrameCntPerLockStep);
	}

	private bool CheckAllUserReady()
	{
		bool result = true;

		if (m_nMaxPlayerNum <= 0)
		{
			result = false;
		}

		result = CheckAllUserReady(m_nLockStepTurn);
		return result;
	}

    /// <summary>
    /// Untimed stepping: advances one frame per call and checks neither elapsed time nor readiness.
    /// Once the turn's frames are done, it returns LockStepTurn on every call until
    /// ProcessLockStepTurn resets m_nFrameCnt.
    /// </summary>
    public LockStepState IsNextTurn()
    {
        if(m_bActive == false)
            return LockStepState.WaitTurn;

        if (m_nFrameCnt < m_nFrameCntPerLockStep)
        {
            m_nProcessTime = m_nFrameDuration;
            ++m_nFrameCnt;
            ++m_nFrameTurn;
            return LockStepState.GameFrameTurn;
        }
        
        ++m_nFrameTurn;
        return LockStepState.LockStepTurn;
    }

	/// <summary>
	/// Consumes at most one frame of accumulated time per call. With two frames per turn both
	/// already run and 40 ms pending, a ready turn returns LockStepTurn and leaves 7 ms. An unready
	/// turn returns WaitTurn.
	/// </summary>
	public LockStepState IsNextTurn(int nDeltaMilliSec, bool bTimeCheck)
	{
        if(m_bActive == false)
            return LockStepState.WaitTurn;

        int nFrameTCnt = GameWorldUtil.GetMultiple(nDeltaMilliSec, m_nTimeScale);
        // With bTimeCheck false no time is added, so the call can only drain time that has already
        // accumulated.
        if(bTimeCheck)
        {
            if (m_nProcessTime < 0)
            {
                Debug.Log("LockStep TIME ERROR!!! m_nProcessTime -_-;");
            }

            m_nProcessTime += nFrameTCnt;
            m_nLogicProcessTime += nFrameTCnt;
        }

        if (m_nProcessTime >= m_nFrameDuration)
        {
            if(m_nFrameCnt < m_nFrameCntPerLockStep)
            {
                ++m_nFrameTurn;
                m_nProcessTime -= m_nFrameDuration;
                ++m_nFrameCnt;
                return LockStepState.GameFrameTurn;
            }
            else
            {
                if (CheckAllUserReady())
                {
                    m_nDelayTimer = 0;
                    m_nProcessTime -= m_nFrameDuration;
                    ++m_nFrameTurn;
                    return LockStepState.LockStepTurn;
                }
                else
                {
                    // A departed opponent's missing report for this turn is filled with the local
                    // player's value and the ping-based frame count. The turn can then close on a
                    // later call.
                    if(bOtherOut)
                    {
                        LockStepTurnReady ready = GetReadyData(m_nLockStepTurn);
                        ZALRANEXPlayerType eOther = GameWorld.Get().GetEnemyUserType(GameWorld.Get().eUserPlayerType);
                        if(CheckUserReady(eOther, m_nLockStepTurn) == false)
                        {
                            SetReadyLockStepTurn(eOther, m_nLockStepTurn, ready.m_lValues[(int)GameWorld.Get().eUserPlayerType], nFrameTrunByPing); 
                        }
                    }

                    // Time spent stalled is taken back out of m_nProcessTime rather than kept as a
                    // backlog of frames.
                    if(bTimeCheck)
                    {
                        m_nProcessTime -= nDeltaMilliSec;
                    }

                    m_nDelayTimer += nDeltaMilliSec;
                    // With 16 ms deltas, the popup and delay event fire on the 63rd stalled call
                    // (1008 > 1000 ms), and counting then restarts.
                    if(m_nDelayTimer > 1000)
                    {
                        UIInGame.Get().ShowWifiPopup();
                        m_nDelayTimer = 0;
                        GameWorldEventManager.Get().PostNotification(WORLD_EVENT_TYPE.GAME_PVP_LOCKSTEP_DELAY_ACCURED, m_nLockStepTurn);
                    }
                }
            }
        }

        return LockStepState.WaitTurn;
	}

	/// <summary>
	/// Must follow a LockStepTurn result. Otherwise IsNextTurn keeps reporting the same turn
	/// boundary.
	/// </summary>
	public void ProcessLockStepTurn()
	{
        m_nFrameCnt = 0;
		++m_nLockStepTurn;
	}

	public void RecieveCheckPingOK(int nIndex, long lTravelTime)
	{
		int nTime = (int)lTravelTime / 2;
        Debug.Log("Travel Time = " + nTime);
		Debug.Log("nFrameTrunByPing = " + nFrameTrunByPing);
	}

	public int GetNextActionTurn()
	{
		// For example, current turn 5 with a delay of 1 gives turn 6.
		return m_nLockStepTurn + m_nActionDelayTurnNum;
	}

	public int GetCurrentTurn()
	{
		return m_nLockStepTurn;
	}

	public int GetCurrentFrameTrun()
	{
		return m_nFrameTurn;
	}

	public int GetCurrentFrameTerm()
	{
		return m_nFrameDuration;
	}

	private bool CheckMaxPlayer(int nMaxPlayer)
	{
		// Values below the player count are accepted. With two players, 1 passes and 2 logs an
		// error.
		if(nMaxPlayer >= m_nMaxPlayerNum)
		{
			Debug.LogError("PlayerTypeError");
			return false;
		}
		return true;
	}

	private int SortAscendingByTurn(LockStepTurnReady obj1, LockStepTurnReady obj2)
	{
		int nIndex1 = obj1.nLockStepTurn;
		int nIndex2 = obj2.nLockStepTurn;

		if(nIndex1 == nIndex2) return 0;
		if(nIndex1 > nIndex2) return 1;
		return -1;
	}

	/// <summary>
	/// Linear scan that returns null when the turn has no record.
	/// </summary>
	private LockStepTurnReady GetUserReady (int nLockStepTurn)
	{
		LockStepTurnReady result = null;
		for (int i=0; i < m_listReadyUsers.Count; i++)
		{
			if(m_listReadyUsers[i].nLockStepTurn == nLockStepTurn)
			{
				result = m_listReadyUsers[i];
				break;
			}
		}
		return result;
	}

	public LockStepTurnReady RemoveReadyRange(int nStartIndex, int nEndIndex)
	{
		LockStepTurnReady result = null;

		// Removes turns in [nStartIndex, nEndIndex). Walking from the end means a removal does not
		// shift entries still to be visited.
		for (int i = m_listReadyUsers.Count - 1; i >= 0; --i)
		{
			if (m_listReadyUsers[i].nLockStepTurn >= nStartIndex 
				&& m_listReadyUsers[i].nLockStepTurn < nEndIndex)
			{
				m_listReadyUsers.Remove(m_listReadyUsers[i]);
			}
		}

		return result;
	}

	public int GetLastReadyTurn()
	{
		int nResult = 0;
		// Scans from the highest turn down and returns the first fully ready one, or 0 if none.
		// Each check can also log a sync mismatch.
		for (int i = m_listReadyUsers.Count - 1; i >= 0; --i)
		{
			if (m_listReadyUsers[i].CheckAllUserReady())
			{
				nResult = m_listReadyUsers[i].nLockStepTurn;
				break;
			}
		}
		return nResult;
	}

	public LockStepTurnReady GetReadyData(int nLockStepTurn)
	{
		return GetUserReady(nLockStepTurn);
	}

	public long GetReadyValue(ZALRANEXPlayerType ePlayerType, int nLockStepTurn)
	{
		// Returns 0 when the turn has no record.
		long nResultValue = 0;
		LockStepTurnReady data = GetUserReady(nLockStepTurn);
		if (data != null)
		{
			nResultValue = data.m_lValues[(int)ePlayerType];
		}
		return nResultValue;
	}

    /// <summary>
    /// Reference values per turn, read only in replay test mode. Turn n is compared with
    /// CheckData[n-2], so turn 5 uses CheckData[3].
    /// </summary>
    public long[] CheckData;

    public void SetCheckData(long[] data)
    {
        CheckData = data;
    }

	private bool CheckAllUserReady(int nLockStepTurn)
	{
		bool bResult = false;
		LockStepTurnReady data = GetUserReady(nLockStepTurn);
		if(data != null)
		{
			bResult = data.CheckAllUserReady();

            if(GameWorldInterface.Get()._replayTestMode)
            {
                if( data.nLockStepTurn-2 >= 0 && data.nLockStepTurn-2 < CheckData.Length)
                {
                    long check = CheckData[data.nLockStepTurn-2];
                    long real = data.lValue;

                    if(check != real)
                    {
                        Debug.Log("Error!!!!");
                    }
                }
            }
		}
		return bResult;
	}

	public bool CheckUserReady(ZALRANEXPlayerType eType, int nLockStepTurn)
	{
		bool bResult = false;
		LockStepTurnReady data = GetUserReady(nLockStepTurn);
		if(data != null)
		{
			bResult = data.CheckUserReady(eType);
		}
		return bResult;
	}

	/// <summary>
	/// The first report for a turn creates its record and re-sorts the list. Only Player1's
	/// non-negative frame count is stored, so -1 leaves the count unchanged.
	/// </summary>
	public void SetReadyLockStepTurn(ZALRANEXPlayerType eType, int nLockStepTurn, long value, int nFrameCnt)
	{
		LockStepTurnReady data = GetUserReady(nLockStepTurn);
		if(data == null)
		{
			data = new LockStepTurnReady(m_nMaxPlayerNum, nLockStepTurn);
			m_listReadyUsers.Add(data);
			m_listReadyUsers.Sort(SortAscendingByTurn);
		}

		data.SetUserReady(eType, value);
        if(eType == ZALRANEXPlayerType.Player1 && nFrameCnt >=0)
            data.nFrameTurnPerLockStep = nFrameCnt;

	}

	/// <summary>
	/// One value per record (the player-0 entry), in ascending turn order.
	/// </summary>
	public long[] GetValueList()
	{
		int nSize = m_listReadyUsers.Count;
		long[] nValues = new long[nSize];
		for(int i=0; i<nSize; ++i)
		{
			nValues[i] = m_listReadyUsers[i].lValue;
		}

		return nValues;
	}

	public int GetFrameCnt(int nLockStepTurn)
	{
		// Returns -1 when the turn has no record.
		int nFrameCnt = -1;
		LockStepTurnReady data = GetUserReady(nLockStepTurn);
		if(data != null)
		{
            nFrameCnt = data.nFrameTurnPerLockStep;
		}
		return nFrameCnt;
	}

	/// <summary>
	/// One entry per turn in [nStart, nEnd), with -1 for turns lacking a record. The array is empty
	/// when nEnd is not above nStart.
	/// </summary>
	public int[] GetFrameCntRange(int nStart, int nEnd)
	{
		List<int> list = new List<int>();
		for (int i = nStart; i < nEnd; ++i)
		{
			list.Add(GetFrameCnt(i));
		}
		return list.ToArray();
	}
}
