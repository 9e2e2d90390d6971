// Stand-in for the game's server: the city part of a TCP session (user data, the buildings and
// the city actions that change them). Callers hold the server's lock.
using System;
using System.Text.Json.Nodes;
using System.Threading.Tasks;

namespace GameServerStandIn
{
	partial class TcpSession
	{
		// 1001 null -> the user data (1001), the shield (1006) while it lasts, one 1003 [uid,
		// building] per building, then the soldiers and the training queues (1004).
		void UpdateHome()
		{
			int now = GameServer.Now();
			foreach (Building building in account.Buildings)
			{
				if (building.IsUpgrading && building.UpgradeEndTime <= now)
					CompleteUpgrade(building);
			}
			SettleResearch(now);
			Reply(1001, UserData.Full(account));
			if (account.ProtectEnd > now)
				Reply(1006, new JsonArray(account.ProtectEnd));
			foreach (Building building in account.Buildings)
				ReplyBuilding(building);
			ReplySoldiers();
		}

		void ReplyBuilding(Building building)
		{
			Reply(1003, new JsonArray(building.Uid, BuildingDict(building)));
		}

		void SendBaseDataChange()
		{
			Reply(2007, UserData.Change(account));
		}

		/// <summary>
		/// A building as BuildingUtil reads it; the upgrade timer only while it runs, the last
		/// collection for a producer, the stored amount for a storage.
		/// </summary>
		JsonObject BuildingDict(Building building)
		{
			JsonObject o = new JsonObject();
			o["bldtype"] = building.Type;
			o["bldlvl"] = building.Level;
			o["bldcoor"] = new JsonArray(building.X, building.Y);
			o["bld_cr_tm"] = building.CreatedTime;
			if (building.IsUpgrading)
			{
				o["bld_upgd_start_tm"] = building.UpgradeStartTime;
				o["bld_upgd_need_tm"] = building.UpgradeDuration;
			}
			if (Rules.Interval(building) > 0)
				o["bld_last_collect_tm"] = building.LastCollectTime;
			if (building.ResearchTarget != null)
			{
				JsonObject research = new JsonObject();
				research["research_target"] = building.ResearchTarget;
				research["research_start_tm"] = building.ResearchStartTime;
				research["research_need_tm"] = building.ResearchDuration;
				o["bld_tech_research_info"] = research;
			}
			string stored = Rules.StoredResource(building);
			if (stored != null)
			{
				JsonObject map = new JsonObject();
				map[stored] = Rules.StoredAmount(account, building);
				o["bld_rc_map"] = map;
			}
			return o;
		}

		Building Find(JsonArray data)
		{
			Building building = account.FindBuilding(Wire.Str(data[0]));
			if (building == null)
				server.Write("tcp no building " + Wire.Str(data[0]));
			return building;
		}

		void CompleteUpgrade(Building building)
		{
			building.Level += 1;
			// Production starts again when the upgrade ends, or now when it is finished early.
			int end = Math.Min(building.UpgradeEndTime, GameServer.Now());
			if (building.LastCollectTime < end)
				building.LastCollectTime = end;
			building.UpgradeStartTime = 0;
			building.UpgradeDuration = 0;
		}

		/// <summary>
		/// Starts building or upgrading to the next level, or finishes it at once when the level
		/// takes no time.
		/// </summary>
		void StartUpgrade(Building building, int now)
		{
			int duration = Rules.BuildTime(building.Type, building.Level + 1);
			if (duration <= 0)
			{
				building.Level += 1;
				return;
			}
			building.UpgradeStartTime = now;
			building.UpgradeDuration = duration;
		}

		// 1004 [type, x, y, costGold]: a new building at level 0, under construction.
		void CreateBuilding(JsonArray data)
		{
			string type = Wire.Str(data[0]);
			int x = Wire.Int(data[1]);
			int y = Wire.Int(data[2]);
			int costGold = data.Count > 3 ? Wire.Int(data[3]) : 0;
			if (!Rules.HasLevel(type, 1))
			{
				server.Write("tcp no such building type " + type);
				return;
			}
			if (!Rules.Pay(account, Rules.Cost(type, 1), costGold))
			{
				server.Write("tcp not enough resources to build " + type);
				return;
			}
			int now = GameServer.Now();
			Building building = account.AddBuilding(type, 0, x, y, now);
			StartUpgrade(building, now);
			ReplyBuilding(building);
			SendBaseDataChange();
		}

