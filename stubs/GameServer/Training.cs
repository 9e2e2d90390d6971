// Stand-in for the game's server: the tutorial, training, research and the soldiers in the city. Callers hold the server's lock.
// The numbers (training cost, time and population, research cost, time and researcher level, the
// gold prices) come from the game's own tables: ArmyNatureInfo, ArmyResearchInfo, SoldierBuildInfo,
// BuildingInfo, VipInfo, UtilMath.
using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;
using System.Threading.Tasks;

namespace GameServerStandIn
{
	partial class Account
	{
		/// <summary>
		/// Each soldier type's level (soldier_level_map): 0 locked, 1 and up researched.
		/// </summary>
		public readonly Dictionary<string, int> SoldierLevels = new Dictionary<string, int>();
		/// <summary>
		/// The trained soldiers in the city, by their id.
		/// </summary>
		public readonly Dictionary<string, CitySoldier> Soldiers = new Dictionary<string, CitySoldier>();
		/// <summary>
		/// Each military building's queue (by its uid): entries [type, amount], and when the first
		/// soldier of the queue began.
		/// </summary>
		public readonly Dictionary<string, List<TrainEntry>> TrainQueues = new Dictionary<string, List<TrainEntry>>();
		public readonly Dictionary<string, int> TrainStartTimes = new Dictionary<string, int>();
		/// <summary>
		/// The rally points (soldier_zone), by building uid: the cell.
		/// </summary>
		public readonly Dictionary<string, int[]> Zones = new Dictionary<string, int[]>();
		// Soldier ids are counted over all accounts: a fight on another base holds both sides' soldiers.
		public static int NextSoldierId = 1;

		public int SoldierLevel(string type)
		{
			int level;
			return SoldierLevels.TryGetValue(type, out level) ? level : 0;
		}

		/// <summary>
		/// Every soldier type of the game locked, but those whose first level the research table
		/// gives for nothing (no cost, no time, no researcher level).
		/// </summary>
		public void SetUpSoldiers()
		{
			foreach (string type in ArmyCategoryInfo.GetArmyCategory())
			{
				string first = UtilString.GetIdFromTypeLevel(type, 1);
				bool free = ArmyResearchInfo.GetCellValue(first, "Cost") != null && ArmyResearchInfo.GetCostTime(first) == 0 &&
					ArmyResearchInfo.GetLevelLimit(first) == 0 && ArmyResearchInfo.GetCost(first).TrueForAll(c => c == 0);
				SoldierLevels[type] = free ? 1 : 0;
			}
		}
	}

	class CitySoldier
	{
		public string Id;
		public string Type;
		/// <summary>
		/// The position as the client sends it: the cell times 10 plus tenths.
		/// </summary>
		public int X;
		public int Y;
		/// <summary>
		/// A SoldierCommandState.
		/// </summary>
		public int State;
	}

	class TrainEntry
	{
		public string Type;
		public int Amount;
	}

	partial class TcpSession
	{
		// A web-proxy request of this part; false if it has no rule for the id.
		bool TrainingRule(int msgId, JsonNode data)
		{
			switch (msgId)
			{
				case 1009: BeginResearch((JsonArray)data); break;
				case 1010: CancelResearch((JsonArray)data); break;
				case 1011: FinishResearchNow((JsonArray)data); break;
				case 1012: Train((JsonArray)data); break;
				case 1013: Untrain((JsonArray)data); break;
				case 1014: FinishTrainNow((JsonArray)data); break;
				case 1015: ReplySoldiers(); break;
				case 1016: ResearchDone((JsonArray)data); break;
				case 1017: SetRallyPoint((JsonArray)data); break;
				case 1018: SetSoldierPositions((JsonArray)data); break;
				case 1035: SetSoldierStates((JsonArray)data); break;
				default: return false;
			}
			return true;
		}

		// A refusal, shown as the game's tiny tip (1036), with the account's true state after it.
		void Refuse(string message)
		{
			server.Write("tcp refused: " + message);
			Reply(1036, JsonValue.Create(message));
		}

