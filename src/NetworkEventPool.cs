/*
 * Outcome codes, with failure as -1, and kinds of network events.
 */
using UnityEngine;

public enum NetEventResult
{
	Failure						= -1,
	Success						=  0
};

public enum NetEventType
{ 
	Connect						=  0, 
	Disconnect					=  1, 
	SendError					=  2, 
	ReceiveError				=  3,
}; 
