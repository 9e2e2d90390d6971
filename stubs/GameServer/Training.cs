// Stand-in for the game's server: the tutorial, training, research and the soldiers in the city. Callers hold the server's lock.
using System.Text.Json.Nodes;

namespace GameServerStandIn
{
	partial class TcpSession
	{
		// A web-proxy request of this part; false if it has no rule for the id.
		bool TrainingRule(int msgId, JsonNode data)
		{
			return false;
		}
	}
}