		// 1002 [uid, x, y] -> 1002 [uid, x, y]
		void MoveBuilding(JsonArray data)
		{
			Building building = Find(data);
			if (building == null)
				return;
			building.X = Wire.Int(data[1]);
			building.Y = Wire.Int(data[2]);
			Reply(1002, new JsonArray(building.Uid, building.X, building.Y));
		}

		// 1005 [uid, requireGold]: starts the upgrade to the next level.
		void Upgrade(JsonArray data)
		{
			Building building = Find(data);
			if (building == null || building.IsUpgrading || !Rules.HasLevel(building.Type, building.Level + 1))
				return;
			int requireGold = data.Count > 1 ? Wire.Int(data[1]) : 0;
			if (!Rules.Pay(account, Rules.Cost(building.Type, building.Level + 1), requireGold))
			{
				server.Write("tcp not enough resources to upgrade " + building.Uid);
				return;
			}
			StartUpgrade(building, GameServer.Now());
			ReplyBuilding(building);
			SendBaseDataChange();
		}

		// 1006 [uid]: stops the upgrade and gives back half of its cost; a building still at level
		// 0 is removed (the client has already taken it away).
		void CancelUpgrade(JsonArray data)
		{
			Building building = Find(data);
			if (building == null || !building.IsUpgrading)
				return;
			Rules.Refund(account, Rules.Cost(building.Type, building.Level + 1));
			building.UpgradeStartTime = 0;
			building.UpgradeDuration = 0;
			if (building.Level == 0)
				account.Buildings.Remove(building);
			else
				ReplyBuilding(building);
			SendBaseDataChange();
		}

		// 1007 [uid]: finishes the upgrade now for the gold its remaining time costs.
		void FinishNow(JsonArray data)
		{
			Building building = Find(data);
			if (building == null || !building.IsUpgrading)
				return;
			int remain = building.UpgradeEndTime - GameServer.Now();
			int gold = remain > 0 ? Rules.TimeToGold(remain) : 0;
			if (account.Gold < gold)
			{
				server.Write("tcp not enough gold to finish " + building.Uid);
				return;
			}
			account.Gold -= gold;
			CompleteUpgrade(building);
			ReplyBuilding(building);
			SendBaseDataChange();
		}

		// 1003 [uid]: the client's report that the upgrade time is over. Answered with the
		// finished building once the server's clock agrees (at once if it is no longer upgrading).
		void UpgradeDone(JsonArray data)
		{
			Building building = Find(data);
			if (building == null)
				return;
			if (!building.IsUpgrading)
			{
				ReplyBuilding(building);
				return;
			}
			int wait = building.UpgradeEndTime - GameServer.Now();
			if (wait <= 0)
			{
				CompleteUpgrade(building);
				ReplyBuilding(building);
				return;
			}
			int start = building.UpgradeStartTime;
			Task.Delay(wait * 1000).ContinueWith(_ =>
			{
				lock (server.Sync)
				{
					if (building.UpgradeStartTime != start || !account.Buildings.Contains(building))
						return;
					CompleteUpgrade(building);
					ReplyBuilding(building);
				}
			});
		}

		// 1008 [uid]: what the producer made since its last collection (whole intervals, at most its
		// capacity) goes to the user, up to the storage limit.
		void Collect(JsonArray data)
		{
			Building building = Find(data);
			if (building == null || building.IsUpgrading)
				return;
			int interval = Rules.Interval(building);
			string resource = Rules.ProducedResource(building);
			if (interval <= 0 || resource == null)
				return;
			int now = GameServer.Now();
			int intervals = (now - building.LastCollectTime) / interval;
			if (intervals > 0)
			{
				int amount = Math.Min(intervals * Rules.Producity(building), Rules.Capacity(building.Type, building.Level));
				Rules.Add(account, resource, amount);
				building.LastCollectTime = now;
			}
			ReplyBuilding(building);
			SendBaseDataChange();
		}
	}
}
