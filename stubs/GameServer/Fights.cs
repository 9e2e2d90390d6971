// Stand-in for the game's server: the fights (PvE, PvP, arena, space fortress, challenge, reinforcements, star map, visits). Callers hold the server's lock.
// Every fight starts from the accounts' state and the game's tables (stages: FubenMapData, FubenPLineData,
// FubenFightData; fortress: EvpBaseData; buildings: BuildingData, FightBuildingData; soldiers: ArmyNatureData;
// arena rewards: ArenaData), and its end is worked out from the events the client synced (D6) the way the
// client's FightLogic counts them: a building whose lost hp reaches its hp is destroyed, each scores
// Size x level, the share destroyed gives the stars (50/75/100 %) and the loot (RobManager).
using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace GameServerStandIn
{
	partial class Account
	{
		// PvE: the next stage to win (the ones before it are won), each fought stage's best share
		// destroyed, and the crystal and gas each stage still holds.
		public int PveNext = 1;
		public readonly Dictionary<int, int> PveDestroy = new Dictionary<int, int>();
		public readonly Dictionary<int, int[]> PveLeft = new Dictionary<int, int[]>();

		// The base's place on the star map (server units, 0-5000), given at its first look.
		public int MapX = -1;
		public int MapY = -1;

		// The day (since 1970) the daily counts belong to: reinforcement calls, arena fights and
		// bought fights, the arena's day reward.
		public int FightDay;
		public int HelpCalls;
		public int ArenaFights;
		public int ArenaBought;
		public bool ArenaRewardPicked;
		public readonly List<JsonObject> ArenaReports = new List<JsonObject>();

		// The space fortress: the chapters held since the last reset (the client plays the next), the
		// best chapter won, resets and repairs bought.
		public int EvpNow;
		public int EvpMax;
		public int EvpResets;
		public int EvpRepairs;

		// What the account has done in fights, for the missions: the stages won (how often each),
		// attacks on other accounts, those that took resources, arena fights, enemy soldiers killed.
		public readonly Dictionary<int, int> PveWins = new Dictionary<int, int>();
		public int PvpAttacks;
		public int Plunders;
		public int ArenaFought;
		public int Kills;

		/// <summary>
		/// The soldiers in the city (Training.cs), in the defence list's shape {id, type, hp, level,
		/// pos:[x*10, y*10], state}: their hp is the table's for the type's level.
		/// </summary>
		public List<JsonObject> Army()
		{
			List<JsonObject> army = new List<JsonObject>();
			foreach (CitySoldier soldier in Soldiers.Values)
			{
				int level = Math.Max(1, SoldierLevel(soldier.Type));
				JsonObject s = new JsonObject();
				s["id"] = soldier.Id;
				s["type"] = soldier.Type;
				s["level"] = level;
				s["hp"] = ArmyNatureInfo.GetHp(UtilString.GetIdFromTypeLevel(soldier.Type, level));
				s["pos"] = new JsonArray(soldier.X, soldier.Y);
				s["state"] = soldier.State;
				army.Add(s);
			}
			return army;
		}

		/// <summary>
		/// The soldiers a fight spent leave the city.
		/// </summary>
		public void Lose(List<string> ids)
		{
			foreach (string id in ids)
				Soldiers.Remove(id);
		}

		/// <summary>
		/// Starts a new day's counts when the day has changed.
		/// </summary>
		public void CheckFightDay(int now)
		{
			int day = now / 86400;
			if (day == FightDay)
				return;
			FightDay = day;
			HelpCalls = 0;
			ArenaFights = 0;
			ArenaBought = 0;
			ArenaRewardPicked = false;
		}
	}

	partial class GameServer
	{
		/// <summary>
		/// The arena's ranking, best first; every account takes the last place at its first look.
		/// </summary>
		internal readonly List<Account> ArenaRanking = new List<Account>();
		int nextBattleId = 1;

		/// <summary>
		/// A battle's id; the client uploads the replay under it (HttpFront).
		/// </summary>
		internal string NewBattleId()
		{
			return (nextBattleId++).ToString();
		}

		internal Account FindByUserId(string uid)
		{
			foreach (Account account in AccountsByName.Values)
			{
				if (account.UserId == uid)
					return account;
			}
			return null;
		}

		internal int ArenaRank(Account account)
		{
			foreach (Account other in AccountsByName.Values)
			{
				if (!ArenaRanking.Contains(other))
					ArenaRanking.Add(other);
			}
			return ArenaRanking.IndexOf(account) + 1;
		}
	}

	/// <summary>
	/// A fight in progress in one session: its units by the ids the client syncs.
	/// </summary>
	class Fight
	{
		// The end's message id: 6 PvP, 7 PvE, 9 arena, 11 challenge, 13 space fortress.
		public int Kind;
		public int Id;
		public Account Defender;
		public string BattleId = string.Empty;
		public int Start;
		public int Cash;
		public int Mine;
		public int Dark;
		public readonly Dictionary<string, FightUnit> Attackers = new Dictionary<string, FightUnit>();
		public readonly Dictionary<string, FightUnit> Buildings = new Dictionary<string, FightUnit>();
		// The defending soldiers' ids, and those killed.
		public readonly HashSet<string> Defenders = new HashSet<string>();
		public readonly HashSet<string> Killed = new HashSet<string>();
	}

	class FightUnit
	{
		public string Type;
		public int Level;
		public int Hp;
		public int Lost;
		public bool Deployed;
		public bool Help;
	}

	partial class TcpSession
	{
		const int END_PVP = 6;
		const int END_PVE = 7;
		const int END_ARENA = 9;
		const int END_CHALLENGE = 11;
		const int END_EVP = 13;
		const int CHAT_FIGHT_REPLAY = 3;

		// The stand-in's own plain numbers where the game's tables have none: reinforcements (free
		// calls a day, paid calls after them and their gold, the soldiers a call brings), arena
		// fights a day, bought fights a day and their gold.
		const int HELP_FREE = 3;
		const int HELP_PAID = 2;
		const int HELP_PRICE = 10;
		const string HELP_TYPE = "s012";
		const int HELP_AMOUNT = 5;
		const int ARENA_FIGHTS = 5;
		const int ARENA_BUYS = 5;
		const int ARENA_PRICE = 20;
		const int MAP_SIZE = 5000;

		Fight fight;

		// A web-proxy request of this part; false if it has no rule for the id.
		bool FightRule(int msgId, JsonNode data)
		{
			account.CheckFightDay(GameServer.Now());
			switch (msgId)
			{
				case 2001: Reply(2001, PveState()); break;
				case 1025: PvpList(); break;
				case 2040: Reply(1038, HELP_FREE + HELP_PAID - account.HelpCalls); break;
				case 1030: ArenaMessage(); break;
				case 1031: ArenaRanking(); break;
				case 1032: Reply(1020, new JsonArray(ReportsNewestFirst(account.ArenaReports))); break;
				case 1033: ArenaReward(); break;
				case 1034: ArenaBuy(); break;
				case 1046: Visit(Wire.Str(((JsonArray)data)[0])); break;
				case 1052: Reply(1043, EvpInfo()); break;
				case 1053: EvpRanking(); break;
				case 1054: EvpReset(); break;
				default: return false;
			}
			return true;
		}

		// A direct request [id, data] of this part; false if it has no rule for the id.
		bool FightDirect(int id, JsonNode data)
		{
			lock (server.Sync)
			{
				server.Write("tcp c2s direct " + id + " " + Wire.Serialize(data));
				account.CheckFightDay(GameServer.Now());
				switch (id)
				{
					case 4: StartPve(Wire.Int(data)); break;
					case 5: StartOnAccount(END_PVP, Wire.Str(data)); break;
					case 6: SyncEvents((JsonArray)data); break;
					case 7: EndFight(); break;
					case 8: StartOnAccount(END_ARENA, Wire.Str(data)); break;
					case 9: StarInfo(); break;
					case 10: StarArea((JsonArray)data); break;
					case 11: HelpSoldiers(false); break;
					case 12: HelpSoldiers(true); break;
					case 13: StartOnAccount(END_CHALLENGE, Wire.Str(data)); break;
					case 14: StartEvp(Wire.Int(data)); break;
					case 15: EvpRepair(); break;
					case 16: fight = null; break;
					default: return false;
				}
				if (id == 4 || id == 5 || id == 6 && HelpUsedUp((JsonArray)data))
					HelpCalls(new JsonArray());
			}
			return true;
		}

		void Direct(int id, JsonNode data)
		{
			server.Write("tcp s2c direct " + id + " " + Wire.Serialize(data));
			Send(new JsonArray(id, data));
		}

		// ---- the sides of a fight ----

		JsonObject Side(Account side)
		{
			JsonObject o = new JsonObject();
			o["cash"] = side.Cash;
			o["maxCash"] = Rules.Limit(side, Rules.Cash);
			o["mine"] = side.Mine;
			o["maxMine"] = Rules.Limit(side, Rules.Mine);
			o["dark"] = side.Dark;
			o["name"] = side.Nickname;
			o["level"] = LevelOf(side);
			return o;
		}

		// The attacker: the account's soldiers, its resources and the supply depots' population.
		JsonObject Attack(Fight f)
		{
			JsonObject o = Side(account);
			JsonArray soldiers = new JsonArray();
			foreach (JsonObject s in account.Army())
			{
				JsonObject soldier = new JsonObject();
				foreach (string key in new[] { "id", "type", "hp", "level" })
					soldier[key] = s[key].DeepClone();
				soldiers.Add(soldier);
				AddUnit(f.Attackers, Wire.Str(s["id"]), Wire.Str(s["type"]), Num(s["level"]), Num(s["hp"]));
			}
			o["soldierList"] = soldiers;
			o["population"] = Rules.MaxPopulation(account);
			return o;
		}

		// Another account's base: its buildings and soldiers where they stand, its resources.
		JsonObject Defence(Fight f, Account defender)
		{
			JsonObject o = Side(defender);
			JsonArray buildings = new JsonArray();
			foreach (Building building in defender.Buildings)
			{
				if (building.Level < 1)
					continue;
				buildings.Add(BuildingEntry(building.Uid, building.Type, building.Level, building.X, building.Y));
				AddUnit(f.Buildings, building.Uid, building.Type, building.Level, FightBuildingDataInfo.GetHp(building.Type, building.Level));
			}
			o["buildingList"] = buildings;
			JsonArray soldiers = new JsonArray();
			foreach (JsonObject s in defender.Army())
			{
				soldiers.Add(s);
				f.Defenders.Add(Wire.Str(s["id"]));
			}
			o["soldierList"] = soldiers;
			return o;
		}

		// A number of a list another part made (its nodes may hold an int or a long).
		static int Num(JsonNode node)
		{
			return int.Parse(node.ToJsonString());
		}

		static int LevelOf(Account a)
		{
			return ExpInfo.GetLevelByExp(a.Exp);
		}

		static JsonObject BuildingEntry(string id, string type, int level, int x, int y)
		{
			JsonObject b = new JsonObject();
			b["id"] = id;
			b["type"] = type;
			b["level"] = level;
			b["pos"] = new JsonArray(x, y);
			return b;
		}

		static void AddUnit(Dictionary<string, FightUnit> units, string id, string type, int level, int hp)
		{
			FightUnit unit = new FightUnit();
			unit.Type = type;
			unit.Level = level;
			unit.Hp = hp;
			units[id] = unit;
		}

		Fight NewFight(int kind, int id)
		{
			fight = new Fight();
			fight.Kind = kind;
			fight.Id = id;
			fight.Start = GameServer.Now();
			return fight;
		}

		// ---- PvE ----

		int[] PveLeft(int stage)
		{
			int[] left;
			if (!account.PveLeft.TryGetValue(stage, out left))
			{
				left = new int[] {
					Convert.ToInt32(FubenFightData.GetValueByKey(stage, "cash")),
					Convert.ToInt32(FubenFightData.GetValueByKey(stage, "mine")) };
				account.PveLeft[stage] = left;
			}
			return left;
		}

		// 2001 -> 2001 {max, cur, destroyRate, resource, first}: every stage up to the next one.
		JsonObject PveState()
		{
			int max = FubenMapData.GetData().Count;
			int cur = Math.Min(account.PveNext, max);
			JsonObject rate = new JsonObject();
			JsonObject resource = new JsonObject();
			JsonObject first = new JsonObject();
			for (int stage = 1; stage <= cur; stage++)
			{
				int destroy;
				account.PveDestroy.TryGetValue(stage, out destroy);
				rate[stage.ToString()] = destroy;
				int[] left = PveLeft(stage);
				JsonObject r = new JsonObject();
				r["cash"] = left[0];
				r["mine"] = left[1];
				resource[stage.ToString()] = r;
				first[stage.ToString()] = account.PveDestroy.ContainsKey(stage) ? 0 : 1;
			}
			JsonObject o = new JsonObject();
			o["max"] = max;
			o["cur"] = cur;
			o["destroyRate"] = rate;
			o["resource"] = resource;
			o["first"] = first;
			return o;
		}

		// D4 stage -> S3 [stage, attack, defence]: the stage's buildings (FubenPLineData), its
		// soldiers (FubenFightData) and the crystal and gas it still holds. Only an open stage.
		void StartPve(int stage)
		{
			object[] buildings = FubenPLineInfo.GetFubenObj(stage) as object[];
			if (buildings == null || stage > account.PveNext)
			{
				server.Write("tcp pve stage " + stage + " is not open");
				return;
			}
			Fight f = NewFight(END_PVE, stage);
			JsonObject def = new JsonObject();
			JsonArray bldList = new JsonArray();
			int n = 0;
			foreach (object o in buildings)
			{
				Dictionary<object, object> b = (Dictionary<object, object>)o;
				string idStr = (string)b["building_id"];
				object[] coor = (object[])b["coordinate"];
				string type = UtilString.GetTypeFromId(idStr);
				int level = UtilString.GetLevelFromId(idStr);
				string id = (++n).ToString();
				bldList.Add(BuildingEntry(id, type, level, Convert.ToInt32(coor[0]), Convert.ToInt32(coor[1])));
				AddUnit(f.Buildings, id, type, level, FightBuildingDataInfo.GetHp(type, level));
			}
			JsonArray sldList = new JsonArray();
			foreach (object o in FubenFightInfo.GetSoldierList(stage))
			{
				object[] s = (object[])o;
				string idStr = (string)s[0];
				JsonObject soldier = new JsonObject();
				soldier["id"] = "d" + (++n);
				soldier["type"] = UtilString.GetTypeFromId(idStr);
				soldier["level"] = UtilString.GetLevelFromId(idStr);
				soldier["hp"] = ArmyNatureInfo.GetHp(idStr);
				soldier["pos"] = new JsonArray(Convert.ToInt32(s[1]), Convert.ToInt32(s[2]));
				sldList.Add(soldier);
				f.Defenders.Add("d" + n);
			}
			int[] left = PveLeft(stage);
			f.Cash = left[0];
			f.Mine = left[1];
			def["buildingList"] = bldList;
			def["soldierList"] = sldList;
			def["cash"] = left[0];
			def["maxCash"] = left[0];
			def["mine"] = left[1];
			def["maxMine"] = left[1];
			def["level"] = Convert.ToInt32(FubenMapData.GetValueByKey(stage, "level"));
			def["name"] = FubenMapInfo.GetFubenName(stage);
			Direct(3, new JsonArray(stage, Attack(f), def));
		}

		// ---- PvP, arena, challenge: a fight on another account's base ----

		// 1025 -> 1010 [{uid: [{dark, cash, mine}, jungong, exp, name]}]: up to ten other accounts,
		// none under a shield.
		void PvpList()
		{
			JsonObject list = new JsonObject();
			foreach (Account other in server.AccountsByName.Values)
			{
				if (other == account || list.Count >= 10 || other.ProtectEnd > GameServer.Now())
					continue;
				JsonObject res = new JsonObject();
				res["dark"] = other.Dark;
				res["cash"] = other.Cash;
				res["mine"] = other.Mine;
				list[other.UserId] = new JsonArray(res, other.Jungong, other.Exp, other.Nickname);
			}
			Reply(1010, new JsonArray(list));
		}

		// D5 / D8 / D13 uid -> S4 [uid, att, def, battleId] / S8 [uid, att, def] / S10 [uid, att, def, battleId].
		// An arena fight needs a fight left today. A PvP attack is refused on a base under a shield
		// and cancels the attacker's own (1006 [0]), as the client warns.
		void StartOnAccount(int kind, string uid)
		{
			Account defender = server.FindByUserId(uid);
			if (defender == null || defender == account)
			{
				server.Write("tcp no opponent " + uid);
				return;
			}
			if (kind == END_PVP && defender.ProtectEnd > GameServer.Now())
			{
				server.Write("tcp " + defender.Name + " is under a shield");
				Tip("对方处于能量盾保护中！");
				return;
			}
			if (kind == END_PVP && account.ProtectEnd > 0)
			{
				account.ProtectEnd = 0;
				server.Write("tcp shield of " + account.Name + " cancelled");
				Reply(1006, new JsonArray(0));
			}
			if (kind == END_ARENA)
			{
				if (account.ArenaFights >= ARENA_FIGHTS + account.ArenaBought)
				{
					server.Write("tcp no arena fight left today");
					return;
				}
				account.ArenaFights++;
			}
			Fight f = NewFight(kind, 0);
			f.Defender = defender;
			f.Cash = defender.Cash;
			f.Mine = defender.Mine;
			f.Dark = defender.Dark;
			JsonArray start = new JsonArray(uid, Attack(f), Defence(f, defender));
			if (kind != END_ARENA)
			{
				f.BattleId = server.NewBattleId();
				start.Add(f.BattleId);
			}
			Direct(kind == END_PVP ? 4 : kind == END_ARENA ? 8 : 10, start);
		}

		// ---- the fight's events and its end ----

		// D6 [[1, id] deployed, [2, id, newHp] a soldier's hp, [3, id, subHp] a building's hp lost].
		void SyncEvents(JsonArray events)
		{
			if (fight == null)
				return;
			foreach (JsonNode node in events)
			{
				JsonArray e = (JsonArray)node;
				string id = Wire.Str(e[1]);
				FightUnit unit;
				switch (Wire.Int(e[0]))
				{
					case 1:
						if (fight.Attackers.TryGetValue(id, out unit))
							unit.Deployed = true;
						break;
					case 2:
						if (fight.Attackers.TryGetValue(id, out unit))
							unit.Hp = Math.Max(0, Wire.Int(e[2]));
						else if (fight.Defenders.Contains(id) && Wire.Int(e[2]) <= 0)
							fight.Killed.Add(id);
						break;
					case 3:
						if (fight.Buildings.TryGetValue(id, out unit))
							unit.Lost += Math.Max(0, Wire.Int(e[2]));
						break;
				}
			}
		}

		// The score of the destroyed buildings (each Size x level) and of all of them.
		static int Score(Fight f, out int total)
		{
			total = 0;
			int score = 0;
			foreach (FightUnit b in f.Buildings.Values)
			{
				int s = Convert.ToInt32(BuildingData.GetValueByKey(UtilString.GetIdFromTypeLevel(b.Type, b.Level), "Size")) * b.Level;
				total += s;
				if (b.Lost >= b.Hp)
					score += s;
			}
			return score;
		}

		// The share of the defence destroyed, in percent.
		static int Percent(Fight f)
		{
			int total;
			int score = Score(f, out total);
			return total == 0 ? 0 : score * 100 / total;
		}

		static int Stars(int percent)
		{
			return percent >= 100 ? 3 : percent >= 75 ? 2 : percent >= 50 ? 1 : 0;
		}

		// The loot of one resource, as the client's RobManager shares it over the hp of its buildings.
		static int Loot(Fight f, int amount, params string[] types)
		{
			RobManager rob = new RobManager(amount, new List<string>(types));
			foreach (FightUnit b in f.Buildings.Values)
				rob.AddHp(b.Hp, b.Type);
			foreach (FightUnit b in f.Buildings.Values)
				rob.SubHp(Math.Min(b.Lost, b.Hp), b.Type);
			return rob.GetRobAmount();
		}

		// Adds loot up to what the account can hold; what it took.
		int Gain(string resource, int amount)
		{
			int before = Rules.Get(account, resource);
			Rules.Add(account, resource, amount);
			return Rules.Get(account, resource) - before;
		}

		// {type: count} of the soldiers deployed (the result screen's soldiers used); the ids of the
		// account's own among them, which the fight spends.
		static JsonObject Deployed(Fight f, List<string> spent)
		{
			Dictionary<string, int> counts = new Dictionary<string, int>();
			foreach (KeyValuePair<string, FightUnit> pair in f.Attackers)
			{
				FightUnit s = pair.Value;
				if (!s.Deployed)
					continue;
				int n;
				counts.TryGetValue(s.Type, out n);
				counts[s.Type] = n + 1;
				if (!s.Help)
					spent.Add(pair.Key);
			}
			JsonObject map = new JsonObject();
			foreach (KeyValuePair<string, int> pair in counts)
				map[pair.Key] = pair.Value;
			return map;
		}

		// D7 -> the end of the fight in progress.
		void EndFight()
		{
			Fight f = fight;
			if (f == null)
				return;
			fight = null;
			List<string> spent = new List<string>();
			JsonObject deployMap = Deployed(f, spent);
			int percent = Percent(f);
			int star = Stars(percent);
			bool win = star > 0;
			account.Kills += f.Killed.Count;
			switch (f.Kind)
			{
				case END_PVE: EndPve(f, deployMap, spent, percent, win); break;
				case END_PVP: EndPvp(f, deployMap, spent, percent, win); break;
				case END_ARENA: EndArena(f, win); break;
				case END_CHALLENGE: Direct(END_CHALLENGE, new JsonArray(deployMap, win ? 1 : 0, percent)); break;
				case END_EVP: EndEvp(f); break;
			}
		}

		// S7 [deployMap, crystal won, gas won, win, share destroyed]: the result screen shows them
		// so (PVEFightLogic.EndFight). A win opens the next stage; the soldiers deployed are spent.
		void EndPve(Fight f, JsonObject deployMap, List<string> spent, int percent, bool win)
		{
			int cash = Gain(Rules.Cash, Loot(f, f.Cash, "b1001", "b1004"));
			int mine = Gain(Rules.Mine, Loot(f, f.Mine, "b1002", "b1005"));
			int[] left = PveLeft(f.Id);
			left[0] -= cash;
			left[1] -= mine;
			int best;
			account.PveDestroy.TryGetValue(f.Id, out best);
			account.PveDestroy[f.Id] = Math.Max(best, percent);
			if (win && f.Id == account.PveNext)
				account.PveNext++;
			if (win)
			{
				int wins;
				account.PveWins.TryGetValue(f.Id, out wins);
				account.PveWins[f.Id] = wins + 1;
			}
			account.Lose(spent);
			server.Write("tcp pve " + account.Name + " stage " + f.Id + " " + percent + "% cash +" + cash + " mine +" + mine + " spent " + spent.Count);
			Direct(END_PVE, new JsonArray(deployMap, cash, mine, win ? 1 : 0, percent));
			SendBaseDataChange();
			Reply(2001, PveState());
		}

		// S6 [deployMap, crystal, gas, dark matter, win, merit, share destroyed], as the result
		// screen shows them (PVPFightLogic.EndFight). The loot moves from the defender to the
		// attacker, a won attack gives the score destroyed as merit (jungong), the soldiers deployed
		// are spent, the defender gets a battle report (a mail, Social.cs), and the replay's link
		// goes to the world chat.
		void EndPvp(Fight f, JsonObject deployMap, List<string> spent, int percent, bool win)
		{
			Account defender = f.Defender;
			int cash = Gain(Rules.Cash, Math.Min(Loot(f, f.Cash, "b1001", "b1004"), defender.Cash));
			int mine = Gain(Rules.Mine, Math.Min(Loot(f, f.Mine, "b1002", "b1005"), defender.Mine));
			int dark = Gain(Rules.Dark, Math.Min(Loot(f, f.Dark, "b1006"), defender.Dark));
			defender.Cash -= cash;
			defender.Mine -= mine;
			defender.Dark -= dark;
			int total;
			int merit = win ? Score(f, out total) : 0;
			account.Jungong += merit;
			account.PvpAttacks++;
			if (cash + mine + dark > 0)
				account.Plunders++;
			account.Lose(spent);
			server.Write("tcp pvp " + account.Name + " on " + defender.Name + " " + percent + "% cash " + cash + " mine " + mine + " dark " + dark + " spent " + spent.Count);
			Direct(END_PVP, new JsonArray(deployMap, cash, mine, dark, win ? 1 : 0, merit, percent));
			SendBaseDataChange();
			server.AddBattleReport(defender, account, !win, percent, merit, f.BattleId, new[] { cash, mine, 0, dark });
			foreach (TcpSession session in server.Sessions)
			{
				if (session.account == defender)
					session.Reply(2007, UserData.Change(defender));
			}
			ReplayCard(f.BattleId, account.Nickname + " 进攻 " + defender.Nickname);
		}

		// S9 [1 win | 2 lost, my rank before, after, my name, the target's rank, name, level]. A won
		// fight on a better-ranked account swaps their places; both get an arena report.
		void EndArena(Fight f, bool win)
		{
			Account target = f.Defender;
			int before = server.ArenaRank(account);
			int targetRank = server.ArenaRank(target);
			if (win && targetRank < before)
			{
				server.ArenaRanking[targetRank - 1] = account;
				server.ArenaRanking[before - 1] = target;
			}
			int after = server.ArenaRank(account);
			account.ArenaFought++;
			account.ArenaReports.Add(ArenaReport(target, true, win, after));
			target.ArenaReports.Add(ArenaReport(account, false, !win, server.ArenaRank(target)));
			server.Write("tcp arena " + account.Name + " on " + target.Name + (win ? " won" : " lost") + " rank " + before + " -> " + after);
			Direct(END_ARENA, new JsonArray(win ? 1 : 2, before, after, account.Nickname, targetRank, target.Nickname, LevelOf(target)));
		}

		static JsonObject ArenaReport(Account other, bool attack, bool win, int rank)
		{
			JsonObject r = new JsonObject();
			r["time"] = GameServer.Now();
			r["name"] = other.Nickname;
			r["attack"] = attack ? 1 : 0;
			r["win"] = win ? 1 : 0;
			r["rank"] = rank;
			return r;
		}

		static JsonArray ReportsNewestFirst(List<JsonObject> reports)
		{
			JsonArray list = new JsonArray();
			for (int i = reports.Count - 1; i >= 0; i--)
				list.Add(reports[i].DeepClone());
			return list;
		}

		// ---- arena ----

		static JsonObject ArenaPlayer(Account a, int rank)
		{
			JsonObject p = new JsonObject();
			p["uid"] = a.UserId;
			p["name"] = a.Nickname;
			p["level"] = LevelOf(a);
			p["rank"] = rank;
			return p;
		}

		JsonObject ArenaCounts()
		{
			JsonObject o = new JsonObject();
			o["fight_cnt"] = ARENA_FIGHTS + account.ArenaBought - account.ArenaFights;
			o["buy_cnt"] = ARENA_BUYS - account.ArenaBought;
			o["buy_price"] = ARENA_PRICE * (account.ArenaBought + 1);
			return o;
		}

		// 1030 -> 1016 [{rank, fight_cnt, buy_cnt, buy_price, reward, targets}]: the targets are the
		// (up to five) accounts ranked just above, or just below for the first.
		void ArenaMessage()
		{
			int rank = server.ArenaRank(account);
			JsonObject o = ArenaCounts();
			o["rank"] = rank;
			o["reward"] = account.ArenaRewardPicked || ArenaRewardRow(rank) == null ? 0 : 1;
			JsonArray targets = new JsonArray();
			int from = Math.Max(0, rank - 6);
			for (int i = from; i < server.ArenaRanking.Count && targets.Count < 5; i++)
			{
				if (server.ArenaRanking[i] != account)
					targets.Add(ArenaPlayer(server.ArenaRanking[i], i + 1));
			}
			o["targets"] = targets;
			Reply(1016, new JsonArray(o));
		}

		// 1031 -> 1017 [[the top ten]].
		void ArenaRanking()
		{
			server.ArenaRank(account);
			JsonArray rows = new JsonArray();
			for (int i = 0; i < server.ArenaRanking.Count && i < 10; i++)
				rows.Add(ArenaPlayer(server.ArenaRanking[i], i + 1));
			Reply(1017, new JsonArray(rows));
		}

		// The day's reward of a rank: [crystal, gas, gold] of ArenaData's bracket for the home's level.
		object[] ArenaRewardRow(int rank)
		{
			int home = 0;
			foreach (Building building in account.Buildings)
			{
				if (building.Type == "b1001")
					home = building.Level;
			}
			foreach (object bracket in ArenaData.GetData().Keys)
			{
				if (rank >= Convert.ToInt32(ArenaData.GetValueByKey(bracket, "highlevel")) && rank <= Convert.ToInt32(ArenaData.GetValueByKey(bracket, "lowlevel")))
					return ArenaInfo.GetInfo((int)bracket, home);
			}
			return null;
		}

		// 1033 -> 1019 [1 picked | 0 nothing to pick].
		void ArenaReward()
		{
			object[] reward = account.ArenaRewardPicked ? null : ArenaRewardRow(server.ArenaRank(account));
			if (reward == null)
			{
				Reply(1019, new JsonArray(0));
				return;
			}
			account.ArenaRewardPicked = true;
			Rules.Add(account, Rules.Cash, Convert.ToInt32(reward[0]));
			Rules.Add(account, Rules.Mine, Convert.ToInt32(reward[1]));
			Rules.Add(account, Rules.Gold, Convert.ToInt32(reward[2]));
			Reply(1019, new JsonArray(1));
			SendBaseDataChange();
		}

		// 1034 -> 1015 [1 bought | 0 no gold | -1 none left today], and 1018 [counts] when bought.
		void ArenaBuy()
		{
			int price = ARENA_PRICE * (account.ArenaBought + 1);
			if (account.ArenaBought >= ARENA_BUYS)
			{
				Reply(1015, new JsonArray(-1));
				return;
			}
			if (!account.SpendGold(price))
			{
				Reply(1015, new JsonArray(0));
				return;
			}
			account.ArenaBought++;
			Reply(1015, new JsonArray(1));
			Reply(1018, new JsonArray(ArenaCounts()));
			SendBaseDataChange();
		}

		// ---- reinforcements ----

		// D11 / D12 -> 1037 [[soldiers], gold of a paid call, free calls left, calls left]. A free
		// call while free calls are left; D12 pays for one after them.
		void HelpSoldiers(bool paid)
		{
			int freeLeft = Math.Max(0, HELP_FREE - account.HelpCalls);
			int left = HELP_FREE + HELP_PAID - account.HelpCalls;
			JsonArray soldiers = new JsonArray();
			bool ok = fight != null && left > 0 && (paid ? freeLeft == 0 && account.SpendGold(HELP_PRICE) : freeLeft > 0);
			if (ok)
			{
				if (paid)
					SendBaseDataChange();
				account.HelpCalls++;
				for (int i = 0; i < HELP_AMOUNT; i++)
				{
					string id = "h" + account.HelpCalls + "_" + i;
					JsonObject s = new JsonObject();
					s["id"] = id;
					s["type"] = HELP_TYPE;
					s["level"] = 1;
					int hp = ArmyNatureInfo.GetHp(UtilString.GetIdFromTypeLevel(HELP_TYPE, 1));
					s["hp"] = hp;
					soldiers.Add(s);
					AddUnit(fight.Attackers, id, HELP_TYPE, 1, hp);
					fight.Attackers[id].Help = true;
				}
			}
			else
			{
				server.Write("tcp no reinforcement call for " + account.Name);
			}
			HelpCalls(soldiers);
		}

		// 1037 also comes with no soldiers at the start of a PvE or PvP fight, and once the last
		// soldier of a call is deployed: the client never asks for the calls left, and shows the
		// call button only from it.
		void HelpCalls(JsonArray soldiers)
		{
			Reply(1037, new JsonArray(soldiers, HELP_PRICE, Math.Max(0, HELP_FREE - account.HelpCalls), HELP_FREE + HELP_PAID - account.HelpCalls));
		}

		// True when the synced events (D6) deploy a reinforcement and none is left to deploy.
		bool HelpUsedUp(JsonArray events)
		{
			if (fight == null)
				return false;
			bool deployed = false;
			foreach (JsonNode node in events)
			{
				JsonArray e = (JsonArray)node;
				FightUnit unit;
				if (Wire.Int(e[0]) == 1 && fight.Attackers.TryGetValue(Wire.Str(e[1]), out unit) && unit.Help)
					deployed = true;
			}
			foreach (FightUnit unit in fight.Attackers.Values)
			{
				if (unit.Help && !unit.Deployed)
					return false;
			}
			return deployed;
		}

		// ---- space fortress ----

		JsonArray EvpInfo()
		{
			JsonObject o = new JsonObject();
			o["now_chapter"] = account.EvpNow;
			o["max_chapter"] = account.EvpMax;
			o["reset_cnt"] = account.EvpResets;
			o["buy_fix_cnt"] = account.EvpRepairs;
			return new JsonArray(o);
		}

		// 1053 -> 1044 [[[uid, best chapter, name]]], the best first.
		void EvpRanking()
		{
			List<Account> all = new List<Account>(server.AccountsByName.Values);
			all.Sort((a, b) => b.EvpMax.CompareTo(a.EvpMax));
			JsonArray rows = new JsonArray();
			for (int i = 0; i < all.Count && i < 10; i++)
				rows.Add(new JsonArray(all[i].UserId, all[i].EvpMax, all[i].Nickname));
			Reply(1044, new JsonArray(rows));
		}

		// 1054: back to the first chapter for (resets + 1) x 200 gold, as the client's dialog says -> 1043.
		void EvpReset()
		{
			int price = (account.EvpResets + 1) * 200;
			if (!account.SpendGold(price))
			{
				Reply(2034, new JsonArray("指挥官的军费不足!"));
				return;
			}
			account.EvpResets++;
			account.EvpNow = 0;
			account.EvpRepairs = 0;
			SendBaseDataChange();
			Reply(1043, EvpInfo());
		}

		// D14 chapter -> S12 [chapter, attack]: the chapter's enemies (EvpBaseData soldierMap
		// {type: [level, count]}), their ids begun with "evp" (EvpCtrl.UpdateEvpDefenseData leaves
		// those out of the defence); the defence is the player's own base, as the client sends it.
		void StartEvp(int chapter)
		{
			if (chapter < 1 || chapter > EvpBaseInfo.GetCount() || chapter > account.EvpNow + 1)
			{
				server.Write("tcp evp chapter " + chapter + " is not open");
				return;
			}
			Fight f = NewFight(END_EVP, chapter);
			JsonArray soldiers = new JsonArray();
			foreach (KeyValuePair<object, object> pair in EvpBaseInfo.GetSoldierMap(chapter))
			{
				object[] levelCount = (object[])pair.Value;
				string type = (string)pair.Key;
				int level = Convert.ToInt32(levelCount[0]);
				for (int i = 0; i < Convert.ToInt32(levelCount[1]); i++)
				{
					string id = "evp" + (soldiers.Count + 1);
					JsonObject s = new JsonObject();
					s["id"] = id;
					s["type"] = type;
					s["level"] = level;
					int hp = ArmyNatureInfo.GetHp(UtilString.GetIdFromTypeLevel(type, level));
					s["hp"] = hp;
					soldiers.Add(s);
					AddUnit(f.Attackers, id, type, level, hp);
				}
			}
			foreach (Building building in account.Buildings)
			{
				if (building.Level > 0)
					AddUnit(f.Buildings, building.Uid, building.Type, building.Level, FightBuildingDataInfo.GetHp(building.Type, building.Level));
			}
			JsonObject att = new JsonObject();
			att["soldierList"] = soldiers;
			Direct(12, new JsonArray(chapter, att));
		}

		// D15 -> S14 ["success" | "fail"]: a repair for (repairs + 1) x 100 gold; the base's lost hp
		// is forgotten.
		void EvpRepair()
		{
			int price = (account.EvpRepairs + 1) * 100;
			if (fight == null || fight.Kind != END_EVP || !account.SpendGold(price))
			{
				Direct(14, new JsonArray("fail"));
				return;
			}
			account.EvpRepairs++;
			foreach (FightUnit b in fight.Buildings.Values)
				b.Lost = 0;
			SendBaseDataChange();
			Direct(14, new JsonArray("success"));
		}

		// S13 [score (0 lost), enemies]: held when every enemy fell before half the base did. The
		// score is the enemies killed; a won chapter opens the next and gives its resources.
		void EndEvp(Fight f)
		{
			int killed = 0;
			foreach (FightUnit s in f.Attackers.Values)
			{
				if (s.Deployed && s.Hp <= 0)
					killed++;
			}
			bool win = Percent(f) < 50 && killed == f.Attackers.Count;
			if (win)
			{
				account.EvpMax = Math.Max(account.EvpMax, f.Id);
				account.EvpNow = Math.Max(account.EvpNow, f.Id);
				Rules.Add(account, Rules.Cash, EvpBaseInfo.GetMineral(f.Id));
				Rules.Add(account, Rules.Mine, EvpBaseInfo.GetGas(f.Id));
				Rules.Add(account, Rules.Gold, EvpBaseInfo.GetGold(f.Id));
				Rules.Add(account, Rules.Dark, EvpBaseInfo.GetDark(f.Id));
				SendBaseDataChange();
			}
			server.Write("tcp evp " + account.Name + " chapter " + f.Id + (win ? " held" : " lost") + ", killed " + killed + "/" + f.Attackers.Count);
			Direct(END_EVP, new JsonArray(win ? killed : 0, f.Attackers.Count));
		}

		// ---- star map, visits, chat shortcuts ----

		// A base's place: the accounts stand in a row of 50-unit steps from the map's middle.
		void PlaceOnMap(Account a)
		{
			if (a.MapX >= 0)
				return;
			int n = int.Parse(a.UserId) - 10001;
			a.MapX = MAP_SIZE / 2 + (n % 10) * 50;
			a.MapY = MAP_SIZE / 2 + (n / 10) * 50;
		}

		// D9 -> 10001 [1 open | 0 level too low (2 or below, as StarSystem), x, y].
		void StarInfo()
		{
			PlaceOnMap(account);
			Reply(10001, new JsonArray(LevelOf(account) > 2 ? 1 : 0, account.MapX, account.MapY));
		}

		// D10 [x1, y1, x2, y2] -> 10003 [[x1, y1, x2, y2], [[uid, name, x, y]]]: the bases inside.
		void StarArea(JsonArray area)
		{
			int x1 = Wire.Int(area[0]), y1 = Wire.Int(area[1]), x2 = Wire.Int(area[2]), y2 = Wire.Int(area[3]);
			JsonArray bases = new JsonArray();
			foreach (Account other in server.AccountsByName.Values)
			{
				PlaceOnMap(other);
				if (other.MapX >= x1 && other.MapX <= x2 && other.MapY >= y1 && other.MapY <= y2)
					bases.Add(new JsonArray(other.UserId, other.Nickname, other.MapX, other.MapY));
			}
			Reply(10003, new JsonArray(area.DeepClone(), bases));
		}

		// 1046 [uid] -> 1027 [{buildingList, soldierList, name, jungong}] of that account.
		void Visit(string uid)
		{
			Account host = server.FindByUserId(uid);
			if (host == null)
			{
				Reply(2034, new JsonArray("该玩家不存在"));
				return;
			}
			JsonObject o = Defence(new Fight(), host);
			JsonObject visit = new JsonObject();
			visit["buildingList"] = o["buildingList"].DeepClone();
			JsonArray soldiers = new JsonArray();
			foreach (JsonNode s in (JsonArray)o["soldierList"])
			{
				JsonObject soldier = (JsonObject)s.DeepClone();
				if (!soldier.ContainsKey("state"))
					soldier["state"] = 1;
				soldiers.Add(soldier);
			}
			visit["soldierList"] = soldiers;
			visit["name"] = host.Nickname;
			visit["jungong"] = host.Jungong;
			Reply(1027, new JsonArray(visit));
		}

		// The replay's link, a card 2036 [world, {uid, nickname, type, time, data: [battleId, title]}],
		// to every logged-in client.
		void ReplayCard(string battleId, string title)
		{
			JsonObject info = new JsonObject();
			info["uid"] = account.UserId;
			info["nickname"] = account.Nickname;
			info["type"] = CHAT_FIGHT_REPLAY;
			info["time"] = DateTime.Now.ToString("HH:mm");
			info["data"] = new JsonArray(battleId, title);
			foreach (TcpSession session in server.Sessions)
			{
				if (session.account != null)
					session.Reply(2036, new JsonArray(CHAT_WORLD, info.DeepClone()));
			}
		}
	}
}
