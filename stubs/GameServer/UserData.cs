// Stand-in for the game's server: the user data it sends (1001) and the change of the base data
// (2007), in the shapes the client's UserData reads (see the UserData helper's protocol notes).
using System.Text.Json.Nodes;

namespace GameServerStandIn
{
	static class UserData
	{
		static JsonObject Resources(Account account)
		{
			JsonObject o = new JsonObject();
			o[Rules.Gold] = account.Gold;
			o[Rules.Cash] = account.Cash;
			o[Rules.Mine] = account.Mine;
			o[Rules.Dark] = account.Dark;
			return o;
		}

		/// <summary>
		/// 1001 [{...}]: the user, and how many 1003 buildings follow.
		/// </summary>
		public static JsonNode Full(Account account)
		{
			JsonObject o = new JsonObject();
			o["name"] = account.Nickname;
			foreach (var pair in Resources(account))
				o[pair.Key] = pair.Value.DeepClone();
			o["exp"] = account.Exp;
			o["jungong"] = account.Jungong;
			o["protect_time"] = account.ProtectEnd;
			o["aid"] = account.Alliance != null ? account.Alliance.Id : -1;
			o["alliance_title"] = account.AllianceTitle;
			o["building_amount"] = account.Buildings.Count;
			return new JsonArray(o);
		}

		/// <summary>
		/// 2007 [{...}]: the resources' new values after a change.
		/// </summary>
		public static JsonNode Change(Account account)
		{
			return new JsonArray(Resources(account));
		}
	}
}
