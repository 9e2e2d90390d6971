// Stand-in for the game's server: listens on 127.0.0.1 (HTTP for the start chain and replays, TCP
// for the game session) and answers from a small in-memory state. It is no rebuilt game server:
// a request it has no rule for gets no answer.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text.Json.Nodes;
using System.Threading;
using System.Threading.Tasks;

namespace GameServerStandIn
{
	public partial class GameServer
	{
		public const int DefaultHttpPort = 18080;
		public const int DefaultTcpPort = 18081;

		public int HttpPort { get; private set; }
		public int TcpPort { get; private set; }

		/// <summary>
		/// The newest client version this server knows (the version JSON's version_code). A client
		/// whose versionCode is below it is asked to update.
		/// </summary>
		public int VersionCode { get; set; }

		/// <summary>
		/// Where the server writes one line per request; Console by default.
		/// </summary>
		public Action<string> Log { get; set; }

		// The whole state, guarded by Sync.
		internal readonly object Sync = new object();
		internal readonly Dictionary<string, Account> AccountsByName = new Dictionary<string, Account>();
		internal readonly Dictionary<string, Account> AccountsByToken = new Dictionary<string, Account>();
		internal readonly Dictionary<string, Account> AccountsByLoginKey = new Dictionary<string, Account>();
		internal readonly Dictionary<string, Account> AccountsByTokenKey = new Dictionary<string, Account>();
		internal readonly Dictionary<string, byte[]> Replays = new Dictionary<string, byte[]>();
		internal readonly Dictionary<string, string> DeviceStats = new Dictionary<string, string>();
		internal readonly List<TcpSession> Sessions = new List<TcpSession>();
		int nextUserId = 10001;

		HttpFront http;
		TcpListener tcpListener;
		CancellationTokenSource cancel;

		public GameServer(int httpPort = DefaultHttpPort, int tcpPort = DefaultTcpPort)
		{
			HttpPort = httpPort;
			TcpPort = tcpPort;
			VersionCode = 1;
			Log = Console.WriteLine;
		}

		/// <summary>
		/// Starts both listeners; returns once they accept connections.
		/// </summary>
		public void Start()
		{
			cancel = new CancellationTokenSource();
			http = new HttpFront(this);
			http.Start();
			tcpListener = new TcpListener(IPAddress.Loopback, TcpPort);
			tcpListener.Start();
			Task.Run(() => AcceptLoop(cancel.Token));
			Write("game server stand-in: http://127.0.0.1:" + HttpPort + "/ and tcp 127.0.0.1:" + TcpPort);
		}

		/// <summary>
		/// Stops both listeners and closes every session.
		/// </summary>
		public void Stop()
		{
			if (cancel == null)
				return;
			cancel.Cancel();
			http.Stop();
			tcpListener.Stop();
			List<TcpSession> open;
			lock (Sync)
			{
				open = new List<TcpSession>(Sessions);
				Sessions.Clear();
			}
			foreach (TcpSession session in open)
				session.Close();
			cancel = null;
			Write("game server stand-in stopped");
		}

		async Task AcceptLoop(CancellationToken token)
		{
			while (!token.IsCancellationRequested)
			{
				TcpClient client;
				try
				{
					client = await tcpListener.AcceptTcpClientAsync(token);
				}
				catch (Exception)
				{
					return;
				}
				TcpSession session = new TcpSession(this, client);
				lock (Sync)
					Sessions.Add(session);
				_ = Task.Run(session.Run);
			}
		}

		internal void RemoveSession(TcpSession session)
		{
			lock (Sync)
				Sessions.Remove(session);
		}

		internal void Write(string line)
		{
			Action<string> log = Log;
			if (log != null)
				log(line);
		}

		/// <summary>
		/// The server clock in whole seconds since 1970 (UTC), as the client's TimeManager keeps it.
		/// </summary>
		internal static int Now()
		{
			return (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
		}

		internal static string NewKey()
		{
			return Convert.ToHexString(RandomNumberGenerator.GetBytes(16)).ToLowerInvariant();
		}

		// ---- account rules (callers hold Sync) ----

		/// <summary>
		/// The account check: the first login of a name registers it with that password; a known
		/// name needs its password. Returns null on a wrong password.
		/// </summary>
		internal Account CheckAccount(string name, string password)
		{
			Account account;
			if (!AccountsByName.TryGetValue(name, out account))
			{
				account = new Account(name, password, (nextUserId++).ToString(), Now());
				AccountsByName.Add(name, account);
			}
			else if (account.Password != password)
			{
				return null;
			}
			return account;
		}

		/// <summary>
		/// The accounts the server holds when it starts, from a JSON file: [{"name", "password",
		/// "crystal", "gas", "exp", "buildings": [{"type", "level", "x", "y"}]}]. Each is made as a
		/// new account, then given what its play has earned: the tutorial done, the buildings in
		/// place of the new base's (numbered from 1 in the file's order; a level the table lacks
		/// is left out), experience, and crystal and gas up to what its storages hold. A key left
		/// out keeps the new account's.
		/// </summary>
		public void LoadAccounts(string path)
		{
			lock (Sync)
			{
				foreach (JsonNode entry in JsonNode.Parse(File.ReadAllText(path)).AsArray())
				{
					Account account = CheckAccount(Wire.Str(entry["name"]), Wire.Str(entry["password"]));
					if (account == null)
						continue;
					int now = Now();
					account.GuideStep = NewbieGuide.NewbieGuideMacro.MAX_GUIDE_STEP;
					account.GuideData = new JsonObject { [NewbieGuide.NewbieGuideMacro.KEY_FINISH_TIME] = now };
					if (entry["buildings"] != null)
					{
						account.ClearBuildings();
						foreach (JsonNode b in entry["buildings"].AsArray())
						{
							if (Rules.HasLevel(Wire.Str(b["type"]), Wire.Int(b["level"])))
								account.AddBuilding(Wire.Str(b["type"]), Wire.Int(b["level"]), Wire.Int(b["x"]), Wire.Int(b["y"]), now);
						}
					}
					if (entry["exp"] != null)
						account.Exp = Wire.Int(entry["exp"]);
					if (entry["crystal"] != null)
						account.Cash = Math.Min(Wire.Int(entry["crystal"]), Rules.Limit(account, Rules.Cash));
					if (entry["gas"] != null)
						account.Mine = Math.Min(Wire.Int(entry["gas"]), Rules.Limit(account, Rules.Mine));
					Write("account " + account.Name + " from " + path);
				}
			}
		}

		internal string IssueToken(Account account)
		{
			string token = NewKey();
			AccountsByToken[token] = account;
			return token;
		}

		internal string IssueLoginKey(Account account)
		{
			string loginKey = NewKey();
			AccountsByLoginKey[loginKey] = account;
			return loginKey;
		}

		internal string IssueTokenKey(Account account)
		{
			string tokenKey = NewKey();
			AccountsByTokenKey[tokenKey] = account;
			return tokenKey;
		}

		internal Account FindBy(Dictionary<string, Account> map, string key)
		{
			Account account;
			if (key == null || !map.TryGetValue(key, out account))
				return null;
			return account;
		}
	}
}
