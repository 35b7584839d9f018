// Stand-in for Unity's UploadHandler: the body a request sends.
namespace UnityEngine.Networking
{
	public abstract class UploadHandler : System.IDisposable
	{
		public byte[] data { get; protected set; }

		public string contentType { get; set; }

		public virtual void Dispose()
		{
		}
	}
}
