#if USE_PATCHER
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;

public class Patcher : MonoBehaviour
{
	[Serializable]
	public class PatchVersion
	{
		public int version;

		public List<PatchInfo> list = new List<PatchInfo>();
	}

	[Serializable]
	public class PatchData
	{
		public int version;

		public int totalCount;

		public int totalSize;

		public List<PatchInfo> list = new List<PatchInfo>();
	}

	[Serializable]
	public class PatchInfo
	{
		public int version;

		public string fileName;

		public string lastWriteTime;

		public long length;

		public bool modify;
	}

	private sealed class PatchDataBinder : SerializationBinder
	{
		public override Type BindToType(string assemblyName, string typeName)
		{
			if (typeName == typeof(PatchData).FullName)
			{
				return typeof(PatchData);
			}
			if (typeName == typeof(PatchInfo).FullName)
			{
				return typeof(PatchInfo);
			}
			if (typeName != null && typeName.StartsWith("System.Collections.Generic.List`1[[" + typeof(PatchInfo).FullName + ",", StringComparison.Ordinal))
			{
				return typeof(List<PatchInfo>);
			}
			throw new SerializationException("Unexpected type in patch data: " + typeName);
		}
	}

	[Serializable]
	public class TablePatchInfo
	{
		public int version;

		public string name;
	}

	[Serializable]
	public class TablePatchData
	{
		public List<TablePatchInfo> list = new List<TablePatchInfo>();
	}

	private Dictionary<string, string> retryRemoteList = new Dictionary<string, string>();

	private List<string> downloadRemoteList = new List<string>();

	public static Patcher m_Instance = null;

	public static bool CleanCache;

	[SerializeField]
	public int m_MinCount;

	[SerializeField]
	public int m_MaxCount;

	private int m_PatchIdx;

	private bool assetbundlePatch;

	private bool tablePatch;

	private bool languagePatch;

	private string patchUrl;

	private string languagePatchFileName;

	private string tablePatchFileName;

	private string assetbundlePatchFileName;

	private int totalCount;

	private int downloadCount;

	private long totalDownloadFileSize;

	private long currentDownloadFileSize;

	private bool remotePatchDataValid;

	private bool dirtyPatchData;

	private bool downloadFailed;

	private PatchData localPatchData;

	private PatchData latestPatchData;

	private string localPatchDataTime;

	private string latestPatchDataTime;

	public static string GetFullPath
	{
		get
		{
			string path = "PatchData";
			string path2 = "Patch.bin";
			return Path.Combine(Path.Combine(UnityEngine.Application.persistentDataPath, path), path2);
		}
	}

	private void Awake()
	{
		m_Instance = this;
		if (m_Instance == null)
		{
			m_Instance = (UnityEngine.Object.FindObjectOfType(typeof(Patcher)) as Patcher);
		}
	}

	private void OnDestroy()
	{
		m_Instance = null;
	}

	public void CheckServerStart()
	{
		m_PatchIdx = 0;
		DataManager.Instance.m_Select_Server = 0;
		Server_Info server_Info = new Server_Info();
		server_Info.name = "versus";
		server_Info.cdn = DataManager.Instance.m_RecvMetaInfo.m_cdn;
		server_Info.game = "https://game.example/login/";
		DataManager.Instance.m_Server_List.servers.Add(server_Info);
		if (OptionManager.ClientVersion.Equals(string.Empty))
		{
			OptionManager.ClientVersion = "1.0.0";
		}
		string clientVersion = OptionManager.ClientVersion;
		WebPacketManager.Instance.Send_Packet_MetaInfo("android", clientVersion);
	}

	public void CheckDataStart()
	{
		m_PatchIdx = 0;
		LoadLanguage();
	}

	public void LoadLanguage()
	{
		LocalizationManager.Instance.ResetLanguage();
		LocalizationManager.Instance.LoadLanguage(delegate
		{
			NextPatch();
		});
	}

	public void NextPatch()
	{
		if (m_PatchIdx.Equals(0))
		{
			m_PatchIdx++;
			if (ResourceManager.Get().m_UseTablePatch)
			{
				TablePatchStart();
			}
			else if (ResourceManager.Get().m_UseAssetBundle)
			{
				AssetBundlePatchStart();
			}
			else
			{
				LoadingManager.Get().PatchComplete();
			}
		}
		else if (m_PatchIdx.Equals(1))
		{
			m_PatchIdx++;
			if (ResourceManager.Get().m_UseLanguagePatch)
			{
				LanguagePatchStart();
			}
			else if (ResourceManager.Get().m_UseAssetBundle)
			{
				AssetBundlePatchStart();
			}
			else
			{
				LoadingManager.Get().PatchComplete();
			}
		}
		else if (ResourceManager.Get().m_UseAssetBundle)
		{
			AssetBundlePatchStart();
		}
		else
		{
			LoadingManager.Get().PatchComplete();
		}
	}

