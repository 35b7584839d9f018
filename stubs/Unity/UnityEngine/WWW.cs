// Stand-in for Unity's WWW: a GET (http through the UnityWebRequest stand-in, or a file:// read) that a
// coroutine waits on; the image it returns is a blank Texture2D.
using System;
using System.Net;
using UnityEngine.Networking;

namespace UnityEngine
{
	public class WWW : CustomYieldInstruction, IDisposable
	{
		readonly UnityWebRequest m_Request;

		public WWW(string url)
		{
			m_Request = UnityWebRequest.Get(url);
			m_Request.SendWebRequest();
		}

		public override bool keepWaiting { get { return !m_Request.isDone; } }

		/// <summary>Null (or empty) on success; the failure text otherwise.</summary>
		public string error { get { return m_Request.error; } }

		/// <summary>The body as UTF-8 text; "" until done.</summary>
		public string text { get { return m_Request.isDone ? m_Request.downloadHandler.text : string.Empty; } }

		/// <summary>A blank texture standing for the downloaded image (images are not decoded here).</summary>
		public Texture2D texture { get { return new Texture2D(); } }

		/// <summary>URL-escapes s, spaces becoming "+".</summary>
		public static string EscapeURL(string s)
		{
			return WebUtility.UrlEncode(s);
		}

		public void Dispose()
		{
			m_Request.Dispose();
		}
	}
}
