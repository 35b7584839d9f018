// Stand-in for Unity's UnityWebRequestAsyncOperation: a coroutine waits on it until its request is done.
namespace UnityEngine.Networking
{
	public class UnityWebRequestAsyncOperation : AsyncOperation
	{
		internal UnityWebRequestAsyncOperation(UnityWebRequest request)
		{
			webRequest = request;
		}

		public UnityWebRequest webRequest { get; private set; }

		public override bool isDone { get { return webRequest.isDone; } }
	}
}