	private IEnumerator CheckServer()
	{
		string uri = "http://servers.example/servers.json";
		UnityWebRequest request = UnityWebRequest.Get(uri);
		yield return request.SendWebRequest();
		string packet = request.downloadHandler.text;
		if (packet.Equals(string.Empty))
		{
			string title = LocalizationManager.Instance.GetTextValue(20082L);
			string message = LocalizationManager.Instance.GetTextValue(20087L);
			UI.OpenLoginMessageBox(title, message, false, delegate(bool state)
			{
				if (state)
				{
					CheckServerStart();
				}
				else
				{
					SceneManager.LoadScene("SceneLogin");
				}
			});
			yield break;
		}
		DataManager.Instance.m_Server_List = JsonHelper.Deserialize<Server_List>(packet);
		UI.OpenSelectServer(delegate(string server)
		{
			LoadLanguage();
		});
	}

	public void LanguagePatchStart()
	{
		LoadingManager.Get().SetInfo(LocalizationManager.Instance.GetTextValue(20093L));
		assetbundlePatch = false;
		tablePatch = false;
		languagePatch = true;
		patchUrl = DataManager.Instance.m_Server_List.servers[DataManager.Instance.m_Select_Server].cdn + "/Language";
		Initialize();
		StartCoroutine(LanguagePatchProcess());
	}

	private IEnumerator LanguagePatchProcess()
	{
		yield return StartCoroutine(LoadLanguagePatchDataAll());
		yield return StartCoroutine(StartDownloadPatchData());
	}

	private IEnumerator LoadLanguagePatchDataAll()
	{
		LoadLocalPatchData2(languagePatchFileName);
		yield return StartCoroutine(LoadRemotePatchData(patchUrl + "/" + languagePatchFileName));
		while (!remotePatchDataValid)
		{
			yield return null;
		}
	}

	public void AssetBundlePatchStart()
	{
		LoadingManager.Get().SetInfo(LocalizationManager.Instance.GetTextValue(20093L));
		assetbundlePatch = true;
		tablePatch = false;
		languagePatch = false;
		string platformFolderAssetBundles = AssetBundleManager.GetPlatformFolderAssetBundles();
		patchUrl = Path.Combine(DataManager.Instance.m_Server_List.servers[DataManager.Instance.m_Select_Server].cdn, "AssetBundles") + "/";
		patchUrl = Path.Combine(patchUrl, platformFolderAssetBundles);
		Initialize();
		StartCoroutine(AssetbundelPatchProcess());
	}

	private void Initialize()
	{
		languagePatchFileName = "adminLangTime.txt";
		tablePatchFileName = "adminTime.bytes";
		assetbundlePatchFileName = "Patch.bin";
		remotePatchDataValid = false;
		dirtyPatchData = false;
		totalDownloadFileSize = 0L;
		currentDownloadFileSize = 0L;
		localPatchData = null;
		latestPatchData = null;
		totalCount = 0;
		downloadCount = 0;
		downloadRemoteList.Clear();
		retryRemoteList.Clear();
		localPatchDataTime = string.Empty;
		latestPatchDataTime = string.Empty;
	}

	private IEnumerator AssetbundelPatchProcess()
	{
		yield return StartCoroutine(LoadPatchDataAll());
		yield return StartCoroutine(StartDownloadPatchData());
	}

	private IEnumerator LoadPatchDataAll()
	{
		LoadLocalPatchData(assetbundlePatchFileName);
		int version = 0;
		if (localPatchData == null || version == 0 || localPatchData.version != version)
		{
			yield return StartCoroutine(LoadRemotePatchData(patchUrl + "/" + assetbundlePatchFileName));
		}
		else
		{
			remotePatchDataValid = true;
		}
		while (!remotePatchDataValid)
		{
			yield return null;
		}
	}

