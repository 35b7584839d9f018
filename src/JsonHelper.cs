using LitJson;

/// <summary>
/// Turns request objects into JSON text and reply text into the Recv_ types, by field name
/// (LitJson). Keys the type does not have are skipped; fields the text lacks keep their defaults.
/// Global namespace: Patcher, PacketGameOverOK and GameNetworkManager call it without a using.
/// </summary>
public static class JsonHelper
{
	public static T Deserialize<T>(string strData)
	{
		return JsonMapper.ToObject<T>(strData);
	}

	public static string ToJson(object data)
	{
		return JsonMapper.ToJson(data);
	}
}
