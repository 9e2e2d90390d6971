// Stand-in for the game's server: chat shortcuts, alliances, mail, rankings and the account. Callers hold the server's lock.
using System.Text.Json.Nodes;

namespace GameServerStandIn
{
	partial class TcpSession
	{
		// A web-proxy request of this part; false if it has no rule for the id.
		bool SocialRule(int msgId, JsonNode data)
		{
			return false;
		}
	}
}
