// Stand-in for Unity's DownloadHandlerBuffer: keeps the whole body in memory.
namespace UnityEngine.Networking
{
	public class DownloadHandlerBuffer : DownloadHandler
	{
	}
}