	private IEnumerator LoadRemotePatchData(string patchUrl)
	{
		UnityWebRequest request = UnityWebRequest.Get(patchUrl);
		yield return request.SendWebRequest();
		if (request.downloadHandler.data.Equals(string.Empty))
		{
			string title = LocalizationManager.Instance.GetTextValue(20082L);
			string message = LocalizationManager.Instance.GetTextValue(20087L);
			UI.OpenLoginMessageBox(title, message, false, delegate(bool state)
			{
				if (state)
				{
					CheckServerStart();
				}
				else
				{
					UnityEngine.Application.Quit();
				}
			});
		}
		else if (request.downloadHandler.data.Length <= 0)
		{
			string title2 = LocalizationManager.Instance.GetTextValue(20082L);
			string message2 = LocalizationManager.Instance.GetTextValue(20095L);
			UI.OpenLoginMessageBox(title2, message2, false, delegate(bool state)
			{
				if (state)
				{
					CheckServerStart();
				}
				else
				{
					UnityEngine.Application.Quit();
				}
			});
		}
		else if (request.responseCode.Equals(404L))
		{
			string title3 = LocalizationManager.Instance.GetTextValue(20082L);
			string message3 = string.Format(LocalizationManager.Instance.GetTextValue(20096L), request.url);
			UI.OpenLoginMessageBox(title3, message3, true, delegate(bool state)
			{
				if (state)
				{
					SceneManager.LoadScene("SceneLogin");
				}
			});
		}
		else if (request.responseCode.Equals(403L) || request.isHttpError || request.isNetworkError)
		{
			string title4 = LocalizationManager.Instance.GetTextValue(20082L);
			string url = request.url;
			UI.OpenLoginMessageBox(title4, url, true, delegate(bool state)
			{
				if (state)
				{
					SceneManager.LoadScene("SceneLogin");
				}
			});
		}
		else if (tablePatch)
		{
			latestPatchDataTime = Encoding.UTF8.GetString(request.downloadHandler.data);
			DataManager.Instance.m_LatestPatchDataTime = latestPatchDataTime;
			remotePatchDataValid = true;
		}
		else if (languagePatch)
		{
			latestPatchDataTime = Encoding.UTF8.GetString(request.downloadHandler.data);
			remotePatchDataValid = true;
		}
		else
		{
			MemoryStream serializationStream = new MemoryStream(request.downloadHandler.data);
			BinaryFormatter binaryFormatter = new BinaryFormatter();
			binaryFormatter.Binder = new PatchDataBinder();
			latestPatchData = (binaryFormatter.Deserialize(serializationStream) as PatchData);
			serializationStream.Close();
			remotePatchDataValid = true;
		}
	}

