using System;
using System.IO;
using System.Xml.Serialization;

/// <summary>
/// One file (folder + name) read and written as XML; used for the saved purchase receipt.
/// </summary>
public class GwFileUtil
{
	private string m_FilePath = string.Empty;

	public void SetFilePath(string folder, string fileName)
	{
		m_FilePath = Path.Combine(folder, fileName);
	}

	public string GetFilePath()
	{
		return m_FilePath;
	}

	/// <summary>
	/// False when the file is missing or is no T.
	/// </summary>
	public bool ReadXml<T>(ref T obj)
	{
		if (File.Exists(m_FilePath) == false)
			return false;
		try
		{
			XmlSerializer serializer = new XmlSerializer(typeof(T));
			using (FileStream stream = File.OpenRead(m_FilePath))
			{
				obj = (T)serializer.Deserialize(stream);
			}
			return true;
		}
		catch (Exception)
		{
			return false;
		}
	}

	public void WriteXml<T>(T obj)
	{
		string folder = Path.GetDirectoryName(m_FilePath);
		if (string.IsNullOrEmpty(folder) == false)
			Directory.CreateDirectory(folder);
		XmlSerializer serializer = new XmlSerializer(typeof(T));
		using (FileStream stream = File.Create(m_FilePath))
		{
			serializer.Serialize(stream, obj);
		}
	}

	public void DeleteFile()
	{
		if (File.Exists(m_FilePath))
			File.Delete(m_FilePath);
	}
}
