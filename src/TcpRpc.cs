/*
 * Frames and routes messages for the game server's TCP channel. Rpc sends a JSON list [rpcId,
 * data] as bytes with a length prefix through the net object. OnRpcClient decompresses incoming
 * payloads, parses the same list shape and dispatches on the id. Call chooses between the TCP
 * web-proxy path and an HTTP invoke, and CallHeartBeat limits heartbeats with a static timestamp.
 */
using UnityEngine;
using System.Collections.Generic;

public class TcpRpc : MonoBehaviour
{
	public static readonly int PROTOCOL_HEADER_LENGTH = 4;

	/// <summary>
	/// client
	/// </summary>
	public const int RPC_TYPE_LOGIN = 1;
	/// <summary>
	/// Inbound ids are matched against the CLIENT constants and outbound ids use the SERVER
	/// constants, so the same number, such as 4, means different things in each direction.
	/// </summary>
	public static readonly int RPC_TYPE_CLIENT_PVE = 3;
	public static readonly int RPC_TYPE_CLIENT_PVP = 4;
	public static readonly int RPC_TYPE_CLIENT_ARENA = 8;

	public static readonly int RPC_TYPE_CLIENT_EXIT_FIGHT = 5;
	public static readonly int RPC_TYPE_CLIENT_PVP_END_FIGHT = 6;
	public static readonly int RPC_TYPE_CLIENT_PVE_END_FIGHT = 7;
	public static readonly int RPC_TYPE_CLIENT_ARENA_END_FIGHT = 9;

	public static readonly int RPC_TYPE_CLIENT_CHALLENGE_FIGHT = 10;
	public static readonly int RPC_TYPE_CLIENT_END_CHALLENGE_FIGHT = 11;
	public static readonly int RPC_TYPE_CLIENT_EVP = 12;
	public static readonly int RPC_TYPE_CLIENT_EVP_END_FIGHT = 13;
	public static readonly int RPC_TYPE_CLIENT_EVP_BUY_RESET = 14;
	public const int RPC_TYPE_WEB_PROXY = 2;			// data: 0 ServerMessageType, 1 data
	/// <summary>
	/// Used only outbound by CallHeartBeat; an inbound 3 is read as a PVE message.
	/// </summary>
	public const int RPC_TYPE_HEARTBEAT = 3;

	/// <summary>
	/// server
	/// </summary>
	public static readonly int RPC_TYPE_SERVER_PVE = 4;
	public static readonly int RPC_TYPE_SERVER_PVP = 5;
	public static readonly int RPC_TYPE_SERVER_ARENA = 8;

	public static readonly int RPC_TYPE_SERVER_FIGHT_EVENT = 6;
	public static readonly int RPC_TYPE_SERVER_END_FIGHT = 7;

	// 星际
	public static readonly int RPC_TYPE_SERVER_UNIVERSE_INFO = 9;
	public static readonly int RPC_TYPE_SERVER_EXPLORE_UNIVERSE = 10;
	public static readonly int RPC_TYPE_SERVER_REQ_HELP_SOLDIER = 11;
	public static readonly int RPC_TYPE_SERVER_BUY_HELP_SOLDIER = 12;
	public static readonly int RPC_TYPE_SERVER_CHALLENGE_INVITE_FIGHT = 13;

	//无休止战斗
	public static readonly int RPC_TYPE_SERVER_EVP = 14;
	public static readonly int RPC_TYPE_SERVER_EVP_BUY_RESET = 15;
	public static readonly int RPC_TYPE_SERVER_EVP_HOME = 16;

