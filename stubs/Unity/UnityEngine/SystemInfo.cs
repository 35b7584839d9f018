// Stand-in for Unity's SystemInfo: describes this machine as a desktop.
using System.Runtime.InteropServices;

namespace UnityEngine
{
	public static class SystemInfo
	{
		public static string deviceModel { get { return "PC"; } }

		public static DeviceType deviceType { get { return DeviceType.Desktop; } }

		public static string operatingSystem { get { return RuntimeInformation.OSDescription; } }
	}
}
