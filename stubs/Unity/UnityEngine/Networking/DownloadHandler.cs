// Stand-in for Unity's DownloadHandler: the body a finished request received.
using System.Text;

namespace UnityEngine.Networking
{
	public abstract class DownloadHandler : System.IDisposable
	{
		byte[] m_Data;

		public bool isDone { get; private set; }

		/// <summary>The received bytes; null until the request is done.</summary>
		public byte[] data { get { return m_Data; } }

		/// <summary>The received bytes as UTF-8 text; null until the request is done.</summary>
		public string text
		{
			get
			{
				if (m_Data == null) return null;
				int start = m_Data.Length >= 3 && m_Data[0] == 0xEF && m_Data[1] == 0xBB && m_Data[2] == 0xBF ? 3 : 0;
				return Encoding.UTF8.GetString(m_Data, start, m_Data.Length - start);
			}
		}

		internal void Complete(byte[] received)
		{
			m_Data = received ?? new byte[0];
			isDone = true;
		}

		public virtual void Dispose()
		{
		}
	}
}
