using System.Collections.Generic;
using LitJson;

namespace ZALRANEX.JSON
{
	/// <summary>
	/// A JSON object read without a fixed type, for replies whose keys are data (mission code to
	/// count) rather than names.
	/// </summary>
	public class JSONObject
	{
		private JsonData m_Data;

		private JSONObject(JsonData data)
		{
			m_Data = data;
		}

		/// <summary>
		/// Returns null when the text is not a JSON object.
		/// </summary>
		public static JSONObject Parse(string text)
		{
			try
			{
				JsonData data = JsonMapper.ToObject(text);
				if (data == null || data.IsObject == false)
					return null;
				return new JSONObject(data);
			}
			catch (JsonException)
			{
				return null;
			}
		}

		/// <summary>
		/// The object under key, or null when the key is missing or holds no object.
		/// </summary>
		public JSONObject GetObject(string key)
		{
			JsonData value = Get(key);
			if (value == null || value.IsObject == false)
				return null;
			return new JSONObject(value);
		}

		/// <summary>
		/// The number under key, 0 when the key is missing or holds no number.
		/// </summary>
		public double GetNumber(string key)
		{
			JsonData value = Get(key);
			if (value == null)
				return 0;
			if (value.IsInt)
				return (int)value;
			if (value.IsLong)
				return (long)value;
			if (value.IsDouble)
				return (double)value;
			return 0;
		}

		public List<string> GetAllKeyList()
		{
			return new List<string>(m_Data.Keys);
		}

		private JsonData Get(string key)
		{
			if (m_Data.ContainsKey(key) == false)
				return null;
			return m_Data[key];
		}
	}
}
