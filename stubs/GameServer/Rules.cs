// Stand-in for the game's server: its prices, times and production, the same plain rules as the
// client's building table (src/BuildingData.cs: Cost, CostTime, Capacity, Interval, *Producity), and
// the starting base of a new account.
using System;
using System.Collections.Generic;

namespace GameServerStandIn
{
	static class Rules
	{
		// Resource keys, as the client's bld_rc_map and Cost lists name them.
		public const string Cash = "cash";
		public const string Mine = "mine";
		public const string Gold = "gold";
		public const string Dark = "dark";

		// The building types (b1015 does not exist) and their last level: b1014 16, the others 12.
		static readonly Dictionary<string, int> maxLevel = new Dictionary<string, int>
		{
			{ "b1001", 12 }, { "b1002", 12 }, { "b1003", 12 }, { "b1004", 12 }, { "b1005", 12 },
			{ "b1006", 12 }, { "b1007", 12 }, { "b1008", 12 }, { "b1009", 12 }, { "b1010", 12 },
			{ "b1011", 12 }, { "b1012", 12 }, { "b1013", 12 }, { "b1014", 16 }, { "b1016", 12 },
			{ "b1017", 12 }, { "b1018", 12 }, { "b1019", 12 }, { "b1020", 12 },
		};

		public static bool HasLevel(string type, int level)
		{
			int max;
			return type != null && maxLevel.TryGetValue(type, out max) && level >= 1 && level <= max;
		}

		/// <summary>
		/// What reaching the level costs, [cash, mine, gold, dark] as the table's Cost: the home
		/// [400·L², 200·L², 0, 0], every other type [200·L², 100·L², 0, 0].
		/// </summary>
		public static int[] Cost(string type, int level)
		{
			if (!HasLevel(type, level))
				return new int[4];
			int unit = type == "b1001" ? 200 : 100;
			return new int[] { 2 * unit * level * level, unit * level * level, 0, 0 };
		}

		/// <summary>
		/// The table's CostTime in seconds: the home 120·L², every other type 60·L².
		/// </summary>
		public static int BuildTime(string type, int level)
		{
			if (!HasLevel(type, level))
				return 0;
			return (type == "b1001" ? 120 : 60) * level * level;
		}

		/// <summary>
		/// The table's Capacity: what a producer holds before collection (1000·L), the supply
		/// depot's population (20·L), a storage's limit (5000·L, dark matter 1000·L).
		/// </summary>
		public static int Capacity(string type, int level)
		{
			if (!HasLevel(type, level))
				return 0;
			switch (type)
			{
				case "b1001": case "b1002": case "b1006": return 1000 * level;
				case "b1003": return 20 * level;
				case "b1004": case "b1005": return 5000 * level;
			}
			return 0;
		}

		/// <summary>
		/// The producers: the home makes crystal (cash), the gas collector gas (mine), 20·L every
		/// 60 s.
		/// </summary>
		public static string ProducedResource(Building building)
		{
			switch (building.Type)
			{
				case "b1001": return Cash;
				case "b1002": return Mine;
			}
			return null;
		}

		public static int Interval(Building building)
		{
			return ProducedResource(building) != null ? 60 : 0;
		}

		public static int Producity(Building building)
		{
			return ProducedResource(building) != null ? 20 * building.Level : 0;
		}

		public static string StoredResource(Building building)
		{
			switch (building.Type)
			{
				case "b1004": return Cash;
				case "b1005": return Mine;
				case "b1006": return Dark;
			}
			return null;
		}

		/// <summary>
		/// The gold that finishes the given remaining seconds at once, as the client's
		/// UtilMath.ConvertBuildTimeToGold: one per started minute.
		/// </summary>
		public static int TimeToGold(int seconds)
		{
			return seconds <= 0 ? 0 : (seconds + 59) / 60;
		}

		/// <summary>
		/// How much of a resource the user can hold: the sum of its built storages' capacities.
		/// </summary>
		public static int Limit(Account account, string resource)
		{
			if (resource == Gold)
				return int.MaxValue;
			int limit = 0;
			foreach (Building building in account.Buildings)
			{
				if (building.Level < 1)
					continue;
				if (StoredResource(building) == resource)
					limit += Capacity(building.Type, building.Level);
			}
			return limit;
		}

