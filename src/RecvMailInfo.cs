using System;
using System.Collections.Generic;

/// <summary>
/// One mail of the mailbox: id, template code (mailTemplateInfo), rewards, the template's
/// parameters and its time limit. On the wire (Mail_Get) l is the seconds left (0 = no limit) and p
/// holds the parameters as "code:count" pairs separated by commas.
/// </summary>
public class RecvMailInfo
{
	public int m_Id;
	public long m_Code;
	public List<ItemInfo> m_Reward;
	public List<ItemInfo> m_Parameters;
	public bool m_LimitState;

	private DateTime m_LimitTime;

	public RecvMailInfo(Mail_Get mail)
	{
		m_Id = mail.i;
		m_Code = mail.c;
		m_Reward = mail.r != null ? new List<ItemInfo>(mail.r) : new List<ItemInfo>();
		m_Parameters = ParseParameters(mail.p);
		m_LimitState = mail.l > 0;
		m_LimitTime = DateTime.Now.AddSeconds(mail.l);
	}

	private static List<ItemInfo> ParseParameters(string text)
	{
		List<ItemInfo> list = new List<ItemInfo>();
		if (string.IsNullOrEmpty(text))
			return list;

		string[] pairs = text.Split(',');
		for (int i = 0; i < pairs.Length; ++i)
		{
			string[] values = pairs[i].Split(':');
			ItemInfo info = new ItemInfo();
			int.TryParse(values[0], out info.c);
			if (values.Length > 1)
				int.TryParse(values[1], out info.t);
			list.Add(info);
		}
		return list;
	}

	/// <summary>
	/// The time left as text (the same texts as a unit upgrade's time); empty for a mail without a
	/// limit. When the time is over m_LimitState turns false.
	/// </summary>
	public string GetTime()
	{
		if (m_LimitState == false)
			return string.Empty;

		TimeSpan left = m_LimitTime - DateTime.Now;
		if (left.TotalSeconds <= 0)
		{
			m_LimitState = false;
			return string.Empty;
		}

		if (left.Days > 0)
			return string.Format(LocalizationManager.Instance.GetTextValue(1000, LanguageDefine.Type.Common, LanguageDefine.StringType.name), left.Days, left.Hours);
		if (left.Hours > 0)
			return string.Format(LocalizationManager.Instance.GetTextValue(1001, LanguageDefine.Type.Common, LanguageDefine.StringType.name), left.Hours, left.Minutes);
		if (left.Minutes > 0)
			return string.Format(LocalizationManager.Instance.GetTextValue(1002, LanguageDefine.Type.Common, LanguageDefine.StringType.name), left.Minutes, left.Seconds);
		return string.Format(LocalizationManager.Instance.GetTextValue(1003, LanguageDefine.Type.Common, LanguageDefine.StringType.name), left.Seconds);
	}
}
