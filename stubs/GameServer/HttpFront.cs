// Stand-in for the game's server: the HTTP side (version, account check, auth, server list,
// device statistics, replay upload and download), each answer worked out from the request and
// the server's state.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using System.Web;

namespace GameServerStandIn
{
	class HttpFront
	{
		readonly GameServer server;
		HttpListener listener;

		public HttpFront(GameServer server)
		{
			this.server = server;
		}

		public void Start()
		{
			listener = new HttpListener();
			listener.Prefixes.Add("http://127.0.0.1:" + server.HttpPort + "/");
			listener.Start();
			Task.Run(Loop);
		}

		public void Stop()
		{
			try
			{
				listener.Stop();
				listener.Close();
			}
			catch (Exception)
			{
			}
		}

		async Task Loop()
		{
			while (listener.IsListening)
			{
				HttpListenerContext context;
				try
				{
					context = await listener.GetContextAsync();
				}
				catch (Exception)
				{
					return;
				}
				_ = Task.Run(() => Serve(context));
			}
		}

		void Serve(HttpListenerContext context)
		{
			HttpListenerRequest request = context.Request;
			HttpListenerResponse response = context.Response;
			try
			{
				byte[] body;
				using (MemoryStream ms = new MemoryStream())
				{
					request.InputStream.CopyTo(ms);
					body = ms.ToArray();
				}
				string path = request.Url.AbsolutePath;
				NameValueCollection query = HttpUtility.ParseQueryString(request.Url.Query);
				server.Write("http " + request.HttpMethod + " " + path);

				byte[] reply;
				string contentType = "application/json; charset=utf-8";
				switch (path)
				{
					case "/version":
						reply = Json(Version());
						break;
					case "/ums/login":
						reply = Json(UmsLogin(Form(request, body)));
						break;
					case "/auth":
						reply = Json(Auth(Form(request, body)));
						break;
					case "/serverlist":
						reply = Json(ServerList(Form(request, body)));
						break;
					case "/devstats":
						reply = Encoding.UTF8.GetBytes(DevStats(query));
						contentType = "text/plain; charset=utf-8";
						break;
					case "/api/video/upload.do":
						reply = Upload(query, body);
						contentType = "text/plain; charset=utf-8";
						if (reply == null)
						{
							response.StatusCode = 403;
							reply = new byte[0];
						}
						break;
					case "/api/video/download.do":
						reply = Download(query);
						contentType = "application/octet-stream";
						break;
					default:
						response.StatusCode = 404;
						reply = new byte[0];
						break;
				}
				response.ContentType = contentType;
				response.ContentLength64 = reply.Length;
				response.OutputStream.Write(reply, 0, reply.Length);
			}
			catch (Exception e)
			{
				server.Write("http error: " + e.Message);
				try { response.StatusCode = 500; } catch (Exception) { }
			}
			finally
			{
				try { response.Close(); } catch (Exception) { }
			}
		}

		/// <summary>
		/// The form fields of a POST: url-encoded, as WWWForm sends plain fields, or multipart.
		/// </summary>
		static NameValueCollection Form(HttpListenerRequest request, byte[] body)
		{
			string type = request.ContentType ?? string.Empty;
			string text = Encoding.UTF8.GetString(body);
			if (!type.StartsWith("multipart/form-data", StringComparison.OrdinalIgnoreCase))
				return HttpUtility.ParseQueryString(text);

			NameValueCollection form = new NameValueCollection();
			int b = type.IndexOf("boundary=", StringComparison.OrdinalIgnoreCase);
			string boundary = "--" + type.Substring(b + 9).Trim('"');
			foreach (string part in text.Split(boundary))
			{
				int split = part.IndexOf("\r\n\r\n", StringComparison.Ordinal);
				if (split < 0)
					continue;
				string head = part.Substring(0, split);
				int n = head.IndexOf("name=\"", StringComparison.Ordinal);
				if (n < 0)
					continue;
				string name = head.Substring(n + 6, head.IndexOf('"', n + 6) - n - 6);
				string value = part.Substring(split + 4);
				if (value.EndsWith("\r\n", StringComparison.Ordinal))
					value = value.Substring(0, value.Length - 2);
				form.Add(name, value);
			}
			return form;
		}

		static byte[] Json(JsonNode node)
		{
			return Encoding.UTF8.GetBytes(Wire.Serialize(node));
		}