		// ---- training ----

		static string SoldierId(string type, int level)
		{
			return UtilString.GetIdFromTypeLevel(type, Math.Max(1, level));
		}

		bool IsMilitary(Building building)
		{
			return building.Level >= 1 && BuildingInfo.GetBuildingCategory(UtilString.GetIdFromTypeLevel(building.Type, building.Level)) == BuildingCategory.Military;
		}

		List<TrainEntry> Queue(Building building)
		{
			List<TrainEntry> queue;
			if (!account.TrainQueues.TryGetValue(building.Uid, out queue))
			{
				queue = new List<TrainEntry>();
				account.TrainQueues[building.Uid] = queue;
				account.TrainStartTimes[building.Uid] = GameServer.Now();
			}
			return queue;
		}

		/// <summary>
		/// Population as the client counts it: every soldier, trained or queued, at its level 1
		/// figure.
		/// </summary>
		int Population()
		{
			int population = 0;
			foreach (CitySoldier soldier in account.Soldiers.Values)
				population += ArmyNatureInfo.GetPopulation(SoldierId(soldier.Type, 1));
			foreach (List<TrainEntry> queue in account.TrainQueues.Values)
			{
				foreach (TrainEntry entry in queue)
					population += entry.Amount * ArmyNatureInfo.GetPopulation(SoldierId(entry.Type, 1));
			}
			return population;
		}

		int TrainTime(string type)
		{
			return ArmyNatureInfo.GetTrainTime(SoldierId(type, account.SoldierLevel(type)));
		}

		/// <summary>
		/// A soldier joins the city at its building's rally point (or the building) when it has
		/// trained (the queue's clock then starts on the next one), or as a mission's reward.
		/// </summary>
		void AddSoldier(Building building, string type, bool trained = true)
		{
			CitySoldier soldier = new CitySoldier();
			soldier.Id = "cs" + (Account.NextSoldierId++);
			soldier.Type = type;
			int[] zone;
			if (!account.Zones.TryGetValue(building.Uid, out zone))
				zone = new int[] { building.X, building.Y };
			int n = account.Soldiers.Count;
			soldier.X = zone[0] * MassPointCtrl.SOLDIER_COORDINATE_SCALE + n % 10;
			soldier.Y = zone[1] * MassPointCtrl.SOLDIER_COORDINATE_SCALE + n / 10 % 10;
			soldier.State = (int)SoldierCommandState.Null;
			account.Soldiers[soldier.Id] = soldier;
			if (trained)
				account.Trained[type] = Events.Trained(account, type) + 1;
		}

		void SettleTraining(int now)
		{
			foreach (Building building in account.Buildings)
			{
				List<TrainEntry> queue;
				if (!account.TrainQueues.TryGetValue(building.Uid, out queue))
					continue;
				int start = account.TrainStartTimes[building.Uid];
				while (queue.Count > 0 && start + TrainTime(queue[0].Type) <= now)
				{
					start += TrainTime(queue[0].Type);
					AddSoldier(building, queue[0].Type);
					if (--queue[0].Amount <= 0)
						queue.RemoveAt(0);
				}
				account.TrainStartTimes[building.Uid] = queue.Count > 0 ? start : now;
			}
		}

		Building FindMilitary(JsonArray data)
		{
			Building building = Find(data);
			if (building != null && !IsMilitary(building))
			{
				server.Write("tcp not a military building " + building.Uid);
				return null;
			}
			return building;
		}

