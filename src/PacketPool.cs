using UnityEngine;

/// <summary>
/// Packet Header ID(S -> C)
/// </summary>
public enum PacketID
{
	// 기본 패각송수신확인
	Pack_Ping				= 0x0001,

	// 매칭서버
	Pack_Register			= 100,
	/// <summary>
	/// These are header IDs agreed with the other side; never renumber existing entries.
	/// </summary>
	Pack_RegisterOK			= 101,
	Pack_Complete			= 102,
	Pack_Cancel				= 103,
	Pack_CancelOK			= 104,
	Pack_Enter				= 105,
	Pack_EnterOK			= 106,
	Pack_Othercancel		= 107,
	Pack_Ready				= 108,
	Pack_Start				= 109,
	Pack_Relay_Ready		= 110,
	Pack_Relay_Command		= 111,
	Pack_Otherout			= 112,
	Pack_Gameover			= 113,
	Pack_GameoverOK			= 114,

	/// <summary>
	/// Relay ping pair: 115 asks, 116 answers.
	/// </summary>
	Pack_Relay_Ping			= 115,
	Pack_Relay_PingOK		= 116,
	Pack_Relay_Pass			= 117,

	Pack_Re_Enter			= 118,	// 리다이렉트로 다시 시작시 배틀서버에 접속완료
	Pack_Re_EnterOK			= 119,	// 리다이렉트로 다시 시작시 매칭서버에 재접속완료

	Pack_Other_Connect		= 120,	// 리다이렉트시 상대방이 접속완료
	/// <summary>
	/// Pack_Data_Check_OK is 126, not 122; don't assume request and reply are adjacent.
	/// </summary>
	Pack_Data_Check			= 121,
	Pack_Request_Turn		= 122,
	Pack_Response_Turn		= 123,
	Pack_Request_Turn_Range	= 124,
	Pack_Response_Turn_Range = 125,
	Pack_Data_Check_OK		= 126,

	// 유틸
	Pack_Error				= 10000,
	/// <summary>
	/// 65535 is the largest 16-bit unsigned value; every ID must stay at or below it.
	/// </summary>
	MAX_PACK				= 65535
};

/// <summary>
/// Each value equals the matching PacketID minus 120, e.g. Pack_Request_Turn 122 gives
/// PK_RP_RequestTurn 2.
/// </summary>
public enum PacketRelayPassID
{
	PK_RP_DataCheck				= 1,
	PK_RP_RequestTurn			= 2,	// 턴 정보 요청
	PK_RP_ResponseTurn			= 3,	// 턴 정보 응답
	PK_RP_RequestTurnRange		= 4,	// 턴 리얼타임 정보 요청
	PK_RP_ResponseTurnRange		= 5,	// 턴 리얼타임 정보 응답
}
