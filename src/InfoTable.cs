using System.Collections.Generic;
using System.IO;
using LitJson;
using UnityEngine;

/// <summary>
/// Base of every *InfoTable: the table fills itself when constructed from one JSON file, an array
/// of row objects that each carry a "code" (the key GetData looks up). Fields a row class does not
/// declare are skipped. The file is read from where Patcher saves patched tables
/// (FileManager.GetTablePath, persistentDataPath/Table/&lt;name&gt;.bytes) when a patched copy
/// exists, else from the shipped copy Assets/Resources/Table/&lt;name&gt;.json. A missing file
/// leaves the table empty.
/// </summary>
public class InfoTable<T> where T : class
{
	const string SHIPPED_PATH = "Table/";

	public Dictionary<long, T> dataMap = new Dictionary<long, T>();

	protected InfoTable(string tableName)
	{
		Load(tableName);
	}

	public bool GetData(long key, out T data)
	{
		return dataMap.TryGetValue(key, out data);
	}

	public bool IsContainKey(long key)
	{
		return dataMap.ContainsKey(key);
	}

	public void ClearData()
	{
		dataMap.Clear();
	}

	void Load(string tableName)
	{
		string text = ReadTableText(tableName);
		if (string.IsNullOrEmpty(text))
		{
			return;
		}

		JsonData rows = JsonMapper.ToObject(text);
		for (int i = 0; i < rows.Count; i++)
		{
			JsonData row = rows[i];
			long code = row["code"].IsLong ? (long)row["code"] : (int)row["code"];
			T data = typeof(T) == typeof(JsonData) ? row as T : JsonMapper.ToObject<T>(row.ToJson());
			dataMap[code] = data;
		}
	}

	static string ReadTableText(string tableName)
	{
		FileManager fileManager = FileManager.Get();
		if (fileManager != null)
		{
			string patched = fileManager.GetTablePath(tableName);
			if (!string.IsNullOrEmpty(patched) && File.Exists(patched))
			{
				return File.ReadAllText(patched);
			}
		}

		TextAsset shipped = Resources.Load<TextAsset>(SHIPPED_PATH + tableName);
		if (shipped != null)
		{
			return shipped.text;
		}
		return null;
	}
}
