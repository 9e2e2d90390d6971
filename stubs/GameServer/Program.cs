// Stand-in for the game's server: the console start of GameServer (HTTP and TCP on 127.0.0.1).
// Usage: GameServer [httpPort tcpPort]   (default 18080 18081, the ports Config names)
using System;
using System.Threading;

namespace GameServerStandIn
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			int httpPort = args.Length > 0 ? int.Parse(args[0]) : GameServer.DefaultHttpPort;
			int tcpPort = args.Length > 1 ? int.Parse(args[1]) : GameServer.DefaultTcpPort;

			GameServer server = new GameServer(httpPort, tcpPort);
			server.Start();

			ManualResetEventSlim stop = new ManualResetEventSlim();
			Console.CancelKeyPress += (sender, e) => { e.Cancel = true; stop.Set(); };
			AppDomain.CurrentDomain.ProcessExit += (sender, e) => stop.Set();
			stop.Wait();

			server.Stop();
			return 0;
		}
	}
}
