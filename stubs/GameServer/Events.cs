// Stand-in for the game's server: missions, daily tasks, login activities, the seven-day event, notices, first charge, VIP, the shop and payment orders. Callers hold the server's lock.
// The numbers come from the game's own tables (MissionData, ChallengeTaskData, LoginRewardData,
// LoginDailyLotteryEvent, LoginDailySignEvent, AndroidCashShopData, AndroidGoodsData, VipData).
// The stand-in takes no money: an order gets an id and stays unpaid, so nothing is credited.
using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace GameServerStandIn
{
	partial class Account
	{
		public readonly int CreatedAt = GameServer.Now();

		// Main missions: the rewards taken, the UI missions the client reported done, the
		// collections per building type and the soldiers trained per soldier type (the collect,
		// train and fight missions count those made while they run).
		public readonly HashSet<string> MissionsPicked = new HashSet<string>();
		public readonly HashSet<string> MissionsReported = new HashSet<string>();
		public readonly Dictionary<string, int> Collections = new Dictionary<string, int>();
		public readonly Dictionary<string, int> Trained = new Dictionary<string, int>();
		public string ActiveMission;
		public int ActiveMissionCountAtStart;
		public bool ActiveMissionFinished;

		// Daily tasks: the day's tasks with what each counts (Events.Count) when it was given.
		public readonly List<string> DailyTasks = new List<string>();
		public readonly Dictionary<string, int> DailyTaskCountsAtStart = new Dictionary<string, int>();
		public readonly HashSet<string> DailyTasksFinished = new HashSet<string>();
		public int DailyFinished;
		public int DailyRefreshes;
		public int DailyRefreshTime;
		public string DailyLastGiven;

		// Login reward draw (one a day), sign-in days of the month, seven-day rewards.
		public int LotteryDay = -1;
		public int LotteryStatus;
		public int LotteryRewardId;
		public int SignMonth = -1;
		public readonly HashSet<int> SignedDays = new HashSet<int>();
		public readonly bool[] SevenDayPicked = new bool[7];
		public bool SevenDayFinalPicked;
		// The progress of each day's target as the client last heard it (2038/2039); null until it asks.
		public int[] SevenDaySent;

		// Money paid (the stand-in takes none), the first-charge reward, the shop and the shield.
		public int Charged;
		public bool FirstChargePicked;
		public readonly Dictionary<string, int> GoodsBought = new Dictionary<string, int>();
		public readonly Dictionary<string, int> GoodsCooldownEnd = new Dictionary<string, int>();
		public int ProtectEnd;
	}

	public partial class GameServer
	{
		/// <summary>
		/// The activities run from the stand-in's start for 30 days.
		/// </summary>
		internal readonly int EventsStart = Now();

		// Gift codes: each holds the newbie pack's rewards and is taken once, by whoever comes
		// first. The log lists them when the activities are first asked for.
		internal readonly Dictionary<string, string> GiftCodes = NewGiftCodes();
		internal readonly Dictionary<string, string> GiftCodesTaken = new Dictionary<string, string>();
		bool giftCodesLogged;

		// Payment orders: id -> [userId, goodId, paid]; nothing ever marks one paid.
		internal readonly Dictionary<string, string[]> Orders = new Dictionary<string, string[]>();
		int nextOrder = 1;

		static Dictionary<string, string> NewGiftCodes()
		{
			Dictionary<string, string> codes = new Dictionary<string, string>();
			for (int i = 0; i < 3; i++)
				codes[NewKey().Substring(0, 10).ToUpperInvariant()] = Events.GiftCodeGood;
			return codes;
		}

		internal void LogGiftCodes()
		{
			if (giftCodesLogged)
				return;
			giftCodesLogged = true;
			Write("gift codes held: " + string.Join(" ", GiftCodes.Keys));
		}

		internal string NewOrder(Account account, string goodId)
		{
			string id = "SO" + Now() + "-" + (nextOrder++);
			Orders[id] = new string[] { account.UserId, goodId, "unpaid" };
			return id;
		}

		internal int EventsEnd { get { return EventsStart + 30 * Events.Day; } }

		/// <summary>
		/// The notices the stand-in holds: its activities and their dates.
		/// </summary>
		internal JsonArray Notices()
		{
			JsonObject notice = new JsonObject();
			notice["title"] = "活动公告";
			notice["content"] = string.Format("登录抽奖、每日签到、激活码兑换和七日目标活动开启：{0:yyyy-MM-dd} 至 {1:yyyy-MM-dd}。",
				Events.Local(EventsStart), Events.Local(EventsEnd));
			return new JsonArray(notice);
		}
	}

	static class Events
	{
		public const int Day = 86400;
		// DailyTask.cs / DailyTaskItem.cs: five tasks a day; a paid refresh and each task past the
		// fifth cost 8 army fee.
		public const int DailyCount = 5;
		public const int DailyExtraPrice = 8;
		// The newbie pack of the shop (AndroidCashShopData), which the gift codes hold.
		public const string GiftCodeGood = "s4001";
		// The make-up of a missed sign-in day: the price of a daily task past the fifth.
		public const int MakeUpPrice = DailyExtraPrice;

		public static DateTime Local(int time)
		{
			return DateTimeOffset.FromUnixTimeSeconds(time).LocalDateTime;
		}

		/// <summary>
		/// The server's local midnight after the time.
		/// </summary>
		public static int NextMidnight(int time)
		{
			DateTime next = Local(time).Date.AddDays(1);
			return (int)new DateTimeOffset(next).ToUnixTimeSeconds();
		}

		public static int DayNumber(int time)
		{
			return (int)(Local(time).Date - new DateTime(1970, 1, 1)).TotalDays;
		}

		public static int HomeLevel(Account account)
		{
			int level = 0;
			foreach (Building building in account.Buildings)
			{
				if (building.Type == "b1001" && building.Level > level)
					level = building.Level;
			}
			return level;
		}

		public static int Built(Account account, string type, int level)
		{
			int n = 0;
			foreach (Building building in account.Buildings)
			{
				if (building.Type == type && building.Level >= level)
					n++;
			}
			return n;
		}

		public static int Collections(Account account, string type)
		{
			int n;
			return type != null && account.Collections.TryGetValue(type, out n) ? n : 0;
		}

		public static int Trained(Account account, string type)
		{
			int n;
			return type != null && account.Trained.TryGetValue(type, out n) ? n : 0;
		}

		/// <summary>
		/// What a mission or task row of the type counts so far: the collections at its building
		/// type, the soldiers trained of its soldier type (Train) or at its building type (TrainSoldier,
		/// TrainTruck, TrainAirforce), the wins of its stage, the enemy soldiers killed, the attacks
		/// on other accounts, the arena fights and the attacks that took resources.
		/// </summary>
		public static int Count(Account account, BaseMissionGuide.MissionType type, string buildType, string soldierType, int stage)
		{
			int n = 0;
			switch (type)
			{
				case BaseMissionGuide.MissionType.CollectGas:
				case BaseMissionGuide.MissionType.CollectMineral:
					return Collections(account, buildType);
				case BaseMissionGuide.MissionType.Train:
					return Trained(account, soldierType);
				case BaseMissionGuide.MissionType.TrainSoldier:
				case BaseMissionGuide.MissionType.TrainTruck:
				case BaseMissionGuide.MissionType.TrainAirforce:
					foreach (KeyValuePair<string, int> trained in account.Trained)
					{
						if (SoldierBuildInfo.GetBuildType(trained.Key) == buildType)
							n += trained.Value;
					}
					return n;
				case BaseMissionGuide.MissionType.FinishNFuben:
					account.PveWins.TryGetValue(stage, out n);
					return n;
				case BaseMissionGuide.MissionType.Clear:
					return account.Kills;
				case BaseMissionGuide.MissionType.PvpNTimes:
					return account.PvpAttacks;
				case BaseMissionGuide.MissionType.ParticipateArenaN:
					return account.ArenaFought;
				case BaseMissionGuide.MissionType.RobResources:
					return account.Plunders;
			}
			return 0;
		}

		/// <summary>
		/// A reward row of LoginRewardData: resources, resources as a share of the storage, and
		/// protection time (cdTime). Soldiers, arena and reinforcement times are kept by no part
		/// of the stand-in.
		/// </summary>
		public static void GiveReward(Account account, int rewardId, int now)
		{
			Dictionary<object, object> row;
			object value;
			if (!LoginRewardData.GetData().TryGetValue(rewardId, out value) || (row = value as Dictionary<object, object>) == null)
				return;
			string[] keys = { Rules.Cash, Rules.Mine, Rules.Gold, Rules.Dark };
			object[] resource = row["resource"] as object[];
			object[] percent = row["percentResource"] as object[];
			for (int i = 0; i < keys.Length; i++)
			{
				if (resource != null && i < resource.Length)
					Rules.Add(account, keys[i], Convert.ToInt32(resource[i]));
				if (percent != null && i < percent.Length && keys[i] != Rules.Gold)
					Rules.Add(account, keys[i], (int)(Convert.ToDouble(percent[i]) * Rules.Limit(account, keys[i])));
			}
			int cdTime = Convert.ToInt32(row["cdTime"]);
			if (cdTime > 0)
				account.ProtectEnd = Math.Max(account.ProtectEnd, now) + cdTime;
		}

		public static int VipLevel(Account account)
		{
			int level = 0;
			foreach (int id in VipInfo.GetVipIds())
			{
				int amount = VipInfo.GetRechargeAmount(id);
				if (amount > 0 && account.Charged >= amount && id > level)
					level = id;
			}
			return level;
		}
	}

	partial class TcpSession
	{
		// A web-proxy request of this part; false if it has no rule for the id.
		bool EventRule(int msgId, JsonNode data)
		{
			switch (msgId)
			{
				case 2005: Reply(2008, MissionList()); break;
				case 2006: ReportMission((JsonArray)data); break;
				case 2007: PickMission((JsonArray)data); break;
				case 2030: DailyList(false); break;
				case 2032: PickDaily((JsonArray)data); break;
				case 2034: DailyList(true); break;
				case 1045: Activities(); break;
				case 1042: DrawLoginReward(); break;
				case 1043: TakeLoginReward(); break;
				case 1039: SignIn(0); break;
				case 1040: SignIn(Wire.Int(((JsonArray)data)[0])); break;
				case 1048: GiftCode(Wire.Str(((JsonArray)data)[0])); break;
				case 2050: Reply(2037, SevenDayStatus()); break;
				case 2051: SevenDayInfo(); break;
				case 2052: PickSevenDay(Wire.Int(data)); break;
				case 2053: PickSevenDayFinal(); break;
				case 1047: Reply(1011, server.Notices()); break;
				case 2060: FirstChargeStatus(); break;
				case 2061: FirstChargeRewards(); break;
				case 2062: PickFirstCharge(); break;
				case 1028: BuyGood(Wire.Str(((JsonArray)data)[0])); break;
				case 1029: Reply(1014, GoodsInfoDict(null)); break;
				case 1055: OrderPay((JsonArray)data); break;
				default: return false;
			}
			return true;
		}

		/// <summary>
		/// After every request and direct fight call: the collections it made count for the missions,
		/// a mission or daily task that is now done is pushed to the client, and so is a seven-day
		/// target's new progress.
		/// </summary>
		void AfterRequest(int msgId, JsonNode data)
		{
			if (msgId == 1008)
			{
				Building building = account.FindBuilding(Wire.Str(((JsonArray)data)[0]));
				if (building != null && building.LastCollectTime == GameServer.Now())
					account.Collections[building.Type] = Events.Collections(account, building.Type) + 1;
			}
			if (account.ActiveMission != null && !account.ActiveMissionFinished && MissionDone(account.ActiveMission))
			{
				account.ActiveMissionFinished = true;
				Reply(2009, new JsonArray(new JsonArray(account.ActiveMission, 1)));
			}
			foreach (string id in account.DailyTasks)
			{
				if (!account.DailyTasksFinished.Contains(id) && DailyDone(id))
				{
					account.DailyTasksFinished.Add(id);
					Reply(2032, new JsonArray(0, new JsonArray(new JsonArray(id, 1))));
				}
			}
			for (int day = 1; account.SevenDaySent != null && day <= 7; day++)
			{
				if (account.SevenDaySent[day - 1] != SevenDayProgress(day))
				{
					account.SevenDaySent[day - 1] = SevenDayProgress(day);
					Reply(2039, new JsonArray(day, SevenDayProgress(day)));
				}
			}
		}

		// A tip (2034) is Social.cs's Tip.
		void Dialog(string text)
		{
			Reply(1048, new JsonArray(text));
		}

		/// <summary>
		/// 2007 with the resources, the experience and the shield's end.
		/// </summary>
		void SendEventDataChange()
		{
			JsonObject o = (JsonObject)UserData.Change(account)[0];
			o["exp"] = account.Exp;
			o["protect_time"] = account.ProtectEnd;
			Reply(2007, new JsonArray(o.DeepClone()));
		}

		// ---- main missions (MissionData): one at a time, in the table's order ----

		string NextMission()
		{
			foreach (object key in MissionData.GetData().Keys)
			{
				string id = key.ToString();
				if (!account.MissionsPicked.Contains(id))
					return id;
			}
			return null;
		}

		/// <summary>
		/// Makes the next mission the active one; the collections, soldiers and fights it needs
		/// count from now.
		/// </summary>
		void ActivateMission()
		{
			account.ActiveMission = NextMission();
			account.ActiveMissionCountAtStart = account.ActiveMission != null ? MissionCount(account.ActiveMission) : 0;
			account.ActiveMissionFinished = account.ActiveMission != null && MissionDone(account.ActiveMission);
		}

		int MissionCount(string id)
		{
			return Events.Count(account, MissionInfo.GetMissionType(id), MissionInfo.GetBuildingType(id), MissionInfo.GetSoldierType(id), MissionInfo.GetFubenId(id));
		}

		/// <summary>
		/// The stand-in judges a mission by what it keeps: the buildings, their levels, the
		/// nickname, the alliance, the UI missions the client reports (2006), the soldier levels
		/// (research), and what Events.Count counts since the mission became active (the row's
		/// soldierAmount of it, at least one). Mission 5000 (look at the missions) is done by seeing
		/// it: the client does not report it.
		/// </summary>
		bool MissionDone(string id)
		{
			string buildType = MissionInfo.GetBuildingType(id);
			switch (MissionInfo.GetMissionType(id))
			{
				case BaseMissionGuide.MissionType.FinishNBuilding:
					return Events.Built(account, buildType, 1) >= Math.Max(1, MissionInfo.GetBuildAmount(id));
				case BaseMissionGuide.MissionType.UpgradeBuilding:
					return Events.Built(account, buildType, MissionInfo.GetBuildRequireLevel(id)) > 0;
				case BaseMissionGuide.MissionType.OpenUi:
					return id == "5000" || account.MissionsReported.Contains(id);
				case BaseMissionGuide.MissionType.ChangeName:
					return account.NicknameSet;
				case BaseMissionGuide.MissionType.JoinLeague:
					return account.Alliance != null;
				case BaseMissionGuide.MissionType.Research:
					return account.SoldierLevel(MissionInfo.GetSoldierType(id)) >= Math.Max(1, MissionInfo.GetResearchRequireLevel(id));
			}
			return MissionCount(id) - account.ActiveMissionCountAtStart >= Math.Max(1, MissionInfo.GetSoldierRequireAmount(id));
		}

		// 2005 null -> 2008 [[missionId, state]] (none when every mission is done).
		JsonArray MissionList()
		{
			if (account.ActiveMission == null || account.MissionsPicked.Contains(account.ActiveMission))
				ActivateMission();
			JsonArray list = new JsonArray();
			if (account.ActiveMission != null)
				list.Add(new JsonArray(account.ActiveMission, account.ActiveMissionFinished ? 1 : 0));
			return list;
		}

		// 2006 [missionId]: the client ran a UI mission's guide to its end.
		void ReportMission(JsonArray data)
		{
			string id = Wire.Str(data[0]);
			if (MissionInfo.GetMissionType(id) != BaseMissionGuide.MissionType.OpenUi)
				return;
			account.MissionsReported.Add(id);
		}

		// 2007 [missionId] -> the reward joins the account (2007 base data; its soldiers at their
		// building, 1004), 2010 missionId, then 2009 [[next, state]]. An open or unknown mission is
		// refused with a tip.
		void PickMission(JsonArray data)
		{
			string id = Wire.Str(data[0]);
			if (id != account.ActiveMission || !account.ActiveMissionFinished)
			{
				Tip("任务尚未完成！");
				return;
			}
			account.MissionsPicked.Add(id);
			Rules.Add(account, Rules.Cash, MissionInfo.GetMineral(id));
			Rules.Add(account, Rules.Mine, MissionInfo.GetGas(id));
			account.Gold += MissionInfo.GetGold(id);
			account.Exp += MissionInfo.GetExp(id);
			server.Write("tcp mission " + id + " reward taken by " + account.Name);
			SendEventDataChange();
			int soldiers = MissionInfo.GetRewardsSoldierAmount(id);
			string soldierType = soldiers > 0 ? MissionInfo.GetRewardsSoldierType(id) : null;
			Building building = soldiers > 0 ? account.Buildings.Find(b => b.Type == SoldierBuildInfo.GetBuildType(soldierType)) : null;
			if (building != null)
			{
				for (int i = 0; i < soldiers; i++)
					AddSoldier(building, soldierType, false);
				ReplySoldiers();
			}
			Reply(2010, id);
			ActivateMission();
			if (account.ActiveMission != null)
				Reply(2009, new JsonArray(new JsonArray(account.ActiveMission, account.ActiveMissionFinished ? 1 : 0)));
		}

		// ---- daily tasks (ChallengeTaskData) ----

		int DailyCount(string id)
		{
			return Events.Count(account, ChallengeTaskInfo.GetMissionType(id), ChallengeTaskInfo.GetBuildingType(id), ChallengeTaskInfo.GetSoldierType(id), ChallengeTaskInfo.GetFubenId(id));
		}

		// A task is done by the row's soldierAmount (at least one) of what it counts since it was
		// given.
		bool DailyDone(string id)
		{
			int since;
			account.DailyTaskCountsAtStart.TryGetValue(id, out since);
			return DailyCount(id) - since >= Math.Max(1, ChallengeTaskInfo.GetSoldierRequireAmount(id));
		}

		/// <summary>
		/// The next task of the table, in its order round from the last given, that the day's list
		/// does not hold.
		/// </summary>
		string NewDailyTask()
		{
			List<string> all = new List<string>();
			foreach (object key in ChallengeTaskData.GetData().Keys)
				all.Add(key.ToString());
			string id = null;
			for (int i = 1; i <= all.Count && id == null; i++)
			{
				string next = all[(all.IndexOf(account.DailyLastGiven) + i) % all.Count];
				if (!account.DailyTasks.Contains(next))
					id = next;
			}
			if (id == null)
				return null;
			account.DailyLastGiven = id;
			account.DailyTasks.Add(id);
			account.DailyTaskCountsAtStart[id] = DailyCount(id);
			if (DailyDone(id))
				account.DailyTasksFinished.Add(id);
			return id;
		}

		void NewDailyTasks()
		{
			account.DailyTasks.Clear();
			account.DailyTaskCountsAtStart.Clear();
			account.DailyTasksFinished.Clear();
			for (int i = 0; i < Events.DailyCount; i++)
				NewDailyTask();
		}

		int DailyState(string id)
		{
			return account.DailyTasksFinished.Contains(id) ? 1 : 0;
		}

		// 2030 null -> 2031 {finishCnt, refreshTime, refreshCnt, missions}; a new day gives new
		// tasks. 2034 null: new tasks now, the first refresh of the day free, then 8 army fee.
		void DailyList(bool refresh)
		{
			int now = GameServer.Now();
			if (now >= account.DailyRefreshTime)
			{
				account.DailyRefreshTime = Events.NextMidnight(now);
				account.DailyFinished = 0;
				account.DailyRefreshes = 0;
				NewDailyTasks();
			}
			else if (refresh)
			{
				if (account.DailyRefreshes > 0 && !account.SpendGold(Events.DailyExtraPrice))
				{
					Tip("军费不足！");
				}
				else
				{
					if (account.DailyRefreshes > 0)
						SendEventDataChange();
					account.DailyRefreshes++;
					NewDailyTasks();
					server.Write("tcp daily tasks refreshed for " + account.Name + " (" + account.DailyRefreshes + " today)");
				}
			}
			JsonArray missions = new JsonArray();
			foreach (string id in account.DailyTasks)
				missions.Add(new JsonArray(id, DailyState(id)));
			JsonObject o = new JsonObject();
			o["finishCnt"] = account.DailyFinished;
			o["refreshTime"] = account.DailyRefreshTime;
			o["refreshCnt"] = account.DailyRefreshes;
			o["missions"] = missions;
			Reply(2031, o);
		}

		// 2032 [missionId]: a finished task's reward (past the fifth of the day for 8 army fee)
		// -> 2033 missionId, 2032 [0, [[newId, state]]], 2007.
		void PickDaily(JsonArray data)
		{
			string id = Wire.Str(data[0]);
			int price = account.DailyFinished >= Events.DailyCount ? Events.DailyExtraPrice : 0;
			if (!account.DailyTasks.Contains(id) || !account.DailyTasksFinished.Contains(id))
			{
				Tip("任务尚未完成！");
				return;
			}
			if (!account.SpendGold(price))
			{
				Tip("军费不足！");
				return;
			}
			account.DailyTasks.Remove(id);
			account.DailyTasksFinished.Remove(id);
			account.DailyFinished++;
			Rules.Add(account, Rules.Cash, ChallengeTaskInfo.GetMineral(id));
			Rules.Add(account, Rules.Mine, ChallengeTaskInfo.GetGas(id));
			account.Gold += ChallengeTaskInfo.GetGold(id);
			account.Exp += ChallengeTaskInfo.GetExp(id);
			server.Write("tcp daily task " + id + " reward taken by " + account.Name);
			Reply(2033, id);
			string next = NewDailyTask();
			if (next != null)
				Reply(2032, new JsonArray(0, new JsonArray(new JsonArray(next, DailyState(next)))));
			SendEventDataChange();
		}

		// ---- login activities: "1" the daily draw, "2" the sign-in, "3" gift codes ----

		void NewDayForActivities(int now)
		{
			int today = Events.DayNumber(now);
			if (account.LotteryDay != today)
			{
				account.LotteryDay = today;
				account.LotteryStatus = 0;
				account.LotteryRewardId = 0;
			}
			DateTime local = Events.Local(now);
			int month = local.Year * 100 + local.Month;
			if (account.SignMonth != month)
			{
				account.SignMonth = month;
				account.SignedDays.Clear();
			}
		}

		JsonObject LotteryData()
		{
			JsonObject o = new JsonObject();
			o["status"] = account.LotteryStatus;
			o["cnt"] = account.LotteryStatus == 0 ? 1 : 0;
			o["reward_id"] = account.LotteryRewardId;
			return o;
		}

		JsonObject SignData()
		{
			JsonObject days = new JsonObject();
			DateTime local = Events.Local(GameServer.Now());
			for (int day = 1; day <= DateTime.DaysInMonth(local.Year, local.Month); day++)
				days[day.ToString()] = account.SignedDays.Contains(day) ? 1 : 0;
			JsonObject o = new JsonObject();
			o["sign_day"] = days;
			return o;
		}

		JsonObject Activity(int sort, string name, string desc, JsonObject data)
		{
			JsonObject o = new JsonObject();
			o["sort"] = sort;
			o["status"] = 0;
			o["create_time"] = server.EventsStart;
			o["start_time"] = server.EventsStart;
			o["end_time"] = server.EventsEnd;
			o["destroy_time"] = server.EventsEnd;
			o["top"] = 0;
			o["name"] = name;
			o["desc"] = desc;
			o["channel_type"] = new JsonArray();
			o["member"] = new JsonArray();
			o["data"] = data;
			return o;
		}

		// 1045 [] -> 1026 [{key: activity}]
		void Activities()
		{
			server.LogGiftCodes();
			NewDayForActivities(GameServer.Now());
			JsonObject cdk = new JsonObject();
			cdk["status"] = 0;
			JsonObject all = new JsonObject();
			all["1"] = Activity(1, "登录抽奖", "每天登录可抽奖一次。", LotteryData());
			all["2"] = Activity(2, "每日签到", "每天签到领取奖励。", SignData());
			all["3"] = Activity(3, "激活码", "输入激活码领取礼包。", cdk);
			Reply(1026, new JsonArray(all));
		}

		// 1042 [] -> 1025 [1, {status 1, cnt 0, reward_id}]: today's draw from the weekday's
		// lottery table (LoginDailyLotteryEvent: each id's range of 1..100).
		void DrawLoginReward()
		{
			int now = GameServer.Now();
			NewDayForActivities(now);
			if (account.LotteryStatus == 0)
			{
				int weekDay = ((int)Events.Local(now).DayOfWeek + 6) % 7 + 1;
				Dictionary<object, object> day = (Dictionary<object, object>)LoginDailyLotteryEvent.GetData()[weekDay];
				int roll = Random.Shared.Next(1, 101);
				foreach (KeyValuePair<object, object> range in (Dictionary<object, object>)day["rewardIdList"])
				{
					object[] bounds = (object[])range.Value;
					if (roll >= Convert.ToInt32(bounds[0]) && roll <= Convert.ToInt32(bounds[1]))
						account.LotteryRewardId = Convert.ToInt32(range.Key);
				}
				account.LotteryStatus = 1;
				server.Write("tcp login reward drawn by " + account.Name + ": " + account.LotteryRewardId);
			}
			Reply(1025, new JsonArray(1, LotteryData()));
		}

		// 1043 [] -> the drawn reward joins the account; 1025 [1, {status 2, ...}].
		void TakeLoginReward()
		{
			int now = GameServer.Now();
			NewDayForActivities(now);
			if (account.LotteryStatus != 1)
			{
				Tip(account.LotteryStatus == 2 ? "您已经领取过了！" : "请先抽奖！");
				return;
			}
			account.LotteryStatus = 2;
			Events.GiveReward(account, account.LotteryRewardId, now);
			server.Write("tcp login reward " + account.LotteryRewardId + " taken by " + account.Name);
			Reply(1025, new JsonArray(1, LotteryData()));
			SendEventDataChange();
		}

		// 1039 [] signs today in; 1040 [signCnt] makes up a missed day of the month for 8 army
		// fee. The count's reward (LoginDailySignEvent) joins the account, doubled from the VIP
		// level the table names -> 1025 [2, {sign_day}].
		void SignIn(int makeUpCount)
		{
			int now = GameServer.Now();
			NewDayForActivities(now);
			int today = Events.Local(now).Day;
			int signDay = today;
			if (makeUpCount > 0)
			{
				signDay = 0;
				for (int day = 1; day < today && signDay == 0; day++)
				{
					if (!account.SignedDays.Contains(day))
						signDay = day;
				}
				if (signDay == 0 || makeUpCount != account.SignedDays.Count + 1)
				{
					Dialog("没有可以补签的日子。");
					return;
				}
				if (!account.SpendGold(Events.MakeUpPrice))
				{
					Dialog("军费不足，无法补签！");
					return;
				}
			}
			else if (account.SignedDays.Contains(today))
			{
				Tip("每天只能签一次！");
				return;
			}
			account.SignedDays.Add(signDay);
			Dictionary<object, object> row = (Dictionary<object, object>)LoginDailySignEvent.GetData()[account.SignedDays.Count];
			int rewardId = Convert.ToInt32(((object[])row["rewardIdList"])[0]);
			int times = 1;
			foreach (object vip in ((Dictionary<object, object>)row["vipRewardIdList"]).Keys)
			{
				if (Convert.ToInt32(vip) <= Events.VipLevel(account))
					times = 2;
			}
			for (int i = 0; i < times; i++)
				Events.GiveReward(account, rewardId, now);
			server.Write("tcp sign-in of day " + signDay + " by " + account.Name + (makeUpCount > 0 ? " (made up)" : "") + ", reward " + rewardId + " x" + times);
			Reply(1025, new JsonArray(2, SignData()));
			SendEventDataChange();
		}

		// 1048 [code] -> 1039 [{msg}]: a code the stand-in holds gives its pack once; any other is
		// refused.
		void GiftCode(string code)
		{
			code = (code ?? string.Empty).Trim().ToUpperInvariant();
			string good;
			if (!server.GiftCodes.TryGetValue(code, out good))
			{
				server.Write("tcp gift code refused for " + account.Name + ": " + code);
				Reply(1039, new JsonArray(new JsonObject { ["msg"] = server.GiftCodesTaken.ContainsKey(code) ? "该激活码已被使用！" : "激活码无效！" }));
				return;
			}
			server.GiftCodes.Remove(code);
			server.GiftCodesTaken[code] = account.UserId;
			int now = GameServer.Now();
			foreach (object rewardId in (object[])CashShopInfo.GetCellValue(good, "rewardIdList"))
				Events.GiveReward(account, Convert.ToInt32(rewardId), now);
			server.Write("tcp gift code " + code + " taken by " + account.Name);
			Reply(1039, new JsonArray(new JsonObject { ["msg"] = "兑换成功！获得" + CashShopInfo.GetGoodName(good) }));
			SendEventDataChange();
		}

		// ---- seven-day event: day 1 is the account's first day; day 8 holds the final reward ----

		// The stand-in's own targets, one a day, judged by what it keeps: [desc, total, action].
		static readonly object[][] sevenDayTargets =
		{
			new object[] { "主基地升到2级", 2, "UpgradeBuilding", "b1001" },
			new object[] { "本月签到1次", 1, "OpenUi", "CheckIn" },
			new object[] { "在商城购买1次", 1, "OpenUi", "Shop" },
			new object[] { "主基地升到3级", 3, "UpgradeBuilding", "b1001" },
			new object[] { "在商城购买3次", 3, "OpenUi", "Shop" },
			new object[] { "本月签到5次", 5, "OpenUi", "CheckIn" },
			new object[] { "主基地升到4级", 4, "UpgradeBuilding", "b1001" },
		};

		int SevenDayCurrent(int day)
		{
			switch (day)
			{
				case 1: case 4: case 7: return Events.HomeLevel(account);
				case 2: case 6: return account.SignedDays.Count;
				case 3: case 5:
					int n = 0;
					foreach (int count in account.GoodsBought.Values)
						n += count;
					return n;
			}
			return 0;
		}

		bool SevenDayDone(int day)
		{
			return SevenDayCurrent(day) >= (int)sevenDayTargets[day - 1][1];
		}

		int SevenDayProgress(int day)
		{
			return Math.Min((int)sevenDayTargets[day - 1][1], SevenDayCurrent(day));
		}

		// A day's reward: the first mission's of the day's chapter in MissionData order.
		static int[] SevenDayReward(int day)
		{
			int i = 0;
			foreach (object key in MissionData.GetData().Keys)
			{
				if (++i == day + 1)
				{
					string id = key.ToString();
					return new int[] { MissionInfo.GetMineral(id), MissionInfo.GetGas(id), Math.Max(10, MissionInfo.GetGold(id)) };
				}
			}
			return new int[] { 0, 0, 10 };
		}

		const int SevenDayFinalGold = 100;

		int SevenDay()
		{
			return Math.Min(8, (GameServer.Now() - account.CreatedAt) / Events.Day + 1);
		}

		// [enabled, unfinished]: on until the final reward is taken.
		JsonArray SevenDayStatus()
		{
			int current = SevenDay();
			int unfinished = 0;
			if (current < 8)
			{
				if (!account.SevenDayPicked[current - 1] && !SevenDayDone(current))
					unfinished = 1;
			}
			else if (!account.SevenDayFinalPicked)
			{
				unfinished = 1;
			}
			for (int day = 1; day <= 7; day++)
			{
				if (SevenDayDone(day) && !account.SevenDayPicked[day - 1])
					unfinished++;
			}
			return new JsonArray(account.SevenDayFinalPicked ? 0 : 1, unfinished);
		}

		JsonArray SevenDayRewardStatus()
		{
			JsonArray status = new JsonArray();
			foreach (bool picked in account.SevenDayPicked)
				status.Add(picked ? 1 : 0);
			return status;
		}

		JsonArray SevenDayFinal()
		{
			return new JsonArray(account.SevenDayFinalPicked ? 1 : 0, new JsonObject { ["gold"] = SevenDayFinalGold });
		}

		// 2051 [] -> 2038 [day, instruction, rewards, {day: [[id, desc, total, cur, action]]}],
		// 2040 the days' rewards taken, 2041 the final reward.
		void SevenDayInfo()
		{
			JsonArray rewards = new JsonArray();
			JsonObject days = new JsonObject();
			account.SevenDaySent = new int[7];
			for (int day = 1; day <= 7; day++)
			{
				int[] reward = SevenDayReward(day);
				rewards.Add(new JsonArray(reward[0], reward[1], reward[2]));
				object[] target = sevenDayTargets[day - 1];
				account.SevenDaySent[day - 1] = SevenDayProgress(day);
				JsonArray task = new JsonArray(day, (string)target[0], (int)target[1], SevenDayProgress(day),
					new JsonArray((string)target[2], new JsonArray((string)target[3])));
				days[day.ToString()] = new JsonArray(task);
			}
			string instruction = string.Format("从注册起七天内每天完成当天的目标即可领取当天奖励，第八天领取最终奖励{0}军费。", SevenDayFinalGold);
			Reply(2038, new JsonArray(SevenDay(), instruction, rewards, days));
			Reply(2040, SevenDayRewardStatus());
			Reply(2041, SevenDayFinal());
		}

		// 2052 day: a reached, done and untaken day's reward.
		void PickSevenDay(int day)
		{
			if (day < 1 || day > 7 || day > SevenDay() || account.SevenDayPicked[day - 1] || !SevenDayDone(day))
			{
				Tip("还不能领取这一天的奖励！");
				Reply(2040, SevenDayRewardStatus());
				return;
			}
			account.SevenDayPicked[day - 1] = true;
			int[] reward = SevenDayReward(day);
			Rules.Add(account, Rules.Cash, reward[0]);
			Rules.Add(account, Rules.Mine, reward[1]);
			account.Gold += reward[2];
			server.Write("tcp seven-day reward of day " + day + " taken by " + account.Name);
			Reply(2040, SevenDayRewardStatus());
			SendEventDataChange();
		}

		// 2053 {}: the final reward from day 8 on.
		void PickSevenDayFinal()
		{
			if (SevenDay() < 8 || account.SevenDayFinalPicked)
			{
				Tip("还不能领取最终奖励！");
				Reply(2041, SevenDayFinal());
				return;
			}
			account.SevenDayFinalPicked = true;
			account.Gold += SevenDayFinalGold;
			server.Write("tcp seven-day final reward taken by " + account.Name);
			Reply(2041, SevenDayFinal());
			Reply(2037, SevenDayStatus());
			SendEventDataChange();
		}

		// ---- first charge and VIP: from what the account has paid ----

		// 2060 null -> 2050 status (1 not charged, 2 reward not taken, 0 done) and 1041
		// [{vip_level, charge}].
		void FirstChargeStatus()
		{
			int status = account.Charged == 0 ? 1 : account.FirstChargePicked ? 0 : 2;
			Reply(2050, status);
			JsonObject vip = new JsonObject();
			vip["vip_level"] = Events.VipLevel(account);
			vip["charge"] = account.Charged;
			Reply(1041, new JsonArray(vip));
		}

		// 2061 null -> 2051 [[key, amount]]: the first charge's army fee once more (none yet).
		void FirstChargeRewards()
		{
			Reply(2051, new JsonArray(new JsonArray("doubleGold", account.Charged)));
		}

		// 2062 null: only after a charge; the stand-in takes none, so it is refused.
		void PickFirstCharge()
		{
			if (account.Charged == 0 || account.FirstChargePicked)
			{
				Dialog(account.Charged == 0 ? "您还没有充值，无法领取首充奖励。" : "首充奖励已经领取过了。");
				return;
			}
			account.FirstChargePicked = true;
			account.Gold += account.Charged;
			Reply(2050, 0);
			SendEventDataChange();
		}

		// ---- the shop (AndroidCashShopData) ----

		static int TableInt(string goodId, string key)
		{
			return Convert.ToInt32(CashShopInfo.GetCellValue(goodId, key));
		}

		/// <summary>
		/// A resource good's amount as the client's CashShop.GetResNum: a share of the storage
		/// when it fits, or what fills it at 100 percent.
		/// </summary>
		int ResourceAmount(string goodId, out string resource)
		{
			int type = CashShopInfo.GetBuyResType(goodId);
			resource = type == 1 ? Rules.Cash : type == 2 ? Rules.Mine : type == 3 ? Rules.Dark : null;
			if (resource == null)
				return 0;
			int limit = Rules.Limit(account, resource);
			int have = Rules.Get(account, resource);
			int percent = CashShopInfo.GetBuyResPercent(goodId);
			if (percent >= 100)
				return limit - have;
			int amount = (int)(percent * 1.0 / 100 * limit);
			return amount + have > limit ? 0 : amount;
		}

		/// <summary>
		/// A good's sale window in the table ("2014-05-08 0:00:00", the server's local time).
		/// </summary>
		static int ShowTime(string goodId, string key)
		{
			DateTime time;
			if (!DateTime.TryParse((string)CashShopInfo.GetCellValue(goodId, key), out time))
				return 0;
			return (int)new DateTimeOffset(time).ToUnixTimeSeconds();
		}

		int CountOf(Dictionary<string, int> map, string goodId)
		{
			int n;
			return map.TryGetValue(goodId, out n) ? n : 0;
		}

		// 1029 null -> 1014 [{goodId: [cdEnd, userCnt, userMax, srvCnt, srvMax, start, end, limitType]}]
		JsonArray GoodsInfoDict(string only)
		{
			JsonObject goods = new JsonObject();
			foreach (object key in AndroidCashShopData.GetData().Keys)
			{
				string id = key.ToString();
				if (only != null && id != only)
					continue;
				goods[id] = new JsonArray(CountOf(account.GoodsCooldownEnd, id), CountOf(account.GoodsBought, id),
					TableInt(id, "userLimit"), 0, TableInt(id, "serverLimit"), ShowTime(id, "showStartTime"),
					ShowTime(id, "showEndTime"), TableInt(id, "buyLimitType"));
			}
			return new JsonArray(goods);
		}

		// 1028 [goodId, 1]: the price in army fee (a resource's at the client's rates, with the
		// table's sale) is taken and the goods (its LoginRewardData rows) join the account -> 2007
		// (and 1006 for a shield), 1013 [1], 1014 for the good; too little army fee -> 1013 [0].
		// A cooldown, a limit or a missing base level is refused with a tip.
		void BuyGood(string goodId)
		{
			if (goodId == null || CashShopInfo.GetCellValue(goodId, "good_type_key") == null)
			{
				Tip("没有这个商品！");
				return;
			}
			int now = GameServer.Now();
			int limitType = TableInt(goodId, "buyLimitType");
			int userLimit = TableInt(goodId, "userLimit");
			string refusal = null;
			if (CountOf(account.GoodsCooldownEnd, goodId) > now)
				refusal = "正在冷却！";
			else if ((limitType == 1 || limitType == 3) && CountOf(account.GoodsBought, goodId) >= userLimit)
				refusal = "已达购买上限!";
			else if (Events.HomeLevel(account) < CashShopInfo.GetMainBuildLevelLimit(goodId))
				refusal = "需要主基地" + CashShopInfo.GetMainBuildLevelLimit(goodId) + "级!";
			else if (Events.VipLevel(account) < CashShopInfo.GetVipLevelLimit(goodId))
				refusal = "需要VIP" + CashShopInfo.GetVipLevelLimit(goodId) + "级!";
			else if (CashShopInfo.GetGoodTypeKey(goodId) == 4 && (now < ShowTime(goodId, "showStartTime") || now > ShowTime(goodId, "showEndTime")))
				refusal = now < ShowTime(goodId, "showStartTime") ? "活动未开始!" : "活动已结束!";
			string resource = null;
			int amount = 0;
			int price = CashShopInfo.GetGoodPrice(goodId);
			if (refusal == null && price == 0)
			{
				amount = ResourceAmount(goodId, out resource);
				if (amount <= 0)
					refusal = "仓库已满！";
				else
				{
					price = resource == Rules.Cash ? UtilMath.ConvertMineralToGold(amount) : UtilMath.ConvertGasToGold(amount);
					price = (int)Math.Ceiling(price * CashShopInfo.GetSaleOff(goodId) / 100.0);
				}
			}
			if (refusal != null)
			{
				server.Write("tcp purchase of " + goodId + " refused for " + account.Name + ": " + refusal);
				Tip(refusal);
				return;
			}
			if (!account.SpendGold(price))
			{
				server.Write("tcp purchase of " + goodId + " refused for " + account.Name + ": " + account.Gold + " army fee, price " + price);
				Reply(1013, new JsonArray(0));
				return;
			}
			foreach (object rewardId in (object[])CashShopInfo.GetCellValue(goodId, "rewardIdList"))
				Events.GiveReward(account, Convert.ToInt32(rewardId), now);
			account.GoodsBought[goodId] = CountOf(account.GoodsBought, goodId) + 1;
			int cooldown = TableInt(goodId, "cooldown");
			if (cooldown > 0)
				account.GoodsCooldownEnd[goodId] = now + cooldown;
			server.Write("tcp " + account.Name + " bought " + goodId + " for " + price + " army fee");
			SendEventDataChange();
			if (CashShopInfo.GetGoodTypeKey(goodId) == 3)
				Reply(1006, new JsonArray(account.ProtectEnd));
			Reply(1013, new JsonArray(1));
			Reply(1014, GoodsInfoDict(goodId));
		}

		// ---- paying with money ----

		// 1055 [channelId, goodId, 1] -> 1049 [1, orderId, notifyUrl, {}]: an order for an army-fee
		// pack. The payment goes to the channel SDK, whose stand-in answers unpaid; the stand-in
		// has no payment callback, so no order is ever paid and nothing is credited.
		void OrderPay(JsonArray data)
		{
			string goodId = Wire.Str(data[1]);
			if (goodId == null || !AndroidGoodsData.GetData().ContainsKey(goodId))
			{
				Reply(1049, new JsonArray(0, "没有这个商品！", "", new JsonObject()));
				return;
			}
			string orderId = server.NewOrder(account, goodId);
			server.Write("tcp order " + orderId + " for " + goodId + " (" + GoodsInfo.GetPrice(goodId) + " fen) by " + account.Name + ": unpaid");
			Reply(1049, new JsonArray(1, orderId, "", new JsonObject()));
		}
	}
}