		// 1012 [buildKey, soldierType, num]: the gas (the table's cost at the type's level) is
		// taken and the soldiers queue up.
		void Train(JsonArray data)
		{
			Building building = FindMilitary(data);
			if (building == null)
				return;
			string type = Wire.Str(data[1]);
			int num = Wire.Int(data[2]);
			int now = GameServer.Now();
			SettleTraining(now);
			List<TrainEntry> queue = Queue(building);
			TrainEntry entry = queue.Find(e => e.Type == type);
			int gas = num * ArmyNatureInfo.GetTrainCost(SoldierId(type, account.SoldierLevel(type)));
			if (num <= 0 || SoldierBuildInfo.GetBuildType(type) != building.Type || account.SoldierLevel(type) < 1)
				Refuse(account.Buildings.Exists(b => b.Type == BuildingConsts.FUSION_RESEARCHER) ? "请到聚变研究所中解锁兵种" : "请先建造聚变研究所");
			else if (entry == null && queue.Count >= TrainArmyCtrl.MAX_TRAINITEM_NUM)
				Refuse("生产训练队列已满，\n请指挥官先完成现有生产训练！");
			else if (account.Mine < gas)
				Refuse("你的天然气不足！");
			else if (Population() + num * ArmyNatureInfo.GetPopulation(SoldierId(type, 1)) > Rules.MaxPopulation(account))
				Refuse("人口不足，需要更多的补给站！");
			else
			{
				account.Mine -= gas;
				if (queue.Count == 0)
					account.TrainStartTimes[building.Uid] = now;
				if (entry == null)
				{
					entry = new TrainEntry();
					entry.Type = type;
					queue.Add(entry);
				}
				entry.Amount += num;
				SendBaseDataChange();
			}
			ReplySoldiers();
		}

		// 1013 [buildKey, soldierType, num]: up to num queued soldiers leave the queue and their
		// gas comes back.
		void Untrain(JsonArray data)
		{
			Building building = FindMilitary(data);
			if (building == null)
				return;
			string type = Wire.Str(data[1]);
			int now = GameServer.Now();
			SettleTraining(now);
			List<TrainEntry> queue = Queue(building);
			int index = queue.FindIndex(e => e.Type == type);
			if (index >= 0)
			{
				int num = Math.Min(Wire.Int(data[2]), queue[index].Amount);
				queue[index].Amount -= num;
				// The soldier in training starts over when its entry is the first and goes.
				if (queue[index].Amount <= 0)
				{
					queue.RemoveAt(index);
					if (index == 0)
						account.TrainStartTimes[building.Uid] = now;
				}
				Rules.Add(account, Rules.Mine, num * ArmyNatureInfo.GetTrainCost(SoldierId(type, account.SoldierLevel(type))));
				SendBaseDataChange();
			}
			ReplySoldiers();
		}

		// 1014 [buildKey]: the whole queue trains at once for the gold its remaining time costs
		// (free within the VIP's free time).
		void FinishTrainNow(JsonArray data)
		{
			Building building = FindMilitary(data);
			if (building == null)
				return;
			int now = GameServer.Now();
			SettleTraining(now);
			List<TrainEntry> queue = Queue(building);
			int left = account.TrainStartTimes[building.Uid] - now;
			foreach (TrainEntry entry in queue)
				left += entry.Amount * TrainTime(entry.Type);
			int gold = left < VipInfo.GetFreeTrainTime(0) ? 0 : UtilMath.ConvertTrainArmyTimeToGold(left);
			if (account.Gold < gold)
				Refuse("您的军费不够！");
			else if (queue.Count > 0)
			{
				account.Gold -= gold;
				foreach (TrainEntry entry in queue)
				{
					for (int i = 0; i < entry.Amount; i++)
						AddSoldier(building, entry.Type);
				}
				queue.Clear();
				account.TrainStartTimes[building.Uid] = now;
				SendBaseDataChange();
			}
			ReplySoldiers();
		}

