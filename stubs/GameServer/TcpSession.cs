// Stand-in for the game's server: one client's TCP session. It reads the client's frames
// ([id, data]), and answers the login (D1), the heartbeat (D3, no answer) and the web-proxy
// requests [2,[msgId, data]] it has a rule for, with [2,[msgId, data, serverTime]] replies.
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace GameServerStandIn
{
	partial class TcpSession
	{
		const int RPC_LOGIN = 1;
		const int RPC_WEB_PROXY = 2;
		const int RPC_HEARTBEAT = 3;

		readonly GameServer server;
		readonly TcpClient client;
		readonly NetworkStream stream;
		readonly object writeLock = new object();
		Account account;

		public TcpSession(GameServer server, TcpClient client)
		{
			this.server = server;
			this.client = client;
			stream = client.GetStream();
		}

		public void Run()
		{
			try
			{
				string body;
				while ((body = Wire.ReadFrame(stream)) != null)
				{
					JsonArray message;
					try
					{
						message = JsonNode.Parse(body) as JsonArray;
					}
					catch (JsonException)
					{
						server.Write("tcp bad frame: " + body);
						continue;
					}
					if (message == null || message.Count < 2)
						continue;
					try
					{
						Handle(Wire.Int(message[0]), message[1]);
					}
					catch (Exception e) when (e is FormatException || e is InvalidCastException ||
						e is InvalidOperationException || e is ArgumentException || e is NullReferenceException)
					{
						server.Write("tcp request not understood: " + body + " (" + e.Message + ")");
					}
				}
			}
			catch (Exception e) when (e is System.IO.IOException || e is ObjectDisposedException || e is SocketException)
			{
			}
			finally
			{
				server.RemoveSession(this);
				Close();
				if (account != null)
				{
					lock (server.Sync)
						account.LogoutTime = GameServer.Now();
				}
			}
		}

		public void Close()
		{
			try { client.Close(); } catch (Exception) { }
		}

		void Send(JsonNode message)
		{
			byte[] frame = Wire.Frame(message);
			lock (writeLock)
			{
				try
				{
					stream.Write(frame, 0, frame.Length);
				}
				catch (Exception e) when (e is System.IO.IOException || e is ObjectDisposedException)
				{
				}
			}
		}

		/// <summary>
		/// A web-proxy reply: [2, [msgId, data, serverTime]].
		/// </summary>
		void Reply(int msgId, JsonNode data)
		{
			server.Write("tcp s2c " + msgId + " " + Wire.Serialize(data));
			Send(new JsonArray(RPC_WEB_PROXY, new JsonArray(msgId, data, GameServer.Now())));
		}

		void Handle(int id, JsonNode data)
		{
			if (id == RPC_LOGIN)
			{
				Login((JsonArray)data);
				return;
			}
			if (id == RPC_HEARTBEAT)
				return;
			if (account == null)
			{
				server.Write("tcp request before login: " + id);
				return;
			}
			if (id == RPC_WEB_PROXY)
			{
				JsonArray call = (JsonArray)data;
				int msgId = Wire.Int(call[0]);
				JsonNode payload = call.Count > 1 ? call[1] : null;
				server.Write("tcp c2s " + msgId + " " + Wire.Serialize(payload));
				lock (server.Sync)
				{
					WebProxy(msgId, payload);
					AfterRequest(msgId, payload);
				}
				return;
			}
			if (!FightDirect(id, data))
				server.Write("tcp no rule for direct rpc " + id);
			else
			{
				lock (server.Sync)
					AfterRequest(id, data);
			}
		}

		// D1 [loginKey, versionCode, version] -> [1, [userId, serverTime, attackCountdown, tokenKey]].
		// An unknown login key closes the connection.
		const int PVP_FIGHT_TIME = 180;
		void Login(JsonArray data)
		{
			string loginKey = Wire.Str(data[0]);
			string tokenKey;
			int attackCountdown = 0;
			List<TcpSession> others = new List<TcpSession>();
			lock (server.Sync)
			{
				Account found = server.FindBy(server.AccountsByLoginKey, loginKey);
				if (found == null)
				{
					server.Write("tcp login with unknown key");
					Close();
					return;
				}
				account = found;
				account.LastServerId = Account.ServerId;
				tokenKey = server.IssueTokenKey(account);
				// One session per account: an older one is closed (the client reports it as logged
				// in elsewhere).
				foreach (TcpSession session in server.Sessions)
				{
					if (session != this && session.account == account)
						others.Add(session);
					// A PvP attack on this base still running (the client's fight lasts PVP_FIGHT_TIME).
					Fight f = session.fight;
					if (f != null && f.Kind == END_PVP && f.Defender == account)
						attackCountdown = Math.Max(attackCountdown, f.Start + PVP_FIGHT_TIME - GameServer.Now());
				}
			}
			foreach (TcpSession other in others)
				other.Close();
			server.Write("tcp login " + account.Name + " uid " + account.UserId);
			Send(new JsonArray(RPC_LOGIN, new JsonArray(account.UserId, GameServer.Now(), attackCountdown, tokenKey)));
		}

		void WebProxy(int msgId, JsonNode data)
		{
			switch (msgId)
			{
				case 1027: GetGuide(); break;
				case 1026: SetGuide((JsonArray)data); break;
				case 1049: GuideLog((JsonArray)data); break;
				case 1001: UpdateHome(); break;
				case 1002: MoveBuilding((JsonArray)data); break;
				case 1003: UpgradeDone((JsonArray)data); break;
				case 1004: CreateBuilding((JsonArray)data); break;
				case 1005: Upgrade((JsonArray)data); break;
				case 1006: CancelUpgrade((JsonArray)data); break;
				case 1007: FinishNow((JsonArray)data); break;
				case 1008: Collect((JsonArray)data); break;
				case 2003: Chat((JsonArray)data); break;
				default:
					// Each part of the game answers its own requests (Training.cs, Fights.cs, Social.cs, Events.cs).
					if (!TrainingRule(msgId, data) && !FightRule(msgId, data) && !SocialRule(msgId, data) && !EventRule(msgId, data))
						server.Write("tcp no rule for " + msgId);
					break;
			}
		}

		// ---- newbie guide ----

		JsonNode GuideState()
		{
			return new JsonArray(new JsonArray(account.GuideStep, account.GuideData.DeepClone()));
		}

		// 1027 "" -> 1012 [[step, {finishTime?}]]
		void GetGuide()
		{
			Reply(1012, GuideState());
		}

		// 1026 [step, {finishTime?}]: kept, and answered with the state as 1012, which starts the
		// client's next step.
		void SetGuide(JsonArray data)
		{
			account.GuideStep = Wire.Int(data[0]);
			JsonObject guideData = data.Count > 1 ? data[1] as JsonObject : null;
			account.GuideData = guideData != null ? (JsonObject)guideData.DeepClone() : new JsonObject();
			Reply(1012, GuideState());
		}

		// 1049 [logKey, logContent]: kept, no answer.
		void GuideLog(JsonArray data)
		{
			account.GuideLog[Wire.Str(data[0])] = Wire.Str(data[1]);
		}

		// ---- chat ----

		const int CHAT_WORLD = 0;
		const int CHAT_ALLIANCE = 1;
		const int CHAT_SPEAKER = 2;
		const int CHAT_OK = 1;
		const int CHAT_UNKNOWN = -1;
		const int CHAT_UNKNOWN_CHANNEL = -2;
		const int CHAT_TOO_LONG = -3;
		const int CHAT_RESOURCE_LACK = -5;
		// The client's limits: 60 width units (a CJK character counts 2), a speaker message costs
		// 10 gold.
		const int CHAT_MAX_WIDTH = 60;
		const int SPEAKER_PRICE = 10;

		// 2003 [channel, text] -> 2003 [code]; on success 2004 [channel, {uid, nickname, time, words}]
		// to every logged-in client, on the alliance channel to the alliance's members (an account
		// outside an alliance is refused).
		void Chat(JsonArray data)
		{
			int channel = Wire.Int(data[0]);
			string words = Wire.Str(data[1]) ?? string.Empty;
			int code = CHAT_OK;
			if (channel != CHAT_WORLD && channel != CHAT_ALLIANCE && channel != CHAT_SPEAKER)
				code = CHAT_UNKNOWN_CHANNEL;
			else if (channel == CHAT_ALLIANCE && account.Alliance == null)
				code = CHAT_UNKNOWN;
			else if (TextWidth(words) > CHAT_MAX_WIDTH)
				code = CHAT_TOO_LONG;
			else if (channel == CHAT_SPEAKER && account.Gold < SPEAKER_PRICE)
				code = CHAT_RESOURCE_LACK;

			Reply(2003, new JsonArray(code));
			if (code != CHAT_OK)
				return;

			if (channel == CHAT_SPEAKER)
			{
				account.SpendGold(SPEAKER_PRICE);
				SendBaseDataChange();
			}

			JsonObject info = new JsonObject();
			info["uid"] = account.UserId;
			info["nickname"] = account.Nickname;
			info["time"] = DateTime.Now.ToString("HH:mm");
			info["words"] = words;
			JsonArray broadcast = new JsonArray(channel, info);
			foreach (TcpSession session in server.Sessions)
			{
				if (session.account != null && (channel != CHAT_ALLIANCE || session.account.Alliance == account.Alliance))
					session.Reply(2004, broadcast.DeepClone());
			}
		}

		static int TextWidth(string text)
		{
			int width = 0;
			foreach (char c in text)
				width += c < 0x80 ? 1 : 2;
			return width;
		}
	}
}
