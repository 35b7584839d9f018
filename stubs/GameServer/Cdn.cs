// Stand-in for the game's CDN: the patch lists and files Patcher downloads, and the server list.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using LitJson;

namespace GameServer
{
	/// <summary>
	/// GET paths (Patcher.cs):
	///   /Table/{ver}/adminTime.bytes       the tables' version text ({ver} and their newest write time, so a new
	///                                      resver downloads them again); /Table/{ver}/{name}.bytes a shipped table
	///                                      (Assets/Resources/Table/{name}.json; a table not shipped is "[]");
	///   /Language/adminLangTime.txt        the language files' version text; /Language/{name}.txt a file of
	///                                      Assets/StreamingAssets (name matched ignoring case; a missing one is its header line);
	///   /AssetBundles/{platform}/Patch.bin the asset-bundle list (a BinaryFormatter Patcher.PatchData, empty);
	///   /Notice/{name}_{lang}.png          a blank image for each notice of notices.json (Notices);
	///   /servers.json                      the server list Patcher.CheckServer reads.
	/// </summary>
	public static class Cdn
	{
		public static bool TryServe(string[] segments, out byte[] body, out string contentType)
		{
			body = null;
			contentType = "application/octet-stream";
			if (segments.Length == 0)
				return false;

			string first = segments[0];
			string last = segments[segments.Length - 1];
			if (segments.Length == 1 && first == "servers.json")
			{
				Server_List list = new Server_List { servers = new List<Server_Info>() };
				list.servers.Add(new Server_Info { name = "versus", cdn = ServerSettings.Cdn, game = ServerSettings.GameUrl });
				body = Encoding.UTF8.GetBytes(Reply.ToJson(list));
				contentType = "application/json";
				return true;
			}
			if (first == "Table" && segments.Length == 3)
			{
				if (last == "adminTime.bytes")
				{
					body = Encoding.UTF8.GetBytes(segments[1] + "-" + VersionText(TableData.TableFolder, "*.json"));
					return true;
				}
				if (last.EndsWith(".bytes", StringComparison.Ordinal))
				{
					string path = Path.Combine(TableData.TableFolder, last.Substring(0, last.Length - 6) + ".json");
					body = File.Exists(path) ? File.ReadAllBytes(path) : Encoding.UTF8.GetBytes("[]");
					return true;
				}
				return false;
			}
			if (first == "Language" && segments.Length == 2)
			{
				contentType = "text/plain; charset=utf-8";
				if (last == "adminLangTime.txt")
				{
					body = Encoding.UTF8.GetBytes(VersionText(TableData.LanguageFolder, "*.txt"));
					return true;
				}
				if (last.EndsWith(".txt", StringComparison.Ordinal))
				{
					string path = FindIgnoringCase(TableData.LanguageFolder, last);
					body = path != null ? File.ReadAllBytes(path) : Encoding.UTF8.GetBytes("code;name\n");
					return true;
				}
				return false;
			}
			if (first == "AssetBundles" && segments.Length >= 2 && last == "Patch.bin")
			{
				body = PatchList();
				return true;
			}
			int lang = last.LastIndexOf('_');
			if (first == "Notice" && segments.Length == 2 && lang > 0 && last.EndsWith(".png", StringComparison.Ordinal)
				&& Notices().Exists(n => n.i == "Notice/" + last.Substring(0, lang)))
			{
				body = BlankPng;
				contentType = "image/png";
				return true;
			}
			return false;
		}

		/// <summary>A 1x1 transparent PNG: the placeholder for every notice image.</summary>
		static readonly byte[] BlankPng = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAQAAAC1HAwCAAAAC0lEQVR42mNkYAAAAAYAAjCB0C8AAAAASUVORK5CYII=");

		/// <summary>The notices of notices.json beside the server; each image "i" is a path on the CDN.</summary>
		public static List<NoticeInfo> Notices()
		{
			return JsonMapper.ToObject<List<NoticeInfo>>(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "notices.json")));
		}

		/// <summary>The newest write time of the files: a change of any file changes the version.</summary>
		static string VersionText(string folder, string pattern)
		{
			DateTime newest = DateTime.MinValue;
			if (Directory.Exists(folder))
			{
				foreach (string file in Directory.GetFiles(folder, pattern))
				{
					DateTime t = File.GetLastWriteTimeUtc(file);
					if (t > newest) newest = t;
				}
			}
			return newest.ToString("yyyyMMddHHmmss");
		}

		static string FindIgnoringCase(string folder, string name)
		{
			if (!Directory.Exists(folder))
				return null;
			foreach (string file in Directory.GetFiles(folder))
			{
				if (string.Equals(Path.GetFileName(file), name, StringComparison.OrdinalIgnoreCase))
					return file;
			}
			return null;
		}

		/// <summary>No asset bundles: a patch list with no files.</summary>
		static byte[] PatchList()
		{
			AppContext.SetSwitch("System.Runtime.Serialization.EnableUnsafeBinaryFormatterSerialization", true);
			Patcher.PatchData data = new Patcher.PatchData { version = ServerSettings.ResourceVersion, totalCount = 0, totalSize = 0 };
			using (MemoryStream stream = new MemoryStream())
			{
				new BinaryFormatter().Serialize(stream, data);
				return stream.ToArray();
			}
		}
	}
}