	private IEnumerator StartDownloadPatchData()
	{
		totalDownloadFileSize = 0L;
		currentDownloadFileSize = 0L;
		bool dirtyAssetBundle = false;
		if (tablePatch)
		{
			List<string> downloadTableList = DownloadTableList();
			for (int k = 0; k < downloadTableList.Count; k++)
			{
				if (!CheckLoacalPatchData(downloadTableList[k], 1))
				{
					localPatchDataTime = "re_down";
					break;
				}
			}
			if (!latestPatchDataTime.Equals(localPatchDataTime))
			{
				List<string> downloadTableList2 = DownloadTableList();
				for (int j = 0; j < downloadTableList2.Count; j++)
				{
					downloadRemoteList.Add(downloadTableList2[j]);
				}
			}
		}
		else if (languagePatch)
		{
			List<string> downloadLanguageList = DownloadLanguageList();
			for (int j = 0; j < downloadLanguageList.Count; j++)
			{
				if (!CheckLoacalPatchData(downloadLanguageList[j], 2))
				{
					localPatchDataTime = "re_down";
					break;
				}
			}
			if (!latestPatchDataTime.Equals(localPatchDataTime))
			{
				List<string> downloadLangugaeList = DownloadLanguageList();
				for (int j = 0; j < downloadLangugaeList.Count; j++)
				{
					downloadRemoteList.Add(downloadLangugaeList[j]);
				}
			}
		}
		else
		{
			if (latestPatchData == null)
			{
				VerifyDownload();
				CheckDownload(verify: true);
				yield break;
			}
			int j;
			if (localPatchData == null)
			{
				for (j = 0; j < latestPatchData.list.Count; j++)
				{
					totalDownloadFileSize += latestPatchData.list[j].length;
					downloadRemoteList.Add(latestPatchData.list[j].fileName);
				}
			}
			else
			{
				for (j = 0; j < latestPatchData.list.Count; j++)
				{
					PatchInfo m = latestPatchData.list[j];
					PatchInfo localInfo = localPatchData.list.Find((PatchInfo p) => p.fileName == m.fileName);
					if (localInfo != null)
					{
						if (!m.lastWriteTime.Equals(localInfo.lastWriteTime) || !CheckLoacalPatchData(localInfo.fileName))
						{
							totalDownloadFileSize += m.length;
							downloadRemoteList.Add(m.fileName);
						}
					}
					else
					{
						totalDownloadFileSize += m.length;
						downloadRemoteList.Add(m.fileName);
					}
				}
				if (downloadRemoteList.Count > 0)
				{
					dirtyAssetBundle = true;
				}
			}
		}
		if (downloadRemoteList.Count > 0)
		{
			bool pause = true;
			float fileSizeMB = (float)totalDownloadFileSize / 1024f / 1024f;
			string content = string.Empty;
			LoadingManager.Get().SetLoadingText(LocalizationManager.Instance.GetTextValue(20088L));
			if (dirtyAssetBundle)
			{
				content = string.Format(LocalizationManager.Instance.GetTextValue(20097L), downloadRemoteList.Count, fileSizeMB);
			}
			else if (tablePatch)
			{
				content = string.Format(LocalizationManager.Instance.GetTextValue(20103L), downloadRemoteList.Count, fileSizeMB);
			}
			else if (languagePatch)
			{
				content = string.Format(LocalizationManager.Instance.GetTextValue(20107L), downloadRemoteList.Count, fileSizeMB);
			}
			else
			{
				content = string.Format(LocalizationManager.Instance.GetTextValue(20106L), downloadRemoteList.Count, fileSizeMB);
			}
			string title = LocalizationManager.Instance.GetTextValue(10000L);
			string message = LocalizationManager.Instance.GetTextValue(20087L);
			UI.OpenLoginMessageBox(title, content, true, delegate(bool state)
			{
				if (state)
				{
					if (UnityEngine.Application.internetReachability.Equals(NetworkReachability.NotReachable))
					{
						UI.OpenLoginMessageBox(title, LocalizationManager.Instance.GetTextValue(20090L), true, delegate
						{
							SceneManager.LoadScene("SceneLogin");
						});
					}
					else if (UnityEngine.Application.internetReachability.Equals(NetworkReachability.ReachableViaCarrierDataNetwork))
					{
						UI.OpenLoginMessageBox(title, LocalizationManager.Instance.GetTextValue(20091L), true, delegate(bool state2)
						{
							if (state2)
							{
								pause = false;
							}
							else
							{
								UnityEngine.Application.Quit();
							}
						});
					}
					else
					{
						pause = false;
					}
				}
				else
				{
					UnityEngine.Application.Quit();
				}
			});
			while (pause)
			{
				yield return null;
			}
			StringBuilder stringBuilder = new StringBuilder();
			stringBuilder.Append(LocalizationManager.Instance.GetTextValue(20099L));
			if (totalDownloadFileSize > 0)
			{
				stringBuilder.AppendFormat("({0:f2}MB / {1:f2}MB)", ConvertBytesToMegabytes(currentDownloadFileSize), ConvertBytesToMegabytes(totalDownloadFileSize));
			}
			LoadingManager.Get().SetLoading(downloadCount, totalCount, stringBuilder.ToString());
			dirtyPatchData = true;
			totalCount = downloadRemoteList.Count;
		}
		downloadCount = 0;
		FileDownload();
	}

	private bool CheckLoacalPatchData(string fileName, int type = 0)
	{
		string path = GetLocalPatchPath(fileName);
		if (type == 0)
		{
			path = GetLocalPatchPath(fileName);
		}
		else if (type == 1)
		{
			path = FileManager.Get().GetTablePath(fileName);
		}
		else
		{
			path = FileManager.Get().GetLanguagePath(fileName);
		}
		if (File.Exists(path))
		{
			return true;
		}
		return false;
	}

	private void LoadLocalPatchData(string fileName)
	{
		localPatchData = null;
		string localPatchPath = GetLocalPatchPath(fileName);
		try
		{
			if (File.Exists(localPatchPath))
			{
				using (FileStream serializationStream = File.Open(localPatchPath, FileMode.Open))
				{
					BinaryFormatter binaryFormatter = new BinaryFormatter();
					binaryFormatter.Binder = new PatchDataBinder();
					localPatchData = (binaryFormatter.Deserialize(serializationStream) as PatchData);
				}
			}
		}
		catch (System.Exception ex)
		{
			UnityEngine.Debug.LogError(ex.ToString());
		}
	}