		static JsonObject Result(int result, string message, JsonNode data)
		{
			JsonObject o = new JsonObject();
			o["result"] = result;
			o["message"] = message;
			if (data != null)
				o["data"] = data;
			return o;
		}

		// GET /version?channel=N: the newest version this server knows.
		JsonNode Version()
		{
			JsonObject o = new JsonObject();
			o["version_code"] = server.VersionCode;
			o["title"] = string.Empty;
			o["msg"] = string.Empty;
			o["download"] = string.Empty;
			return o;
		}

		// POST uname, passwd: the own-account check; the first login of a name registers it.
		JsonNode UmsLogin(NameValueCollection form)
		{
			string name = form["uname"];
			string password = form["passwd"];
			if (string.IsNullOrEmpty(name) || string.IsNullOrEmpty(password))
				return Result(0, "用户名或密码为空", null);
			lock (server.Sync)
			{
				Account account = server.CheckAccount(name, password);
				if (account == null)
					return Result(0, "密码错误", null);
				JsonObject data = new JsonObject();
				data["token"] = server.IssueToken(account);
				return Result(1, string.Empty, data);
			}
		}

		// POST channel_id, sub_channel_id, auth_data={"token":...}: a login key for a token this
		// server issued.
		JsonNode Auth(NameValueCollection form)
		{
			string token = null;
			try
			{
				JsonObject authData = JsonNode.Parse(form["auth_data"] ?? string.Empty) as JsonObject;
				if (authData != null && authData["token"] != null)
					token = (string)authData["token"];
			}
			catch (JsonException)
			{
			}
			lock (server.Sync)
			{
				Account account = server.FindBy(server.AccountsByToken, token);
				if (account == null)
					return Result(0, "认证失败", null);
				JsonObject data = new JsonObject();
				data["login_key"] = server.IssueLoginKey(account);
				return Result(1, string.Empty, data);
			}
		}

		// POST game_id, login_key, version, version_code: this server's one game server.
		JsonNode ServerList(NameValueCollection form)
		{
			lock (server.Sync)
			{
				Account account = server.FindBy(server.AccountsByLoginKey, form["login_key"]);
				if (account == null)
					return Result(0, "登录已失效，请重新登录", null);

				JsonObject entry = new JsonObject();
				entry["id"] = Account.ServerId;
				entry["ip"] = "127.0.0.1";
				entry["port"] = server.TcpPort;
				entry["domain"] = string.Empty;
				entry["name"] = "本地" + Account.ServerId + "服";
				entry["replayURL"] = "http://127.0.0.1:" + server.HttpPort;

				JsonObject o = Result(1, string.Empty, new JsonArray(entry));
				o["default_sid"] = Account.ServerId.ToString();
				o["last_sid"] = account.LastServerId > 0 ? account.LastServerId.ToString() : string.Empty;
				return o;
			}
		}

		// GET ?info=[uid, channel, ...]: kept by user id, answered "ok".
		string DevStats(NameValueCollection query)
		{
			string info = query["info"] ?? string.Empty;
			string uid = string.Empty;
			try
			{
				JsonArray list = JsonNode.Parse(info) as JsonArray;
				if (list != null && list.Count > 0 && list[0] != null)
					uid = list[0].ToString();
			}
			catch (JsonException)
			{
			}
			lock (server.Sync)
				server.DeviceStats[uid] = info;
			return "ok";
		}

		// POST ?vid=..&tokenKey=..: the replay's bytes, kept by vid; the token key must be one a
		// game login issued.
		byte[] Upload(NameValueCollection query, byte[] body)
		{
			string vid = query["vid"];
			lock (server.Sync)
			{
				if (string.IsNullOrEmpty(vid) || server.FindBy(server.AccountsByTokenKey, query["tokenKey"]) == null)
					return null;
				server.Replays[vid] = body;
			}
			return Encoding.UTF8.GetBytes("ok");
		}

		// GET ?vid=..: the kept bytes, or an empty body for an unknown vid.
		byte[] Download(NameValueCollection query)
		{
			string vid = query["vid"];
			lock (server.Sync)
			{
				byte[] clip;
				if (vid != null && server.Replays.TryGetValue(vid, out clip))
					return clip;
			}
			return new byte[0];
		}
	}
}
