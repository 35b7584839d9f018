using System;

/// <summary>
/// Request of game/setconfig: the push settings of the options (pson = push, ntps = night push),
/// the same keys the reply Recv_Config carries.
/// </summary>
[Serializable]
public class SetConfig : SID_Request
{
	public int pson;
	public int ntps;

	public static new SetConfig Create()
	{
		SetConfig request = new SetConfig();
		request.SetSession();
		request.pson = OptionManager.Push;
		request.ntps = OptionManager.Receive;
		return request;
	}
}