		// 1004 [{soldier_amount_map, soldier_level_map, queue, soldier_zone, soldier_fight_info}],
		// after the queues have trained what their time allows.
		void ReplySoldiers()
		{
			SettleTraining(GameServer.Now());
			JsonObject o = new JsonObject();
			JsonObject amounts = new JsonObject();
			JsonObject fight = new JsonObject();
			foreach (CitySoldier soldier in account.Soldiers.Values)
			{
				amounts[soldier.Type] = (amounts[soldier.Type] != null ? (int)amounts[soldier.Type] : 0) + 1;
				int level = Math.Max(1, account.SoldierLevel(soldier.Type));
				JsonObject info = new JsonObject();
				info["type"] = soldier.Type;
				info["hp"] = ArmyNatureInfo.GetSoldierHp(SoldierId(soldier.Type, level));
				info["level"] = level;
				info["coordinate"] = new JsonArray(soldier.X, soldier.Y);
				info["state"] = soldier.State;
				fight[soldier.Id] = info;
			}
			JsonObject levels = new JsonObject();
			foreach (KeyValuePair<string, int> pair in account.SoldierLevels)
				levels[pair.Key] = pair.Value;
			JsonObject queues = new JsonObject();
			foreach (Building building in account.Buildings)
			{
				if (!IsMilitary(building))
					continue;
				JsonArray list = new JsonArray();
				foreach (TrainEntry entry in Queue(building))
					list.Add(new JsonArray(entry.Type, entry.Amount));
				JsonObject queue = new JsonObject();
				queue["train_list"] = list;
				queue["train_start_tm"] = account.TrainStartTimes[building.Uid];
				queues[building.Uid] = queue;
			}
			JsonObject zones = new JsonObject();
			foreach (KeyValuePair<string, int[]> pair in account.Zones)
				zones[pair.Key] = new JsonArray(pair.Value[0], pair.Value[1]);
			o["soldier_amount_map"] = amounts;
			o["soldier_level_map"] = levels;
			o["queue"] = queues;
			o["soldier_zone"] = zones;
			o["soldier_fight_info"] = fight;
			Reply(1004, new JsonArray(o));
		}

		// ---- soldiers in the city ----

		// 1017 [buildKey, x, y]: the building's rally point (a cell).
		void SetRallyPoint(JsonArray data)
		{
			Building building = FindMilitary(data);
			if (building == null)
				return;
			account.Zones[building.Uid] = new int[] { Wire.Int(data[1]), Wire.Int(data[2]) };
			ReplySoldiers();
		}

		// 1018 [{soldierId: [x, y]}]: where the player sent the soldiers (cell times 10).
		void SetSoldierPositions(JsonArray data)
		{
			foreach (KeyValuePair<string, JsonNode> pair in (JsonObject)data[0])
			{
				CitySoldier soldier;
				if (!account.Soldiers.TryGetValue(pair.Key, out soldier))
					continue;
				soldier.X = Wire.Int(pair.Value[0]);
				soldier.Y = Wire.Int(pair.Value[1]);
			}
			ReplySoldiers();
		}

		// 1035 [{soldierId: state}]: the soldiers' stance.
		void SetSoldierStates(JsonArray data)
		{
			foreach (KeyValuePair<string, JsonNode> pair in (JsonObject)data[0])
			{
				CitySoldier soldier;
				int state = Wire.Int(pair.Value);
				if (account.Soldiers.TryGetValue(pair.Key, out soldier) && Enum.IsDefined(typeof(SoldierCommandState), (byte)state))
					soldier.State = state;
			}
			ReplySoldiers();
		}

		// ---- research ----

		Building FindResearcher(JsonArray data)
		{
			Building building = Find(data);
			if (building != null && (building.Type != BuildingConsts.FUSION_RESEARCHER || building.Level < 1))
			{
				server.Write("tcp not a fusion researcher " + building.Uid);
				return null;
			}
			return building;
		}

		static int[] ResearchCost(string id)
		{
			List<int> cost = ArmyResearchInfo.GetCost(id);
			int[] result = new int[4];
			for (int i = 0; i < cost.Count && i < 4; i++)
				result[i] = cost[i];
			return result;
		}

		string ResearchId(Building building)
		{
			return UtilString.GetIdFromTypeLevel(building.ResearchTarget, account.SoldierLevel(building.ResearchTarget) + 1);
		}

