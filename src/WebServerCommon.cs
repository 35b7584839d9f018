using System.Collections;
using System.Text;
using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Posts each request's JSON to the game server and hands the reply text to the success callback,
/// or the error text to the fail callback. A category that is a full address (metainfo) is used as
/// it is; any other ("hero/get") is joined to the selected server's game address.
/// </summary>
public class WebServerCommon : MonoBehaviour
{
	private static WebServerCommon m_Instance = null;

	/// <summary>
	/// Kept across scenes: the first call makes its own object.
	/// </summary>
	public static WebServerCommon Get()
	{
		if (m_Instance == null)
		{
			GameObject go = new GameObject("WebServerCommon");
			DontDestroyOnLoad(go);
			m_Instance = go.AddComponent<WebServerCommon>();
		}
		return m_Instance;
	}

	void OnDestroy()
	{
		if (m_Instance == this)
			m_Instance = null;
	}

	/// <summary>
	/// bIndicator shows the busy indicator while the request is under way.
	/// </summary>
	public void SendPacket(string strCatagory, string strJSON, RecvCallbackFun success, RecvCallbackFun fail, bool bIndicator)
	{
		StartCoroutine(Send(GetUrl(strCatagory), strJSON, success, fail, bIndicator));
	}

	private string GetUrl(string strCatagory)
	{
		if (strCatagory.StartsWith("http://") || strCatagory.StartsWith("https://"))
			return strCatagory;

		string gameUrl = DataManager.Instance.m_Server_List.servers[DataManager.Instance.m_Select_Server].game;
		return gameUrl.TrimEnd('/') + "/" + strCatagory;
	}

	private IEnumerator Send(string url, string strJSON, RecvCallbackFun success, RecvCallbackFun fail, bool bIndicator)
	{
		if (bIndicator == true)
			UI.OpenIndicator();

		UnityWebRequest request = new UnityWebRequest(url, "POST");
		request.uploadHandler = new UploadHandlerRaw(Encoding.UTF8.GetBytes(strJSON));
		request.downloadHandler = new DownloadHandlerBuffer();
		request.SetRequestHeader("Content-Type", "application/json");

		yield return request.SendWebRequest();

		if (bIndicator == true)
			UI.CloseIndicator();

		if (request.isNetworkError || request.isHttpError)
		{
			Debug.LogWarning("WebServerCommon : " + url + " : " + request.error);
			if (fail != null)
				fail(request.error);
		}
		else
		{
			if (success != null)
				success(request.downloadHandler.text);
		}
	}
}
