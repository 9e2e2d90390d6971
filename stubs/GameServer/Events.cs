// Stand-in for the game's server: missions, daily tasks, login activities, the seven-day event, notices, first charge, VIP, the shop and payment orders. Callers hold the server's lock.
using System.Text.Json.Nodes;

namespace GameServerStandIn
{
	partial class TcpSession
	{
		// A web-proxy request of this part; false if it has no rule for the id.
		bool EventRule(int msgId, JsonNode data)
		{
			return false;
		}
	}
}