		void CompleteResearch(Building building)
		{
			account.SoldierLevels[building.ResearchTarget] = account.SoldierLevel(building.ResearchTarget) + 1;
			building.ResearchTarget = null;
			building.ResearchStartTime = 0;
			building.ResearchDuration = 0;
		}

		void SettleResearch(int now)
		{
			foreach (Building building in account.Buildings)
			{
				if (building.ResearchTarget != null && building.ResearchStartTime + building.ResearchDuration <= now)
					CompleteResearch(building);
			}
		}

		// 1009 [researcherUid, armyId, gold]: the next level of the type, for the research table's
		// cost (gold making up for missing crystal and gas as with buildings) and time, once the
		// researcher has the table's level.
		void BeginResearch(JsonArray data)
		{
			Building building = FindResearcher(data);
			if (building == null)
				return;
			string type = Wire.Str(data[1]);
			int gold = data.Count > 2 ? Wire.Int(data[2]) : 0;
			string id = UtilString.GetIdFromTypeLevel(type, account.SoldierLevel(type) + 1);
			if (!account.SoldierLevels.ContainsKey(type) || ArmyResearchInfo.GetCellValue(id, "Cost") == null)
				Refuse("研究已满级");
			else if (building.Level < ArmyResearchInfo.GetLevelLimit(id))
				Refuse(string.Format("聚变研究所需达{0}级", ArmyResearchInfo.GetLevelLimit(id)));
			else if (building.ResearchTarget != null || building.IsUpgrading)
				server.Write("tcp researcher busy " + building.Uid);
			else if (!Rules.Pay(account, ResearchCost(id), gold))
				Refuse("您的资源不足!");
			else
			{
				building.ResearchTarget = type;
				building.ResearchStartTime = GameServer.Now();
				building.ResearchDuration = ArmyResearchInfo.GetCostTime(id);
				if (building.ResearchDuration <= 0)
				{
					CompleteResearch(building);
					ReplySoldiers();
				}
				SendBaseDataChange();
			}
			ReplyBuilding(building);
		}

		// 1010 [uid, armyId]: stops the research and gives back half its cost.
		void CancelResearch(JsonArray data)
		{
			Building building = FindResearcher(data);
			if (building == null || building.ResearchTarget == null)
				return;
			Rules.Refund(account, ResearchCost(ResearchId(building)));
			building.ResearchTarget = null;
			building.ResearchStartTime = 0;
			building.ResearchDuration = 0;
			ReplyBuilding(building);
			SendBaseDataChange();
		}

		// 1011 [uid, armyId]: finishes now for the gold its remaining time costs.
		void FinishResearchNow(JsonArray data)
		{
			Building building = FindResearcher(data);
			if (building == null || building.ResearchTarget == null)
				return;
			int gold = UtilMath.ConvertResearchTimeToGold(building.ResearchStartTime + building.ResearchDuration - GameServer.Now());
			if (account.Gold < gold)
			{
				Refuse("您的军费不足！");
				return;
			}
			account.Gold -= gold;
			CompleteResearch(building);
			ReplyBuilding(building);
			ReplySoldiers();
			SendBaseDataChange();
		}

		// 1016 [uid]: the client's report that the research time is over; answered once the
		// server's clock agrees.
		void ResearchDone(JsonArray data)
		{
			Building building = FindResearcher(data);
			if (building == null || building.ResearchTarget == null)
				return;
			int wait = building.ResearchStartTime + building.ResearchDuration - GameServer.Now();
			string target = building.ResearchTarget;
			int start = building.ResearchStartTime;
			Task.Delay(Math.Max(0, wait) * 1000).ContinueWith(_ =>
			{
				lock (server.Sync)
				{
					if (building.ResearchTarget != target || building.ResearchStartTime != start)
						return;
					CompleteResearch(building);
					ReplyBuilding(building);
					ReplySoldiers();
				}
			});
		}
	}
}
