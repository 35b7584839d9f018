// Stand-in for Unity's UnityWebRequest: real HTTP (and file://) on a worker thread, started by
// SendWebRequest; the frame loop sees the result through isDone. Example hosts are mapped to this machine
// by env UNITY_HOST_MAP (default "*.example=127.0.0.1:5080"); other non-loopback targets are refused.
using System;
using System.Collections.Generic;
using System.Net;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
	public class UnityWebRequest : IDisposable
	{
		public enum Result
		{
			InProgress,
			Success,
			ConnectionError,
			ProtocolError,
			DataProcessingError,
		}

		const string kHttpVerbGET = "GET";
		const string kHttpVerbPOST = "POST";
		const string kHttpVerbPUT = "PUT";

		readonly Dictionary<string, string> m_Headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
		Task<WebTransport.Response> m_Task;
		bool m_Done;
		bool m_NetworkError;
		string m_Error;

		public UnityWebRequest() : this(null, kHttpVerbGET) { }

		public UnityWebRequest(string url) : this(url, kHttpVerbGET) { }

		public UnityWebRequest(string url, string method)
		{
			this.url = url;
			this.method = method;
		}

		public UnityWebRequest(string url, string method, DownloadHandler downloadHandler, UploadHandler uploadHandler)
			: this(url, method)
		{
			this.downloadHandler = downloadHandler;
			this.uploadHandler = uploadHandler;
		}

		public string url { get; set; }
		public string method { get; set; }
		public DownloadHandler downloadHandler { get; set; }
		public UploadHandler uploadHandler { get; set; }

		/// <summary>Seconds before the request gives up; 0 waits for ever.</summary>
		public int timeout { get; set; }

		public static UnityWebRequest Get(string uri)
		{
			return new UnityWebRequest(uri, kHttpVerbGET, new DownloadHandlerBuffer(), null);
		}

		/// <summary>Sends postData URL-encoded as an application/x-www-form-urlencoded body (as Unity does).</summary>
		public static UnityWebRequest Post(string uri, string postData)
		{
			byte[] body = Encoding.UTF8.GetBytes(WebUtility.UrlEncode(postData ?? string.Empty));
			UploadHandlerRaw up = new UploadHandlerRaw(body) { contentType = "application/x-www-form-urlencoded" };
			return new UnityWebRequest(uri, kHttpVerbPOST, new DownloadHandlerBuffer(), up);
		}

		/// <summary>Sends postData as it is (UTF-8) with the given content type.</summary>
		public static UnityWebRequest Post(string uri, string postData, string contentType)
		{
			UploadHandlerRaw up = new UploadHandlerRaw(Encoding.UTF8.GetBytes(postData ?? string.Empty)) { contentType = contentType };
			return new UnityWebRequest(uri, kHttpVerbPOST, new DownloadHandlerBuffer(), up);
		}

		public static UnityWebRequest Put(string uri, byte[] bodyData)
		{
			return new UnityWebRequest(uri, kHttpVerbPUT, new DownloadHandlerBuffer(), new UploadHandlerRaw(bodyData));
		}

		public static UnityWebRequest Put(string uri, string bodyData)
		{
			return Put(uri, Encoding.UTF8.GetBytes(bodyData ?? string.Empty));
		}

		public void SetRequestHeader(string name, string value)
		{
			m_Headers[name] = value;
		}

		/// <summary>Starts the request; a coroutine can yield the returned operation to wait for it.</summary>
		public UnityWebRequestAsyncOperation SendWebRequest()
		{
			if (m_Task != null)
				throw new InvalidOperationException("UnityWebRequest has already been sent; its request cannot be sent again");
			byte[] body = uploadHandler != null ? uploadHandler.data : null;
			string contentType = uploadHandler != null ? uploadHandler.contentType : null;
			m_Task = WebTransport.Send(url, method, new Dictionary<string, string>(m_Headers), body, contentType, timeout);
			return new UnityWebRequestAsyncOperation(this);
		}

		/// <summary>True once the response (or failure) has arrived; its values are filled in then.</summary>
		public bool isDone
		{
			get
			{
				if (!m_Done && m_Task != null && m_Task.IsCompleted)
					Finish(m_Task.Result);
				return m_Done;
			}
		}

		void Finish(WebTransport.Response r)
		{
			m_Done = true;
			responseCode = r.code;
			m_Error = r.error;
			m_NetworkError = r.networkError;
			downloadedBytes = (ulong)(r.data != null ? r.data.Length : 0);
			if (downloadHandler != null) downloadHandler.Complete(r.data);
		}

		/// <summary>The HTTP status; 0 before the response and after a connection failure.</summary>
		public long responseCode { get; private set; }

		public ulong downloadedBytes { get; private set; }

		/// <summary>Null on success; the failure text after a connection or HTTP error.</summary>
		public string error { get { return isDone ? m_Error : null; } }

		public bool isNetworkError { get { return isDone && m_NetworkError; } }

		public bool isHttpError { get { return isDone && !m_NetworkError && responseCode >= 400; } }

		public Result result
		{
			get
			{
				if (!isDone) return Result.InProgress;
				if (m_NetworkError) return Result.ConnectionError;
				if (responseCode >= 400) return Result.ProtocolError;
				return Result.Success;
			}
		}

		public void Dispose()
		{
			if (downloadHandler != null) downloadHandler.Dispose();
			if (uploadHandler != null) uploadHandler.Dispose();
		}
	}
}