	public static string GetLocalPatchPath(string patchFileName)
	{
		string path = Path.Combine(Path.Combine(UnityEngine.Application.persistentDataPath, "AssetBundles"), patchFileName);
		return path;
	}

	public static string GetRemoteFilePath(string basePatchUrl, string fileName)
	{
		string path = Path.Combine(basePatchUrl, fileName);
		return path;
	}

	private void DownloadPatchData(string fileName)
	{
		string remoteFilePath = GetRemoteFilePath(patchUrl, fileName);
		string localPatchPath = GetLocalPatchPath(fileName);
		if (!assetbundlePatch)
		{
			if (tablePatch)
			{
				remoteFilePath = $"{remoteFilePath}.bytes";
			}
			else if (languagePatch)
			{
				remoteFilePath = $"{remoteFilePath}.txt";
			}
		}
		StartCoroutine(DownloadPatchData(fileName, remoteFilePath, localPatchPath));
	}

	private IEnumerator DownloadPatchData(string fileName, string remotePath, string localPath)
	{
		if (CleanCache)
		{
			CleanCache = false;
			UnityEngine.Caching.ClearCache();
		}
		UnityWebRequest request = UnityWebRequest.Get(remotePath);
		yield return request.SendWebRequest();
		if (request.downloadHandler.data.Equals(string.Empty) || request.isHttpError || request.isNetworkError)
		{
			string title = LocalizationManager.Instance.GetTextValue(20082L);
			string message = LocalizationManager.Instance.GetTextValue(20210L);
			UI.OpenLoginMessageBox(title, message, true, delegate
			{
				UnityEngine.Application.Quit();
			});
		}
		else
		{
			currentDownloadFileSize += (int)request.downloadedBytes;
			if (!assetbundlePatch)
			{
				if (tablePatch)
				{
					if (request.error == null)
					{
						FileManager.Get().SaveTable(request, fileName);
					}
				}
				else if (request.error == null)
				{
					FileManager.Get().SaveLanguage(request, fileName);
				}
			}
			else
			{
				string[] array = localPath.Split(new char[1]
				{
					'/'
				});
				string text = array[0];
				for (int i = 1; i < array.Length - 1; i++)
				{
					text = $"{text}/{array[i]}";
				}
				if (!Directory.Exists(text))
				{
					Directory.CreateDirectory(text);
				}
				FileStream fileStream = new FileStream(localPath, FileMode.Create);
				fileStream.Write(request.downloadHandler.data, 0, (int)request.downloadedBytes);
				fileStream.Close();
			}
			StringBuilder stringBuilder = new StringBuilder();
			stringBuilder.Append(LocalizationManager.Instance.GetTextValue(20099L));
			if (totalDownloadFileSize > 0)
			{
				stringBuilder.AppendFormat("({0:f2}MB / {1:f2}MB)", ConvertBytesToMegabytes(currentDownloadFileSize), ConvertBytesToMegabytes(totalDownloadFileSize));
			}
			downloadCount++;
			if (assetbundlePatch)
			{
				float setPercent = ConvertBytesToMegabytes(currentDownloadFileSize) / ConvertBytesToMegabytes(totalDownloadFileSize);
				LoadingManager.Get().SetLoading_Percent(setPercent, downloadCount, totalCount, stringBuilder.ToString());
			}
			else
			{
				LoadingManager.Get().SetLoading(downloadCount, totalCount, stringBuilder.ToString());
			}
			FileDownload();
		}
	}

