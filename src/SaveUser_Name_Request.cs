using System;

/// <summary>
/// Request of user/setname: the new name.
/// The field names are the JSON keys the server reads; sid and seq come from SID_Request.
/// </summary>
[Serializable]
public class SaveUser_Name_Request : SID_Request
{
	public string name;

	public static SaveUser_Name_Request Create(string name)
	{
		SaveUser_Name_Request request = new SaveUser_Name_Request();
		request.SetSession();
		request.name = name;
		return request;
	}
}
