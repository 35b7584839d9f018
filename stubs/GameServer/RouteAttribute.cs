// Stand-in for the game server's API table: marks a static method as the handler of one "category/api" path.
using System;

namespace GameServer
{
	/// <summary>
	/// [Route("hero/upgrade")] on a static method object M(RouteRequest req) makes it answer that path.
	/// GameServerHost finds every such method by reflection, so a new area is a new file under Routes/.
	/// NoSession: the request may come before login (no sid).
	/// </summary>
	[AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
	public sealed class RouteAttribute : Attribute
	{
		public string Path { get; }
		public bool NoSession { get; set; }

		public RouteAttribute(string path)
		{
			Path = path;
		}
	}
}
