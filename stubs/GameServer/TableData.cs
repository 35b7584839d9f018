// Stand-in for the game server's copy of the game data: the shipped tables under Assets/Resources/Table.
using System;
using System.Collections.Generic;
using System.IO;
using LitJson;

namespace GameServer
{
	/// <summary>
	/// Reads Assets/Resources/Table/&lt;name&gt;.json (an array of rows with a "code") and the project folder
	/// that holds Assets/ (env GAME_ROOT, else found by walking up from the current and the program folder).
	/// </summary>
	public static class TableData
	{
		static readonly Dictionary<string, List<JsonData>> s_Tables = new Dictionary<string, List<JsonData>>();
		static string s_Root;

		public static string Root
		{
			get
			{
				if (s_Root == null)
					s_Root = FindRoot();
				return s_Root;
			}
		}

		public static string TableFolder { get { return Path.Combine(Root, "Assets", "Resources", "Table"); } }
		public static string LanguageFolder { get { return Path.Combine(Root, "Assets", "StreamingAssets"); } }

		static string FindRoot()
		{
			string env = Environment.GetEnvironmentVariable("GAME_ROOT");
			if (!string.IsNullOrEmpty(env) && Directory.Exists(Path.Combine(env, "Assets")))
				return Path.GetFullPath(env);
			foreach (string start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
			{
				for (DirectoryInfo dir = new DirectoryInfo(start); dir != null; dir = dir.Parent)
				{
					if (Directory.Exists(Path.Combine(dir.FullName, "Assets", "Resources", "Table")))
						return dir.FullName;
				}
			}
			throw new DirectoryNotFoundException("Assets/Resources/Table not found; set GAME_ROOT");
		}

		/// <summary>The rows of a table; empty when the table is not shipped.</summary>
		public static List<JsonData> Rows(string name)
		{
			lock (s_Tables)
			{
				List<JsonData> rows;
				if (s_Tables.TryGetValue(name, out rows))
					return rows;
				rows = new List<JsonData>();
				string path = Path.Combine(TableFolder, name + ".json");
				if (File.Exists(path))
				{
					JsonData data = JsonMapper.ToObject(File.ReadAllText(path));
					for (int i = 0; i < data.Count; i++)
						rows.Add(data[i]);
				}
				s_Tables[name] = rows;
				return rows;
			}
		}

		public static long Code(JsonData row)
		{
			return Long(row, "code");
		}

		public static List<long> Codes(string name)
		{
			List<long> codes = new List<long>();
			foreach (JsonData row in Rows(name))
				codes.Add(Code(row));
			return codes;
		}

		public static JsonData Find(string name, long code)
		{
			foreach (JsonData row in Rows(name))
			{
				if (Code(row) == code)
					return row;
			}
			return null;
		}

		public static bool Has(string name, long code)
		{
			return Find(name, code) != null;
		}

		/// <summary>A number field of a row; 0 when it is missing.</summary>
		public static long Long(JsonData row, string key)
		{
			if (row == null || !row.IsObject || !((System.Collections.IDictionary)row).Contains(key))
				return 0;
			JsonData v = row[key];
			if (v.IsInt) return (int)v;
			if (v.IsLong) return (long)v;
			if (v.IsDouble) return (long)(double)v;
			return 0;
		}
	}
}