	private void VerifyDownload()
	{
		LoadingManager.Get().SetLoadingText(LocalizationManager.Instance.GetTextValue(20100L));
		retryRemoteList.Clear();
		if (latestPatchData != null)
		{
			totalDownloadFileSize = 0L;
			for (int i = 0; i < latestPatchData.list.Count; i++)
			{
				bool flag = false;
				if (assetbundlePatch)
				{
					string localPatchPath = GetLocalPatchPath(latestPatchData.list[i].fileName);
					flag = !File.Exists(localPatchPath);
					if (!flag)
					{
						FileInfo fileInfo = new FileInfo(localPatchPath);
						if (fileInfo.Length != latestPatchData.list[i].length)
						{
							flag = true;
						}
						else
						{
							DateTime dateTime = DateTime.Parse(latestPatchData.list[i].lastWriteTime);
							flag = IsOutdated(dateTime, fileInfo.LastWriteTime);
						}
					}
				}
				else if (tablePatch)
				{
					flag = !FileManager.Get().CheckTableFile(latestPatchData.list[i].fileName);
					if (!flag)
					{
						FileInfo fileInfo2 = new FileInfo(FileManager.Get().GetTablePath(latestPatchData.list[i].fileName));
						if (fileInfo2.Length != latestPatchData.list[i].length)
						{
							flag = true;
						}
						else
						{
							DateTime dateTime2 = DateTime.Parse(latestPatchData.list[i].lastWriteTime);
							flag = IsOutdated(dateTime2, fileInfo2.LastWriteTime);
						}
					}
				}
				else
				{
					flag = !FileManager.Get().CheckLanguageFile(latestPatchData.list[i].fileName);
					if (!flag)
					{
						FileInfo fileInfo3 = new FileInfo(FileManager.Get().GetLanguagePath(latestPatchData.list[i].fileName));
						if (fileInfo3.Length != latestPatchData.list[i].length)
						{
							flag = true;
						}
						else
						{
							DateTime dateTime3 = DateTime.Parse(latestPatchData.list[i].lastWriteTime);
							flag = IsOutdated(dateTime3, fileInfo3.LastWriteTime);
						}
					}
				}
				if (flag)
				{
					totalDownloadFileSize += latestPatchData.list[i].length;
					string text = latestPatchData.list[i].fileName;
					if (!retryRemoteList.ContainsKey(text))
					{
						retryRemoteList.Add(text, text);
					}
				}
			}
		}
	}

	private void CheckDownload(bool verify = false)
	{
		if (retryRemoteList.Count > 0)
		{
			string content = string.Empty;
			if (!downloadFailed)
			{
				float fileSizeMB = (float)totalDownloadFileSize / 1024f / 1024f;
				if (assetbundlePatch)
				{
					content = string.Format(LocalizationManager.Instance.GetTextValue(20106L), downloadRemoteList.Count, fileSizeMB);
				}
				else if (languagePatch)
				{
					content = string.Format(LocalizationManager.Instance.GetTextValue(20107L), downloadRemoteList.Count, fileSizeMB);
				}
				else
				{
					content = string.Format(LocalizationManager.Instance.GetTextValue(20098L), downloadRemoteList.Count, fileSizeMB);
				}
			}
			else
			{
				LoadingManager.Get().SetLoadingText(LocalizationManager.Instance.GetTextValue(20101L));
				content = LocalizationManager.Instance.GetTextValue(20102L);
			}
			UI.OpenLoginMessageBox(LocalizationManager.Instance.GetTextValue(10000L), content, true, delegate(bool state)
			{
				if (state)
				{
					RetryDownloadPatchData();
				}
				else
				{
					UnityEngine.Application.Quit();
				}
			});
		}
		else
		{
			SavePatchData();
			if (assetbundlePatch)
			{
				AssetBundleManager.Initialize();
				LoadingManager.Get().PatchComplete();
			}
			else if (languagePatch)
			{
				LoadLanguage();
			}
			else
			{
				NextPatch();
			}
		}
	}

	public void RetryDownloadPatchData()
	{
		totalCount = retryRemoteList.Count;
		downloadCount = 0;
		List<string> list = new List<string>();
		Dictionary<string, string>.Enumerator enumerator = retryRemoteList.GetEnumerator();
		while (enumerator.MoveNext())
		{
			list.Add(enumerator.Current.Key);
		}
		StartCoroutine(RetryDownload(list));
	}

	private IEnumerator RetryDownload(List<string> retryList)
	{
		retryRemoteList.Clear();
		downloadRemoteList.Clear();
		downloadRemoteList.AddRange(retryList);
		yield return new WaitForSeconds(1f);
		downloadFailed = false;
		currentDownloadFileSize = 0L;
		downloadCount = 0;
		if (totalCount <= downloadCount + retryRemoteList.Count)
		{
			CheckDownload((retryRemoteList.Count > 0) ? false : true);
		}
		else
		{
			DownloadPatchData(retryList[downloadCount]);
		}
	}