	// action
	public static void OnRpcClient(byte[] content)
	{
		// Null or empty payloads are logged and dropped before decompression.
		if (content == null || content.Length <= 0)
		{
			UtilLog.LogError("empty rpc client");
			return;
		}

		// Incoming payloads are zlib-compressed, while Rpc sends its payloads uncompressed.
		byte[] rawData = UtilCompress.zlibDecompress(content);
		string str = UtilString.BytesToString(rawData);
		UtilLog.LogNormal("s2c:" + str);

		// The top level must be a JSON array whose first element is the id; any other shape makes
		// the cast or the index throw.
		List<object> list = (List<object>)MiniJSON.Json.Deserialize(str);
		// MiniJSON yields integers as long, so the id is unboxed as long and then narrowed to int.
		int rpcId = (int)((long)list[0]);

		if (rpcId == RPC_TYPE_LOGIN)
		{
			// Login data is [userId, serverTime, ...]. The user id and server time are stored
			// before the whole list goes to dispatch.
			List<object> loginList = (List<object>)list[1];
			string userId = (string)loginList[0];
			ClientStore.SetUserId(userId);
			int serverTime = (int)((long)loginList[1]);
			TimeManager.SetServerTime(serverTime);
			RpcDispatch.RpcClientLogin(loginList);
			return;
		}

		if (rpcId == RPC_TYPE_CLIENT_PVP)
		{
			RpcDispatch.RpcClientPVP(list[1]);
			return;
		}

		if (rpcId == RPC_TYPE_CLIENT_PVE)
		{
			RpcDispatch.RpcClientPVE(list[1]);
			return;
		}

		if (rpcId == RPC_TYPE_CLIENT_ARENA)
		{
			RpcDispatch.RpcClientArena(list[1]);
			return;
		}

		if (rpcId == RPC_TYPE_CLIENT_EXIT_FIGHT)
		{
			RpcDispatch.RpcClientExitFight();
			return;
		}

		if (rpcId == RPC_TYPE_CLIENT_PVP_END_FIGHT)
		{
			RpcDispatch.RpcClientPVPEndFight(list[1]);
			return;
		}

		if (rpcId == RPC_TYPE_CLIENT_PVE_END_FIGHT)
		{
			RpcDispatch.RpcClientPVEEndFight(list[1]);
			return;
		}

		if (rpcId == RPC_TYPE_CLIENT_ARENA_END_FIGHT)
		{
			RpcDispatch.RpcClientArenaEndFight(list[1]);
			return;
		}

		if (rpcId == RPC_TYPE_CLIENT_CHALLENGE_FIGHT)
		{
			RpcDispatch.RpcClientChallengeFight(list[1]);
			return;
		}

		if (rpcId == RPC_TYPE_CLIENT_END_CHALLENGE_FIGHT)
		{
			RpcDispatch.RpcClientEndChallengeFight(list[1]);
			return;
		}

		if (rpcId == RPC_TYPE_CLIENT_EVP)
		{
			RpcDispatch.RpcClientEVP(list[1]);
			return;
		}

		if (rpcId == RPC_TYPE_CLIENT_EVP_END_FIGHT)
		{
			RpcDispatch.RpcClientEvpEndFight(list[1]);
			return;
		}

		if (rpcId == RPC_TYPE_CLIENT_EVP_BUY_RESET)
		{
			EvpFightLogic.EvpReset(list[1]);
			return;
		}

		if (rpcId == RPC_TYPE_WEB_PROXY)
		{
			// Web proxy data is [messageType, payload, serverTime], and the clock is synced before
			// dispatch. Any id not matched above is dropped without a log.
			List<object> webList = (List<object>)list[1];
			int type = (int)((long)webList[0]);
			object obj = webList[1];
			int serverTime = (int)((long)webList[2]);
			// update client time
			TimeManager.SetServerTime(serverTime);
			RpcDispatch.Dispatch(type, obj);
			return;
		}
	}

	/// <summary>
	/// rpc is a list:[rpcId,data]
	/// </summary>
	static void Rpc(int rpcId, object data)
	{
		// Every outgoing message has the shape [rpcId, data], where data is a string, a number or
		// a list.
		List<object> list = new List<object>();
		list.Add(rpcId);
		list.Add(data);

		string rpcInfo = MiniJSON.Json.Serialize(list);
		byte[] encodedData = UtilString.StringToBytes(rpcInfo);
		int len = encodedData.Length;

		// The length counts only the JSON bytes, not the prefix: a 20-byte body is sent as the
		// encoded 20 followed by those 20 bytes.
		byte[] len2 = UtilString.IntToBytes(len);
		byte[] req = UtilString.ConcatByteArray(len2, encodedData);
		// send
		Net net = Net.GetInstance();
		// Without a net object, the message is dropped and the login screen shows a network error;
		// nothing is queued for retry.
		if (net == null)
		{
			UtilLog.LogWarning("no net obj when rpc:" + rpcId + "," + data);
			Login.OnSocketErrorMsg("网络错误");
			return;
		}
		net.TcpSend(req);

		UtilLog.LogNormal("c2s:" + rpcInfo);
	}

