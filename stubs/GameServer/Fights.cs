// Stand-in for the game's server: the fights (PvE, PvP, arena, space fortress, challenge, reinforcements, star map, visits). Callers hold the server's lock.
using System.Text.Json.Nodes;

namespace GameServerStandIn
{
	partial class TcpSession
	{
		// A web-proxy request of this part; false if it has no rule for the id.
		bool FightRule(int msgId, JsonNode data)
		{
			return false;
		}

		// A direct request [id, data] of this part; false if it has no rule for the id.
		bool FightDirect(int id, JsonNode data)
		{
			return false;
		}
	}
}
