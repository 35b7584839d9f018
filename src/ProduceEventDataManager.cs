using System.Collections.Generic;
using LitJson;
using UnityEngine;

/// <summary>
/// Reads cutscene data shipped as a text asset under Resources: a JSON array of rows.
/// </summary>
public class ProduceEventDataManager
{
	/// <summary>The rows of the text asset at path (a Resources path); empty when there is none.</summary>
	public List<T> BinaryDeserializeList<T>(string path)
	{
		TextAsset asset = Resources.Load<TextAsset>(path);
		if (asset == null || string.IsNullOrEmpty(asset.text))
		{
			return new List<T>();
		}
		return JsonMapper.ToObject<List<T>>(asset.text);
	}
}