	private void SavePatchData()
	{
		if (dirtyPatchData)
		{
			string text = string.Empty;
			if (assetbundlePatch)
			{
				text = GetLocalPatchPath(assetbundlePatchFileName);
			}
			else if (tablePatch)
			{
				text = GetLocalPatchPath(tablePatchFileName);
			}
			else
			{
				text = GetLocalPatchPath(languagePatchFileName);
			}
			string[] array = text.Split(new char[1]
			{
				'/'
			});
			string text2 = array[0];
			for (int i = 1; i < array.Length - 1; i++)
			{
				text2 = $"{text2}/{array[i]}";
			}
			if (!Directory.Exists(text2))
			{
				Directory.CreateDirectory(text2);
			}
			if (tablePatch)
			{
				using (FileStream fileStream = File.Create(text))
				{
					byte[] bytes = Encoding.UTF8.GetBytes(latestPatchDataTime);
					fileStream.Write(bytes, 0, bytes.Length);
					fileStream.Close();
				}
			}
			else if (languagePatch)
			{
				using (FileStream fileStream2 = File.Create(text))
				{
					byte[] bytes2 = Encoding.UTF8.GetBytes(latestPatchDataTime);
					fileStream2.Write(bytes2, 0, bytes2.Length);
					fileStream2.Close();
				}
			}
			else
			{
				using (FileStream serializationStream = File.Create(text))
				{
					BinaryFormatter binaryFormatter = new BinaryFormatter();
					binaryFormatter.Serialize(serializationStream, latestPatchData);
				}
			}
		}
	}

	private bool IsOutdated(DateTime remoteLastModified, DateTime localLastModified)
	{
		return (remoteLastModified > localLastModified) ? true : false;
	}

	private float ConvertBytesToMegabytes(long bytes)
	{
		return (float)bytes / 1024f / 1024f;
	}

	public void TablePatchStart()
	{
		LoadingManager.Get().SetInfo(LocalizationManager.Instance.GetTextValue(20093L));
		assetbundlePatch = false;
		tablePatch = true;
		languagePatch = false;
		int resource_Version = DataManager.Instance.m_RecvMetaInfo.m_Resource_Version;
		patchUrl = DataManager.Instance.m_Server_List.servers[DataManager.Instance.m_Select_Server].cdn + "/Table/" + resource_Version;
		Initialize();
		StartCoroutine(TablePatchProcess());
	}

	private IEnumerator TablePatchProcess()
	{
		yield return StartCoroutine(LoadTablePatchDataAll());
		yield return StartCoroutine(StartDownloadPatchData());
	}

	public void Delete_TotalTableVersion()
	{
		string localPatchPath = GetLocalPatchPath(tablePatchFileName);
		try
		{
			File.Delete(localPatchPath);
		}
		catch (System.Exception ex)
		{
			UnityEngine.Debug.LogError(ex.ToString());
		}
	}

	private void LoadLocalPatchData2(string fileName)
	{
		localPatchDataTime = string.Empty;
		string localPatchPath = GetLocalPatchPath(fileName);
		try
		{
			if (File.Exists(localPatchPath))
			{
				using (FileStream fileStream = File.Open(localPatchPath, FileMode.Open))
				{
					BinaryReader binaryReader = new BinaryReader(fileStream);
					localPatchDataTime = Encoding.UTF8.GetString(binaryReader.ReadBytes((int)fileStream.Length));
				}
			}
		}
		catch (System.Exception ex)
		{
			UnityEngine.Debug.LogError(ex.ToString());
		}
	}

	private IEnumerator LoadTablePatchDataAll()
	{
		LoadLocalPatchData2(tablePatchFileName);
		yield return StartCoroutine(LoadRemotePatchData(patchUrl + "/" + tablePatchFileName));
		while (!remotePatchDataValid)
		{
			yield return null;
		}
	}

	private void FileDownload()
	{
		if (totalCount <= downloadCount + retryRemoteList.Count)
		{
			CheckDownload((retryRemoteList.Count > 0) ? false : true);
		}
		else
		{
			DownloadPatchData(downloadRemoteList[downloadCount]);
		}
	}

