// Stand-in for the game server's process: starts GameServerHost on 127.0.0.1 and runs until stopped.
using System;
using System.Threading;

namespace GameServer
{
	/// <summary>
	/// dotnet run --project stubs/GameServer [-- --port 5080] [--cdn URL] [--meta-status 0|1|10] [--resver N]
	/// </summary>
	public static class Program
	{
		public static int Main(string[] args)
		{
			int port = 5080;
			for (int i = 0; i + 1 < args.Length; i += 2)
			{
				switch (args[i])
				{
					case "--port": port = int.Parse(args[i + 1]); break;
					case "--cdn": ServerSettings.Cdn = args[i + 1]; break;
					case "--meta-status": ServerSettings.MetaStatus = int.Parse(args[i + 1]); break;
					case "--resver": ServerSettings.ResourceVersion = int.Parse(args[i + 1]); break;
					default:
						Console.Error.WriteLine("unknown option " + args[i]);
						return 2;
				}
			}

			ManualResetEvent stop = new ManualResetEvent(false);
			using (GameServerHost host = GameServerHost.Start(port))
			{
				host.Log = line => Console.WriteLine(line);
				Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
				AppDomain.CurrentDomain.ProcessExit += (s, e) => stop.Set();
				Console.WriteLine("game server stand-in on http://127.0.0.1:" + host.Port + "/ (data " + TableData.Root + ", cdn " + ServerSettings.Cdn + ", metainfo status " + ServerSettings.MetaStatus + ")");
				stop.WaitOne();
			}
			return 0;
		}
	}
}
