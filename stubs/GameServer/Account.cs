// Stand-in for the game's server: what it keeps per account (password, user id, newbie-guide
// state, resources, the city's buildings, the soldiers and their training).
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace GameServerStandIn
{
	partial class Account
	{
		/// <summary>
		/// The one game server this stand-in lists.
		/// </summary>
		public const int ServerId = 1;

		public readonly string Name;
		public readonly string Password;
		public readonly string UserId;
		public string Nickname;
		public int LastServerId;

		// The newbie guide: a new account starts where the game's guide starts (no step done, no
		// finish time). 1026 overwrites it with whatever the client sets.
		public int GuideStep;
		public JsonObject GuideData;
		public readonly Dictionary<string, string> GuideLog = new Dictionary<string, string>();

		// Resources: cash (crystal), mine (gas), gold (army fee), dark (dark matter).
		public int Cash;
		public int Mine;
		public int Gold;
		public int Dark;
		public int Exp;
		public int Jungong;

		/// <summary>
		/// The city's buildings, in the order they were made.
		/// </summary>
		public readonly List<Building> Buildings = new List<Building>();
		int nextBuildingId = 1;

		public Account(string name, string password, string userId, int now)
		{
			Name = name;
			Password = password;
			UserId = userId;
			Nickname = name;
			Exp = 0;
			Jungong = 0;
			GuideStep = 0;
			GuideData = new JsonObject();
			Rules.SetUpNewAccount(this, now);
		}

		public Building AddBuilding(string type, int level, int x, int y, int now)
		{
			Building building = new Building();
			building.Uid = (nextBuildingId++).ToString();
			building.Type = type;
			building.Level = level;
			building.X = x;
			building.Y = y;
			building.CreatedTime = now;
			building.LastCollectTime = now;
			Buildings.Add(building);
			return building;
		}

		/// <summary>
		/// A base given in place of the new one: its buildings are numbered from 1 again.
		/// </summary>
		public void ClearBuildings()
		{
			Buildings.Clear();
			nextBuildingId = 1;
		}

		public Building FindBuilding(string uid)
		{
			foreach (Building building in Buildings)
			{
				if (building.Uid == uid)
					return building;
			}
			return null;
		}
	}

	class Building
	{
		public string Uid;
		public string Type;
		/// <summary>
		/// 0 while it is first being built.
		/// </summary>
		public int Level;
		public int X;
		public int Y;
		public int CreatedTime;
		// A research (fusion researcher): the soldier type, its start and its length; null when idle.
		public string ResearchTarget;
		public int ResearchStartTime;
		public int ResearchDuration;
		public int UpgradeStartTime;
		public int UpgradeDuration;
		public int LastCollectTime;

		public bool IsUpgrading
		{
			get { return UpgradeStartTime > 0 && UpgradeDuration > 0; }
		}

		public int UpgradeEndTime
		{
			get { return UpgradeStartTime + UpgradeDuration; }
		}
	}
}
