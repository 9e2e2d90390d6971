// Stand-in for the game's server: its prices, times and production, read from the game's own
// tables (BuildingInfo over src/BuildingData.cs, UtilMath's gold prices), and the starting base of
// a new account.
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

		static string Id(string type, int level)
		{
			return UtilString.GetIdFromTypeLevel(type, level);
		}

		/// <summary>
		/// The level is in the building table (a row per level up to the type's MaxGrade).
		/// </summary>
		public static bool HasLevel(string type, int level)
		{
			return type != null && level >= 1 && BuildingInfo.GetCellValue(Id(type, level), "Cost") != null;
		}

		/// <summary>
		/// What reaching the level costs, [cash, mine, gold, dark] as the table's Cost.
		/// </summary>
		public static int[] Cost(string type, int level)
		{
			if (!HasLevel(type, level))
				return new int[4];
			List<int> cost = BuildingInfo.GetCost(Id(type, level));
			int[] result = new int[4];
			for (int i = 0; i < cost.Count && i < 4; i++)
				result[i] = cost[i];
			return result;
		}

		/// <summary>
		/// The table's CostTime in seconds.
		/// </summary>
		public static int BuildTime(string type, int level)
		{
			return HasLevel(type, level) ? BuildingInfo.GetCostTime(Id(type, level)) : 0;
		}

		/// <summary>
		/// The table's Capacity: what a producer holds before collection, the supply depot's
		/// population, a storage's limit.
		/// </summary>
		public static int Capacity(string type, int level)
		{
			return HasLevel(type, level) ? BuildingInfo.GetCapacity(Id(type, level)) : 0;
		}

		static CapacityType Kind(string type, int level)
		{
			return HasLevel(type, level) ? BuildingInfo.GetCapacityType(Id(type, level)) : 0;
		}

		/// <summary>
		/// The producers, by the table's CapacityType: crystal (cash) or gas (mine).
		/// </summary>
		public static string ProducedResource(Building building)
		{
			switch (Kind(building.Type, Math.Max(1, building.Level)))
			{
				case CapacityType.Mineral: return Cash;
				case CapacityType.Gas: return Mine;
			}
			return null;
		}

		public static int Interval(Building building)
		{
			return ProducedResource(building) != null ? BuildingInfo.GetInterval(Id(building.Type, Math.Max(1, building.Level))) : 0;
		}

		public static int Producity(Building building)
		{
			string resource = ProducedResource(building);
			if (resource == null || building.Level < 1)
				return 0;
			string id = Id(building.Type, building.Level);
			return resource == Cash ? BuildingInfo.GetCashProducity(id) : BuildingInfo.GetMineProducity(id);
		}

		/// <summary>
		/// The storages, by the table's CapacityType.
		/// </summary>
		public static string StoredResource(Building building)
		{
			switch (Kind(building.Type, Math.Max(1, building.Level)))
			{
				case CapacityType.CashCapacity: return Cash;
				case CapacityType.MineCapacity: return Mine;
				case CapacityType.DarkCapacity: return Dark;
			}
			return null;
		}

		/// <summary>
		/// The population the built supply depots allow.
		/// </summary>
		public static int MaxPopulation(Account account)
		{
			int population = 0;
			foreach (Building building in account.Buildings)
			{
				if (building.Level >= 1 && Kind(building.Type, building.Level) == CapacityType.Population)
					population += Capacity(building.Type, building.Level);
			}
			return population;
		}

		/// <summary>
		/// The gold that finishes the given remaining seconds at once, as the client prices it.
		/// </summary>
		public static int TimeToGold(int seconds)
		{
			return UtilMath.ConvertBuildTimeToGold(seconds);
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
		/// (UtilMath.ConvertMineralToGold / ConvertGasToGold), plus the cost's own gold.
		/// </summary>
		public static int GoldWithMakeUp(Account account, int[] cost)
		{
			int lessCash = Math.Max(0, cost[0] - account.Cash);
			int lessMine = Math.Max(0, cost[1] - account.Mine);
			return cost[2] + UtilMath.ConvertMineralToGold(lessCash) + UtilMath.ConvertGasToGold(lessMine);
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
			account.SetUpSoldiers();
		}
	}
}