	public static void CallLogin(object rpcData)
	{
		Rpc(RPC_TYPE_LOGIN, rpcData);
	}

	public static void ReqStartPVP(string opponentId)
	{
		Rpc(RPC_TYPE_SERVER_PVP, opponentId);
	}

	public static void ChallengeInviteFight(string opponentId)
	{
		Rpc(RPC_TYPE_SERVER_CHALLENGE_INVITE_FIGHT, opponentId);
	}

	public static void ReqHelpSoldier()
	{
		Rpc(RPC_TYPE_SERVER_REQ_HELP_SOLDIER, string.Empty);
	}

	public static void BuyHelpSoldier()
	{
		Rpc(RPC_TYPE_SERVER_BUY_HELP_SOLDIER, string.Empty);
	}

	public static void BuyEvpReset()
	{
		Rpc(RPC_TYPE_SERVER_EVP_BUY_RESET, string.Empty);
	}

	public static void ReqUniverseInfo()
	{
		Rpc(RPC_TYPE_SERVER_UNIVERSE_INFO, string.Empty);
	}

	public static void ExploreUniverse(int leftDownX, int leftDownY, int rightUpX, int rightUpY)
	{
		List<object> posList = new List<object>();
		posList.Add(leftDownX);
		posList.Add(leftDownY);
		posList.Add(rightUpX);
		posList.Add(rightUpY);
		Rpc(RPC_TYPE_SERVER_EXPLORE_UNIVERSE, posList);
	}

	public static void ReqStartPVE(int fubenId)
	{
		Rpc(RPC_TYPE_SERVER_PVE, fubenId);
	}

	public static void ReqStartArena(string opponentId)
	{
		Rpc(RPC_TYPE_SERVER_ARENA, opponentId);
	}

	public static void ReqStartEVP(int evpId)
	{
		Rpc(RPC_TYPE_SERVER_EVP, evpId);
	}

	public static void ReqEndFight()
	{
		Rpc(RPC_TYPE_SERVER_END_FIGHT, string.Empty);
	}

	public static void ReqEvpShutdown()
	{
		Rpc(RPC_TYPE_SERVER_EVP_HOME, string.Empty);
	}

	public static void SyncFightEvent(object rpcData)
	{
		Rpc(RPC_TYPE_SERVER_FIGHT_EVENT, rpcData);
	}

	public static void OldCall(int rpcId, object rpcData)
	{
		// Nests [rpcId, rpcData] inside a web-proxy message, giving [2, [rpcId, rpcData]] on the
		// wire.
		List<object> list = new List<object>();
		list.Add(rpcId);
		list.Add(rpcData);
		// wrap just like server
		Rpc(RPC_TYPE_WEB_PROXY, list);
	}

	// 总入口
	public static void Call(int rpcId, object rpcData)
	{
		// A null or empty HTTP invoke URL selects the TCP web-proxy path; any other URL sends
		// through HTTP.
		if (HttpRpc.clientInvokeURL == null || HttpRpc.clientInvokeURL.Length == 0)
		{
			OldCall(rpcId, rpcData);
			return;
		}

		HttpRpc.ClientInvoke(rpcId, rpcData);
	}

	public const float HEARTBEAT_INTERVAL = 10.0f;
	/// <summary>
	/// Starts at 0, so no heartbeat is sent until 10 seconds have passed since app start.
	/// </summary>
	static float lastHeartBeatTime;

	public static void CallHeartBeat()
	{
		float now = Time.realtimeSinceStartup;
		// Calls less than 10 seconds apart are dropped, not delayed; for calls at 12 and 18
		// seconds, only the one at 12 sends.
		if ((now - lastHeartBeatTime) < HEARTBEAT_INTERVAL)
		{
			return;
		}

		// The timestamp is set before sending, so a send dropped for lack of a net object still
		// holds off the next heartbeat for 10 seconds.
		lastHeartBeatTime = now; // set lat heartbeat time
		Rpc(RPC_TYPE_HEARTBEAT, string.Empty);
	}
}