		/// <summary>
		/// A storage's share of the user's amount: the storages fill in the order they were built.
		/// </summary>
		public static int StoredAmount(Account account, Building storage)
		{
			string resource = StoredResource(storage);
			int left = Get(account, resource);
			foreach (Building building in account.Buildings)
			{
				if (building.Level < 1 || StoredResource(building) != resource)
					continue;
				int held = Math.Min(left, Capacity(building.Type, building.Level));
				if (building == storage)
					return held;
				left -= held;
			}
			return 0;
		}

		public static int Get(Account account, string resource)
		{
			switch (resource)
			{
				case Cash: return account.Cash;
				case Mine: return account.Mine;
				case Gold: return account.Gold;
				case Dark: return account.Dark;
			}
			return 0;
		}

		static void Set(Account account, string resource, int value)
		{
			switch (resource)
			{
				case Cash: account.Cash = value; break;
				case Mine: account.Mine = value; break;
				case Gold: account.Gold = value; break;
				case Dark: account.Dark = value; break;
			}
		}

		/// <summary>
		/// Adds up to the user's limit for the resource.
		/// </summary>
		public static void Add(Account account, string resource, int amount)
		{
			int have = Get(account, resource);
			Set(account, resource, Math.Max(have, Math.Min(have + amount, Limit(account, resource))));
		}

		static readonly string[] costOrder = { Cash, Mine, Gold, Dark };

		/// <summary>
		/// The gold that makes up for missing crystal and gas, as the client's UserData offers it
		/// (UtilMath.ConvertMineralToGold / ConvertGasToGold): one per started 1000 crystal and per
		/// started 100 gas, plus the cost's own gold.
		/// </summary>
		public static int GoldWithMakeUp(Account account, int[] cost)
		{
			int lessCash = Math.Max(0, cost[0] - account.Cash);
			int lessMine = Math.Max(0, cost[1] - account.Mine);
			return cost[2] + (lessCash + 999) / 1000 + (lessMine + 99) / 100;
		}

		/// <summary>
		/// Takes a cost [cash, mine, gold, dark]. offeredGold 0: every resource must suffice.
		/// offeredGold above 0 is the gold the player agreed to pay for the cost's gold and the
		/// missing crystal and gas; it must cover the server's own price of that, which is what
		/// is taken, with all the crystal and gas there is. Dark matter cannot be made up. Nothing
		/// is taken when the payment fails.
		/// </summary>
		public static bool Pay(Account account, int[] cost, int offeredGold)
		{
			if (account.Dark < cost[3])
				return false;
			int gold = cost[2];
			if (offeredGold > 0)
			{
				gold = GoldWithMakeUp(account, cost);
				if (offeredGold < gold)
					return false;
			}
			else if (account.Cash < cost[0] || account.Mine < cost[1])
			{
				return false;
			}
			if (account.Gold < gold)
				return false;
			account.Cash = Math.Max(0, account.Cash - cost[0]);
			account.Mine = Math.Max(0, account.Mine - cost[1]);
			account.Dark -= cost[3];
			account.Gold -= gold;
			return true;
		}

		/// <summary>
		/// A cancelled upgrade gives back half its cost.
		/// </summary>
		public static void Refund(Account account, int[] cost)
		{
			for (int i = 0; i < costOrder.Length; i++)
				Add(account, costOrder[i], cost[i] / 2);
		}

		/// <summary>
		/// The plainest starting base: the home, a gas collector, a supply depot and the two
		/// warehouses, all at level 1, and some resources to build with.
		/// </summary>
		public static void SetUpNewAccount(Account account, int now)
		{
			account.AddBuilding("b1001", 1, 23, 23, now);
			account.AddBuilding("b1002", 1, 18, 23, now);
			account.AddBuilding("b1003", 1, 23, 18, now);
			account.AddBuilding("b1004", 1, 28, 23, now);
			account.AddBuilding("b1005", 1, 23, 28, now);
			account.Cash = 1000;
			account.Mine = 1000;
			account.Gold = 100;
		}
	}
}
