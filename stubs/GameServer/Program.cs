// Stand-in for the game's server: the console start of GameServer (HTTP and TCP on 127.0.0.1).
// Usage: GameServer [accounts.json] [httpPort tcpPort]   (the accounts it holds at the start, see
// GameServer.LoadAccounts; the ports by default 18080 18081, the ports Config names)
using System;
using System.Threading;

namespace GameServerStandIn
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			int first = args.Length > 0 && !int.TryParse(args[0], out _) ? 1 : 0;
			int httpPort = args.Length > first ? int.Parse(args[first]) : GameServer.DefaultHttpPort;
			int tcpPort = args.Length > first + 1 ? int.Parse(args[first + 1]) : GameServer.DefaultTcpPort;

			GameServer server = new GameServer(httpPort, tcpPort);
			if (first == 1)
				server.LoadAccounts(args[0]);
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