	public List<string> DownloadTableList()
	{
		List<string> list = new List<string>();
		list.Clear();
		list.Add("skillInfo");
		list.Add("equipInfo");
		list.Add("equipExpInfo");
		list.Add("heroInfo");
		list.Add("unitInfo");
		list.Add("structureInfo");
		list.Add("skillActiveInfo");
		list.Add("skillContInfo");
		list.Add("skillPassiveInfo");
		list.Add("skillConditionInfo");
		list.Add("skillFeatureInfo");
		list.Add("runeTableInfo");
		list.Add("commonInfo");
		list.Add("playerExpInfo");
		list.Add("modelInfo");
		list.Add("defInfo");
		list.Add("mapRscInfo");
		list.Add("objectRscInfo");
		list.Add("effectRscInfo");
		list.Add("makingInfo");
		list.Add("equipCommonInfo");
		list.Add("dailyMissionInfo");
		list.Add("seasonMissionInfo");
		list.Add("achievementMissionInfo");
		list.Add("soundRscInfo");
		list.Add("UISoundRscInfo");
		list.Add("attackRangeInfo");
		list.Add("attackSpeedInfo");
		list.Add("moveSpeedInfo");
		list.Add("cShopInfo");
		list.Add("hShopInfo");
		list.Add("dShopInfo");
		list.Add("shopConditionInfo");
		list.Add("normalListInfo");
		list.Add("heroListInfo");
		list.Add("sShopInfo");
		list.Add("tipInfo");
		list.Add("tipTypeInfo");
		list.Add("helpInfo");
		list.Add("helpCategoryInfo");
		list.Add("uiInfo");
		list.Add("gachaInfo");
		list.Add("profileInfo");
		list.Add("countryInfo");
		list.Add("pvpInfo");
		list.Add("aiInfo");
		list.Add("aiDeckInfo");
		list.Add("actInfo");
		list.Add("chapterInfo");
		list.Add("stageInfo");
		list.Add("stepInfo");
		list.Add("monsterPresetInfo");
		list.Add("monsterInfo");
		list.Add("dropInfo");
		list.Add("mapInfo");
		list.Add("eventInfo");
		list.Add("scriptInfo");
		list.Add("mailTemplateInfo");
		list.Add("attendanceInfo");
		list.Add("attendanceRewardInfo");
		list.Add("volumeInfo");
		list.Add("categoryConditioninfo");
		list.Add("sShopInfo");
		list.Add("cinemaInfo");
		list.Add("rewardInfo");
		list.Add("uiUnitInfo");
		list.Add("errorInfo");
		return list;
	}

	public List<string> DownloadLanguageList()
	{
		List<string> list = new List<string>();
		list.Clear();
		list.Add("Language.Common.English");
		list.Add("Language.Common.Korean");
		list.Add("Language.Common.Japan");
		list.Add("Language.Dialogue.English");
		list.Add("Language.Dialogue.Korean");
		list.Add("Language.Dialogue.Japan");
		list.Add("Language.Error.English");
		list.Add("Language.Error.Korean");
		list.Add("Language.Error.Japan");
		list.Add("Language.Help.English");
		list.Add("Language.Help.Korean");
		list.Add("Language.Help.Japan");
		list.Add("Language.Hero.English");
		list.Add("Language.Hero.Korean");
		list.Add("Language.Hero.Japan");
		list.Add("Language.Item.English");
		list.Add("Language.Item.Korean");
		list.Add("Language.Item.Japan");
		list.Add("Language.Login.English");
		list.Add("Language.Login.Korean");
		list.Add("Language.Login.Japan");
		list.Add("Language.Mission.English");
		list.Add("Language.Mission.Korean");
		list.Add("Language.Mission.Japan");
		list.Add("Language.nation.English");
		list.Add("Language.nation.Korean");
		list.Add("Language.nation.Japan");
		list.Add("Language.percentInfo.English");
		list.Add("Language.percentInfo.Korean");
		list.Add("Language.percentInfo.Japan");
		list.Add("Language.push.English");
		list.Add("Language.push.Korean");
		list.Add("Language.push.Japan");
		list.Add("Language.Shop.English");
		list.Add("Language.Shop.Korean");
		list.Add("Language.Shop.Japan");
		list.Add("Language.Skill.English");
		list.Add("Language.Skill.Korean");
		list.Add("Language.Skill.Japan");
		list.Add("Language.Stage.English");
		list.Add("Language.Stage.Korean");
		list.Add("Language.Stage.Japan");
		list.Add("Language.Unit.English");
		list.Add("Language.Unit.Korean");
		list.Add("Language.Unit.Japan");
		list.Add("Language.nickInfo.English");
		list.Add("Language.nickInfo.Korean");
		list.Add("Language.nickInfo.Japan");
		list.Add("Language.Term.English");
		list.Add("Language.Term.Korean");
		list.Add("Language.Term.Japan");
		return list;
	}
}
#endif
