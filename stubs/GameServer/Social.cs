// Stand-in for the game's server: chat shortcuts, alliances, mail, rankings and the account. Callers hold the server's lock.
// Alliance replies are [allianceId, payload] (AllianceDataStore): a number in slot 1 is a result code.
using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace GameServerStandIn
{
	// What the stand-in keeps per account for this part.
	partial class Account
	{
		public Alliance Alliance;
		public int AllianceTitle;
		public int LogoutTime;
		public int GoldSpent;
		public bool NicknameSet;
		public readonly List<Mail> Mails = new List<Mail>();

		/// <summary>
		/// Takes gold the account spends (it counts for the consume ranking); false if it has too little.
		/// </summary>
		public bool SpendGold(int gold)
		{
			if (Gold < gold)
				return false;
			Gold -= gold;
			GoldSpent += gold;
			return true;
		}
	}

	class Alliance
	{
		public int Id;
		public string Name;
		public bool AcceptJoin;
		public bool NeedApprove;
		public int NeedJungong;
		public string Title;
		// Quarks from the members' won attacks (their merit), and from donations, which no client sends.
		public int BattleQuarks;
		public int DonateQuarks;
		public readonly List<Account> Members = new List<Account>();
		public readonly List<Account> Requests = new List<Account>();
		// The day's check-in (days since 1970): who checked in, and the packages each member picked.
		public int SignDay;
		public readonly List<Account> Signed = new List<Account>();
		public readonly Dictionary<Account, List<int>> Picked = new Dictionary<Account, List<int>>();

		public int Quarks
		{
			get { return BattleQuarks + DonateQuarks; }
		}

		// The game has no table of alliance levels: a level for every QuarksPerLevel quarks.
		public int Level
		{
			get { return 1 + Quarks / GameServer.QuarksPerLevel; }
		}
	}

	class Mail
	{
		public string Key;
		public int CreateTime;
		public int Type;
		/// <summary>
		/// 0 unread, 1 read, 2 its attachment taken.
		/// </summary>
		public int Status;
		public JsonObject Details;
		/// <summary>
		/// [cash, mine, gold, dark]: an attachment, or what a battle report's defender lost.
		/// </summary>
		public int[] Resource = new int[4];
	}

	// Server-wide state of this part.
	partial class GameServer
	{
		public const int QuarksPerLevel = 1000;
		// The alliance's head count: the creation form's default, and the last check-in package's.
		public const int AllianceMaxMembers = 50;
		public const int MailLifetime = 30 * 86400;
		public const int MailSystem = 0;
		public const int MailGm = 1;
		public const int MailBattle = 2;

		internal readonly Dictionary<int, Alliance> Alliances = new Dictionary<int, Alliance>();
		int nextAllianceId = 1;
		int nextMailId = 1;
		int prizeWeek = -1;

		/// <summary>
		/// A system mail (type 0) with its text and an attachment [cash, mine, gold, dark].
		/// </summary>
		internal Mail AddSystemMail(Account account, string content, int[] resource)
		{
			JsonObject details = new JsonObject();
			details["content"] = content;
			return AddMail(account, MailSystem, details, resource);
		}

		/// <summary>
		/// At the first request of a new week (weeks start on Monday), the military ranking's first three
		/// get the week's prize (MilitaryRankPrizeData) by mail.
		/// </summary>
		internal void AwardWeeklyPrizes()
		{
			int week = (Now() / 86400 + 3) / 7;
			if (week == prizeWeek)
				return;
			if (prizeWeek >= 0)
			{
				List<Account> ranked = new List<Account>(AccountsByName.Values);
				ranked.RemoveAll(a => a.Jungong <= 0);
				ranked.Sort((a, b) => a.Jungong != b.Jungong ? b.Jungong.CompareTo(a.Jungong) : string.CompareOrdinal(a.UserId, b.UserId));
				for (int place = 1; place <= ranked.Count && MilitaryRankPrizeData.GetValueByKey(place, "rewardMap") != null; place++)
				{
					object[] reward = (object[])MilitaryRankPrizeData.GetValueByKey(place, "rewardMap");
					AddSystemMail(ranked[place - 1], string.Format("恭喜指挥官获得上周军功排行第{0}名的奖励!", place),
						Array.ConvertAll(reward, Convert.ToInt32));
				}
			}
			prizeWeek = week;
		}

		internal Alliance NewAlliance()
		{
			Alliance alliance = new Alliance();
			alliance.Id = nextAllianceId++;
			Alliances.Add(alliance.Id, alliance);
			return alliance;
		}

		/// <summary>
		/// A message to every session of the account that is online.
		/// </summary>
		internal void Push(Account account, int msgId, JsonNode data)
		{
			foreach (TcpSession session in Sessions)
			{
				if (session.Player == account)
					session.Push(msgId, data.DeepClone());
			}
		}

		internal bool IsOnline(Account account)
		{
			foreach (TcpSession session in Sessions)
			{
				if (session.Player == account)
					return true;
			}
			return false;
		}

		internal Mail AddMail(Account account, int type, JsonObject details, int[] resource)
		{
			Mail mail = new Mail();
			mail.Key = "m" + nextMailId++;
			mail.CreateTime = Now();
			mail.Type = type;
			mail.Details = details;
			if (resource != null)
				mail.Resource = resource;
			account.Mails.Add(mail);
			Push(account, 1007, MailCounts(account));
			return mail;
		}

		/// <summary>
		/// The defender's battle report of a PvP attack on its base (called by the fights' part): defended
		/// or not, the share of the base destroyed, the merit, the replay id, and what the defender lost
		/// [cash, mine, gold, dark]. A lost defence puts the attacker on the defender's revenge list, and
		/// the merit into the attacker's alliance's battle quarks.
		/// </summary>
		internal void AddBattleReport(Account defender, Account attacker, bool defended, int percent, int jungong, string replayId, int[] lost)
		{
			JsonObject details = new JsonObject();
			details["uid"] = attacker.UserId;
			details["name"] = attacker.Nickname;
			details["win"] = defended ? 1 : 0;
			details["percent"] = percent;
			details["jungong"] = jungong;
			details["replay"] = replayId;
			AddMail(defender, MailBattle, details, lost);
			if (!defended && attacker.Alliance != null)
				attacker.Alliance.BattleQuarks += jungong;
		}

		internal List<Mail> LiveMails(Account account)
		{
			int now = Now();
			account.Mails.RemoveAll(m => m.CreateTime + MailLifetime <= now);
			return account.Mails;
		}

		/// <summary>
		/// 1007 [unread mails, unread battle reports, all mails].
		/// </summary>
		internal JsonNode MailCounts(Account account)
		{
			int mails = 0, reports = 0;
			List<Mail> live = LiveMails(account);
			foreach (Mail mail in live)
			{
				if (mail.Status != 0)
					continue;
				if (mail.Type == MailBattle)
					reports++;
				else
					mails++;
			}
			return new JsonArray(mails, reports, live.Count);
		}
	}

	partial class TcpSession
	{
		const int TITLE_PRESIDENT = 64;
		const int TITLE_VICE_PRESIDENT = 32;
		const int TITLE_ADVISOR = 16;
		const int TITLE_MEMBER = 0;
		// The client's price of an alliance (AllianceCreation: 80000 crystal) and of a world shortcut (10
		// gold, Chat.LABA_MSG_PRICE, the fight invitation's dialog).
		const int ALLIANCE_PRICE = 80000;
		const int SHORTCUT_PRICE = 10;
		// A nickname after the first, free one; the game's tables hold no price for it.
		const int NICKNAME_PRICE = 100;
		const int SHORTCUT_ALLIANCE = 0;
		const int SHORTCUT_VISIT = 1;
		const int SHORTCUT_FIGHT = 2;

		// Whether this session's client has been told that its nickname was set (1008).
		bool nicknameStateSent;

		internal Account Player
		{
			get { return account; }
		}

		internal void Push(int msgId, JsonNode data)
		{
			Reply(msgId, data);
		}

		// A web-proxy request of this part; false if it has no rule for the id.
		bool SocialRule(int msgId, JsonNode data)
		{
			JsonArray args = data as JsonArray;
			server.AwardWeeklyPrizes();
			if (!nicknameStateSent && account.NicknameSet)
				Reply(1008, NicknameState());
			nicknameStateSent = true;
			switch (msgId)
			{
				case 2035: Shortcut(SHORTCUT_ALLIANCE); break;
				case 1060: Shortcut(SHORTCUT_VISIT); break;
				case 1061: Shortcut(SHORTCUT_FIGHT); break;
				case 2011: CreateAlliance(args); break;
				case 2022: ModifyAlliance(args); break;
				case 2021: AllianceList(null, Wire.Int(args[0])); break;
				case 2020: AllianceList(Wire.Str(args[0]) ?? string.Empty, int.MaxValue); break;
				case 2023: Reply(2023, AllianceReply(account.Alliance)); break;
				case 2027: ViewAlliance(args); break;
				case 2019: JoinRequests(); break;
				case 2012: JoinAlliance(args); break;
				case 2017: TreatRequest(args, true); break;
				case 2018: TreatRequest(args, false); break;
				case 2015: Kick(args); break;
				case 2016: Appoint(args); break;
				case 2014: Leave(); break;
				case 2013: Dismiss(); break;
				case 2026: Reply(2027, CheckinReply(account.Alliance)); break;
				case 2024: Checkin(); break;
				case 2025: PickCheckinPackage(args); break;
				case 1019: Reply(1005, MailList()); break;
				case 1020: ReadMail(args); break;
				case 1022: TakeAttachment(args); break;
				case 1023: Reply(1007, server.MailCounts(account)); break;
				case 1021: Feedback(args); break;
				case 1050: Reply(2035, RevengeList()); break;
				case 1036: Reply(1021, MilitaryRanking(args)); break;
				case 1037: Reply(1022, AllianceRanking(args)); break;
				case 1038: Reply(1023, ConsumeRanking(args)); break;
				case 1051: Reply(1042, ChargeRanking(args)); break;
				case 1024: ChangeNickname(args); break;
				default: return false;
			}
			return true;
		}

		static int Id(Account account)
		{
			return int.Parse(account.UserId);
		}

		static int Level(Account account)
		{
			return ExpInfo.GetLevelByExp(account.Exp);
		}

		void Tip(string text)
		{
			Reply(2034, new JsonArray(text));
		}

		// ---- chat shortcuts ----

		// 2035 [0] (alliance recruiting), 1060 "" (visit), 1061 "" (fight): a card 2036 [0, {uid, nickname,
		// type, time, data}] on the world channel, to every logged-in client. Recruiting and fight cards
		// cost 10 gold; recruiting needs an alliance.
		void Shortcut(int type)
		{
			JsonArray data;
			if (type == SHORTCUT_ALLIANCE)
			{
				if (account.Alliance == null)
				{
					Tip("[FF0000]指挥官还未加入联盟![-]");
					return;
				}
				data = new JsonArray(account.Alliance.Id.ToString(), account.Alliance.Name);
			}
			else
			{
				data = new JsonArray(account.UserId);
			}
			if (type != SHORTCUT_VISIT)
			{
				if (!account.SpendGold(SHORTCUT_PRICE))
				{
					Tip("[FF0000]军费不足![-]");
					return;
				}
				SendBaseDataChange();
			}
			JsonObject info = new JsonObject();
			info["uid"] = account.UserId;
			info["nickname"] = account.Nickname;
			info["type"] = type;
			info["time"] = DateTime.Now.ToString("HH:mm");
			info["data"] = data;
			JsonArray card = new JsonArray(CHAT_WORLD, info);
			foreach (TcpSession session in server.Sessions)
			{
				if (session.account != null)
					session.Reply(2036, card.DeepClone());
			}
		}

		// ---- alliances ----

		JsonArray AllianceAnswer(Alliance alliance, JsonNode payload)
		{
			return new JsonArray(alliance != null ? alliance.Id : 0, payload);
		}

		JsonArray MemberRow(Account member)
		{
			JsonArray row = new JsonArray(Id(member), member.Nickname, member.AllianceTitle, Level(member),
				MilitaryPlace(member), member.Exp);
			if (!server.IsOnline(member))
				row.Add(new JsonArray(0, Math.Max(1, GameServer.Now() - member.LogoutTime)));
			return row;
		}

		JsonArray RequestRow(Account requester)
		{
			return new JsonArray(Id(requester), requester.Nickname, Level(requester), requester.Jungong);
		}

		/// <summary>
		/// The alliance as AllianceDataStore.UpdateAllianceInfo reads it.
		/// </summary>
		JsonObject AllianceDict(Alliance alliance)
		{
			JsonObject o = new JsonObject();
			o["id"] = alliance.Id;
			o["name"] = alliance.Name;
			o["level"] = alliance.Level;
			o["max_amount"] = GameServer.AllianceMaxMembers;
			o["need_jungong"] = alliance.NeedJungong;
			o["title"] = alliance.Title;
			JsonObject quarks = new JsonObject();
			quarks["battle"] = alliance.BattleQuarks;
			quarks["donate"] = alliance.DonateQuarks;
			o["quarks"] = quarks;
			o["next_level_quarks"] = alliance.Level * GameServer.QuarksPerLevel;
			o["need_approve"] = alliance.NeedApprove;
			o["accept_join"] = alliance.AcceptJoin;
			JsonArray members = new JsonArray();
			foreach (Account member in alliance.Members)
				members.Add(MemberRow(member));
			o["members"] = members;
			return o;
		}

		/// <summary>
		/// An entry of the alliance list (2021/2020), keyed by the alliance id.
		/// </summary>
		JsonObject AllianceBrief(Alliance alliance)
		{
			JsonObject o = new JsonObject();
			o["name"] = alliance.Name;
			o["alliance_top"] = AlliancePlace(alliance);
			o["level"] = alliance.Level;
			o["member_amount"] = alliance.Members.Count;
			o["max_amount"] = GameServer.AllianceMaxMembers;
			o["need_jungong"] = alliance.NeedJungong;
			o["title"] = alliance.Title;
			o["quarks"] = alliance.Quarks;
			o["next_level_quarks"] = alliance.Level * GameServer.QuarksPerLevel;
			o["need_approve"] = alliance.NeedApprove;
			o["accept_join"] = alliance.AcceptJoin;
			return o;
		}

		JsonArray AllianceReply(Alliance alliance)
		{
			return AllianceAnswer(alliance, alliance != null ? AllianceDict(alliance) : -1);
		}

		void PushMembers(Alliance alliance, int msgId, JsonNode data)
		{
			foreach (Account member in alliance.Members)
				server.Push(member, msgId, data);
		}

		void PushOfficers(Alliance alliance, Account except, int msgId, JsonNode data)
		{
			foreach (Account member in alliance.Members)
			{
				if (member != except && member.AllianceTitle != TITLE_MEMBER)
					server.Push(member, msgId, data);
			}
		}

		// 2028 [aid, title]: the account's alliance as its UserData keeps it.
		void PushUserAlliance(Account member)
		{
			server.Push(member, 2028, new JsonArray(member.Alliance != null ? member.Alliance.Id : -1, member.AllianceTitle));
		}

		static bool IsOfficer(Account member)
		{
			return member.Alliance != null && member.AllianceTitle != TITLE_MEMBER;
		}

		// 2011 [name, acceptJoin, needApprove, jungongLimit, title, ""] -> 2011 [aid, 1]; refused with -3 in
		// an alliance, -4 name taken, -5 not enough crystal, -6 a name not 3-14 long, -7 an announcement
		// over 60. Costs 80000 crystal; the founder is its president.
		void CreateAlliance(JsonArray data)
		{
			string name = (Wire.Str(data[0]) ?? string.Empty).Trim();
			string title = data.Count > 4 ? Wire.Str(data[4]) ?? string.Empty : string.Empty;
			int code = 1;
			if (account.Alliance != null)
				code = -3;
			else if (TextWidth(name) < 3 || TextWidth(name) > 14)
				code = -6;
			else if (TextWidth(title) > 60)
				code = -7;
			else if (FindAlliance(name) != null)
				code = -4;
			else if (account.Cash < ALLIANCE_PRICE)
				code = -5;
			if (code != 1)
			{
				Reply(2011, AllianceAnswer(null, code));
				return;
			}
			account.Cash -= ALLIANCE_PRICE;
			Alliance alliance = server.NewAlliance();
			alliance.Name = name;
			alliance.AcceptJoin = Wire.Int(data[1]) != 0;
			alliance.NeedApprove = Wire.Int(data[2]) != 0;
			alliance.NeedJungong = Math.Max(0, Wire.Int(data[3]));
			alliance.Title = title;
			AddMember(alliance, account, TITLE_PRESIDENT);
			Reply(2011, AllianceAnswer(alliance, 1));
			PushUserAlliance(account);
			SendBaseDataChange();
		}

		Alliance FindAlliance(string name)
		{
			foreach (Alliance alliance in server.Alliances.Values)
			{
				if (string.Equals(alliance.Name, name, StringComparison.OrdinalIgnoreCase))
					return alliance;
			}
			return null;
		}

		// A new member's requests to other alliances go (their officers get 2029 [aid, [uid]]).
		void AddMember(Alliance alliance, Account member, int title)
		{
			foreach (Alliance other in server.Alliances.Values)
			{
				if (other.Requests.Remove(member))
					PushOfficers(other, null, 2029, AllianceAnswer(other, new JsonArray(Id(member))));
			}
			alliance.Members.Add(member);
			member.Alliance = alliance;
			member.AllianceTitle = title;
		}

		void RemoveMember(Account member)
		{
			member.Alliance.Members.Remove(member);
			member.Alliance = null;
			member.AllianceTitle = TITLE_MEMBER;
			PushUserAlliance(member);
		}

		// 2022 [acceptJoin, needApprove, jungongLimit, title] -> 2022 [aid, 1], and the other members get the
		// alliance anew (2023); the president and the vice president only (-1), an announcement up to 60 (-7).
		void ModifyAlliance(JsonArray data)
		{
			Alliance alliance = account.Alliance;
			if (alliance == null || account.AllianceTitle < TITLE_VICE_PRESIDENT)
			{
				Reply(2022, AllianceAnswer(alliance, -1));
				return;
			}
			string title = Wire.Str(data[3]) ?? string.Empty;
			if (TextWidth(title) > 60)
			{
				Reply(2022, AllianceAnswer(alliance, -7));
				return;
			}
			alliance.AcceptJoin = Flag(data[0]);
			alliance.NeedApprove = Flag(data[1]);
			alliance.NeedJungong = Math.Max(0, Wire.Int(data[2]));
			alliance.Title = title;
			Reply(2022, AllianceAnswer(alliance, 1));
			foreach (Account member in alliance.Members)
			{
				if (member != account)
					server.Push(member, 2023, AllianceReply(alliance));
			}
		}

		static bool Flag(JsonNode node)
		{
			bool b;
			if (node is JsonValue value && value.TryGetValue(out b))
				return b;
			return Wire.Int(node) != 0;
		}

		// 2021 [n] -> 2021 [0, {aid: brief}], n alliances at random; 2020 [text] -> 2020, the
		// alliances whose name holds the text.
		void AllianceList(string search, int amount)
		{
			List<Alliance> found = new List<Alliance>();
			foreach (Alliance alliance in server.Alliances.Values)
			{
				if (search == null || alliance.Name.IndexOf(search.Trim(), StringComparison.OrdinalIgnoreCase) >= 0)
					found.Add(alliance);
			}
			Alliance[] shown = found.ToArray();
			if (search == null)
				Random.Shared.Shuffle(shown);
			JsonObject list = new JsonObject();
			for (int i = 0; i < shown.Length && i < amount; i++)
				list[shown[i].Id.ToString()] = AllianceBrief(shown[i]);
			Reply(search == null ? 2021 : 2020, AllianceAnswer(null, list));
		}

		// 2027 [aid] -> 2030 [aid, alliance], or [aid, -1] for none.
		void ViewAlliance(JsonArray data)
		{
			Alliance alliance;
			server.Alliances.TryGetValue(Wire.Int(data[0]), out alliance);
			Reply(2030, AllianceReply(alliance));
		}

		// 2019 [] -> 2019 [aid, [[uid, name, level, jungong]]] for an officer, else [aid, 0].
		void JoinRequests()
		{
			Alliance alliance = account.Alliance;
			if (!IsOfficer(account))
			{
				Reply(2019, AllianceAnswer(alliance, 0));
				return;
			}
			JsonArray requests = new JsonArray();
			foreach (Account requester in alliance.Requests)
				requests.Add(RequestRow(requester));
			Reply(2019, AllianceAnswer(alliance, requests));
		}

		// 2012 [aid]: straight in where the alliance asks for no approval (2012 [aid, memberRow] to the new
		// member and every member), or a request (2012 [aid, 2], and 2024 [aid, request] to its officers).
		// Refused with -8 in an alliance, -9 full, -10 closed or too little merit, -4 asked already, -3 no
		// such alliance.
		void JoinAlliance(JsonArray data)
		{
			Alliance alliance;
			server.Alliances.TryGetValue(Wire.Int(data[0]), out alliance);
			int code = 0;
			if (alliance == null)
				code = -3;
			else if (account.Alliance != null)
				code = -8;
			else if (alliance.Members.Count >= GameServer.AllianceMaxMembers)
				code = -9;
			else if (!alliance.AcceptJoin || account.Jungong < alliance.NeedJungong)
				code = -10;
			else if (alliance.Requests.Contains(account))
				code = -4;
			if (code != 0)
			{
				Reply(2012, AllianceAnswer(alliance, code));
				return;
			}
			if (alliance.NeedApprove)
			{
				alliance.Requests.Add(account);
				Reply(2012, AllianceAnswer(alliance, 2));
				PushOfficers(alliance, null, 2024, AllianceAnswer(alliance, RequestRow(account)));
				return;
			}
			Join(alliance, account);
		}

		void Join(Alliance alliance, Account member)
		{
			AddMember(alliance, member, TITLE_MEMBER);
			PushMembers(alliance, 2012, AllianceAnswer(alliance, MemberRow(member)));
			PushUserAlliance(member);
		}

		// 2017 / 2018 [uid]: an officer approves (the requester joins) or refuses a request -> [aid, 1],
		// -12 for a request no longer there, -6 for a member who is no officer; the other officers get
		// 2029 [aid, [uid]].
		void TreatRequest(JsonArray data, bool approve)
		{
			int reply = approve ? 2017 : 2018;
			Alliance alliance = account.Alliance;
			if (!IsOfficer(account))
			{
				Reply(reply, AllianceAnswer(alliance, -6));
				return;
			}
			Account requester = alliance.Requests.Find(a => Id(a) == Wire.Int(data[0]));
			if (requester == null)
			{
				Reply(reply, AllianceAnswer(alliance, -12));
				return;
			}
			alliance.Requests.Remove(requester);
			bool full = alliance.Members.Count >= GameServer.AllianceMaxMembers;
			Reply(reply, AllianceAnswer(alliance, approve && (full || requester.Alliance != null) ? -12 : 1));
			PushOfficers(alliance, account, 2029, AllianceAnswer(alliance, new JsonArray(Id(requester))));
			if (approve && !full && requester.Alliance == null)
				Join(alliance, requester);
		}

		Account FindMember(Alliance alliance, JsonNode uid)
		{
			return alliance == null ? null : alliance.Members.Find(a => Id(a) == Wire.Int(uid));
		}

		JsonArray LeaveNotice(Alliance alliance, Account member)
		{
			JsonObject o = new JsonObject();
			o["uid"] = Id(member);
			o["nick_name"] = member.Nickname;
			return AllianceAnswer(alliance, o);
		}

		// 2015 [uid]: an officer puts out a member of a lower title; every member, the kicked one too, gets
		// 2015 [aid, {uid, nick_name}]. Refused with -1.
		void Kick(JsonArray data)
		{
			Alliance alliance = account.Alliance;
			Account member = FindMember(alliance, data[0]);
			if (member == null || !IsOfficer(account) || member.AllianceTitle >= account.AllianceTitle)
			{
				Reply(2015, AllianceAnswer(alliance, -1));
				return;
			}
			PushMembers(alliance, 2015, LeaveNotice(alliance, member));
			RemoveMember(member);
		}

		// 2016 [uid, title]: the president gives any title (the president's own passes on, and he becomes a
		// member), the vice president makes or unmakes advisors. The title's former holder becomes a
		// member; every member gets 2016 [aid, [appointer, uid, [[uid, name, title]]]] with the changes.
		void Appoint(JsonArray data)
		{
			Alliance alliance = account.Alliance;
			Account member = FindMember(alliance, data[0]);
			int title = Wire.Int(data[1]);
			bool allowed = member != null && member != account && (title == TITLE_PRESIDENT || title == TITLE_VICE_PRESIDENT ||
				title == TITLE_ADVISOR || title == TITLE_MEMBER);
			if (allowed && account.AllianceTitle != TITLE_PRESIDENT)
			{
				allowed = account.AllianceTitle == TITLE_VICE_PRESIDENT && (title == TITLE_ADVISOR || title == TITLE_MEMBER) &&
					(member.AllianceTitle == TITLE_ADVISOR || member.AllianceTitle == TITLE_MEMBER);
			}
			if (!allowed)
			{
				Reply(2016, AllianceAnswer(alliance, -1));
				return;
			}
			JsonArray changed = new JsonArray();
			if (title != TITLE_MEMBER)
			{
				foreach (Account holder in alliance.Members)
				{
					if (holder.AllianceTitle == title)
					{
						holder.AllianceTitle = TITLE_MEMBER;
						changed.Add(new JsonArray(Id(holder), holder.Nickname, TITLE_MEMBER));
					}
				}
			}
			member.AllianceTitle = title;
			changed.Add(new JsonArray(Id(member), member.Nickname, title));
			PushMembers(alliance, 2016, AllianceAnswer(alliance, new JsonArray(Id(account), Id(member), changed)));
		}

		// 2014: a member other than the president leaves -> 2014 [aid, 1], the others get 2014 [aid, {uid,
		// nick_name}]; the president is refused with -1 (he dismisses instead).
		void Leave()
		{
			Alliance alliance = account.Alliance;
			if (alliance == null || account.AllianceTitle == TITLE_PRESIDENT)
			{
				Reply(2014, AllianceAnswer(alliance, -1));
				return;
			}
			RemoveMember(account);
			Reply(2014, AllianceAnswer(alliance, 1));
			PushMembers(alliance, 2014, LeaveNotice(alliance, account));
		}

		// 2013: the president dismisses the alliance; every member gets 2013 [aid, 1]. Anyone else is
		// answered with a tip (any 2013 would clear the client's alliance).
		void Dismiss()
		{
			Alliance alliance = account.Alliance;
			if (alliance == null || account.AllianceTitle != TITLE_PRESIDENT)
			{
				Tip("只有会长可以解散联盟");
				return;
			}
			PushMembers(alliance, 2013, AllianceAnswer(alliance, 1));
			foreach (Account member in alliance.Members.ToArray())
				RemoveMember(member);
			server.Alliances.Remove(alliance.Id);
		}

		// ---- the alliance's daily check-in ----

		static void StartDay(Alliance alliance)
		{
			int today = GameServer.Now() / 86400;
			if (alliance.SignDay == today)
				return;
			alliance.SignDay = today;
			alliance.Signed.Clear();
			alliance.Picked.Clear();
		}

		/// <summary>
		/// The highest package whose head count (SignRewardInfo) today's check-ins reach.
		/// </summary>
		static int RewardLevel(Alliance alliance)
		{
			int level = 0;
			for (int i = 1; i < 5; ++i)
			{
				if (alliance.Signed.Count >= SignRewardInfo.GetAmount(i))
					level = i;
			}
			return level;
		}

		List<int> PickedBy(Alliance alliance, Account member)
		{
			List<int> picked;
			if (!alliance.Picked.TryGetValue(member, out picked))
			{
				picked = new List<int>();
				alliance.Picked.Add(member, picked);
			}
			return picked;
		}

		// 2026 [] -> 2027 [aid, [checked, [names], rewardLevel, [picked]]], or [0, -1] outside an alliance.
		JsonArray CheckinReply(Alliance alliance)
		{
			if (alliance == null)
				return AllianceAnswer(null, -1);
			StartDay(alliance);
			JsonArray names = new JsonArray();
			foreach (Account member in alliance.Signed)
				names.Add(member.Nickname);
			JsonArray picked = new JsonArray();
			foreach (int level in PickedBy(alliance, account))
				picked.Add(level);
			return AllianceAnswer(alliance, new JsonArray(alliance.Signed.Contains(account), names, RewardLevel(alliance), picked));
		}

		// 2024 [] -> 2025 [aid, 1], -4 checked in already; the other members online get their 2027.
		void Checkin()
		{
			Alliance alliance = account.Alliance;
			if (alliance == null)
			{
				Reply(2025, AllianceAnswer(null, -1));
				return;
			}
			StartDay(alliance);
			if (alliance.Signed.Contains(account))
			{
				Reply(2025, AllianceAnswer(alliance, -4));
				return;
			}
			alliance.Signed.Add(account);
			Reply(2025, AllianceAnswer(alliance, 1));
			foreach (TcpSession session in server.Sessions)
			{
				if (session.account != null && session.account != account && session.account.Alliance == alliance)
					session.Reply(2027, session.CheckinReply(alliance));
			}
		}

		// 2025 [level] -> 2026 [aid, 1]: the package's gold (SignRewardInfo) for a level today's check-ins
		// reach; -3 picked already, -2 not reached.
		void PickCheckinPackage(JsonArray data)
		{
			Alliance alliance = account.Alliance;
			int level = Wire.Int(data[0]);
			if (alliance == null)
			{
				Reply(2026, AllianceAnswer(null, -1));
				return;
			}
			StartDay(alliance);
			List<int> picked = PickedBy(alliance, account);
			if (picked.Contains(level))
			{
				Reply(2026, AllianceAnswer(alliance, -3));
				return;
			}
			if (level < 1 || level > RewardLevel(alliance))
			{
				Reply(2026, AllianceAnswer(alliance, -2));
				return;
			}
			picked.Add(level);
			account.Gold += SignRewardInfo.GetYuanbao(level);
			Reply(2026, AllianceAnswer(alliance, 1));
			SendBaseDataChange();
		}

		// ---- mail ----

		// 1019 [] -> 1005 [mail...], each {mailKey, create_time, expire_time, status, type, details,
		// resource:{cash, mine, gold, dark}}.
		JsonArray MailList()
		{
			JsonArray list = new JsonArray();
			foreach (Mail mail in server.LiveMails(account))
			{
				JsonObject o = new JsonObject();
				o["mailKey"] = mail.Key;
				o["create_time"] = mail.CreateTime;
				o["expire_time"] = mail.CreateTime + GameServer.MailLifetime;
				o["status"] = mail.Status;
				o["type"] = mail.Type;
				o["details"] = mail.Details.DeepClone();
				JsonObject resource = new JsonObject();
				resource[Rules.Cash] = mail.Resource[0];
				resource[Rules.Mine] = mail.Resource[1];
				resource[Rules.Gold] = mail.Resource[2];
				resource[Rules.Dark] = mail.Resource[3];
				o["resource"] = resource;
				list.Add(o);
			}
			return list;
		}

		Mail FindMail(JsonArray data)
		{
			string key = Wire.Str(data[0]);
			return server.LiveMails(account).Find(m => m.Key == key);
		}

		// 1020 [mailKey]: read -> 1007 the counts.
		void ReadMail(JsonArray data)
		{
			Mail mail = FindMail(data);
			if (mail == null)
				return;
			if (mail.Status == 0)
				mail.Status = 1;
			Reply(1007, server.MailCounts(account));
		}

		// 1022 [mailKey]: the attachment of a mail (not a battle report's losses) joins the account, up to
		// its storages' limits -> 2007.
		void TakeAttachment(JsonArray data)
		{
			Mail mail = FindMail(data);
			if (mail == null || mail.Type == GameServer.MailBattle || mail.Status == 2)
				return;
			string[] order = { Rules.Cash, Rules.Mine, Rules.Gold, Rules.Dark };
			for (int i = 0; i < order.Length; i++)
				Rules.Add(account, order[i], mail.Resource[i]);
			mail.Status = 2;
			SendBaseDataChange();
			Reply(1007, server.MailCounts(account));
		}

		// 1021 [text, feedType]: the stand-in has no game master, so the feedback is answered at once by a
		// mail (type 1) that holds the question and the receipt.
		void Feedback(JsonArray data)
		{
			string question = Wire.Str(data[0]) ?? string.Empty;
			if (question.Trim().Length == 0)
				return;
			JsonObject details = new JsonObject();
			details["question"] = question;
			details["answer"] = "您的反馈已收到, 感谢指挥官!";
			server.AddMail(account, GameServer.MailGm, details, null);
		}

		// 1050 [] -> 2035 [uid...]: who won an attack on this base (battle reports of a lost defence).
		JsonArray RevengeList()
		{
			JsonArray uids = new JsonArray();
			HashSet<string> seen = new HashSet<string>();
			foreach (Mail mail in server.LiveMails(account))
			{
				if (mail.Type != GameServer.MailBattle || mail.Details["win"].GetValue<int>() != 0)
					continue;
				string uid = mail.Details["uid"].GetValue<string>();
				if (seen.Add(uid))
					uids.Add(uid);
			}
			return uids;
		}

		// ---- rankings, over the stand-in's accounts ----

		List<Account> Ranked(Func<Account, int> score, bool withZero)
		{
			List<Account> ranked = new List<Account>();
			foreach (Account a in server.AccountsByName.Values)
			{
				if (withZero || score(a) > 0)
					ranked.Add(a);
			}
			ranked.Sort((a, b) => score(b) != score(a) ? score(b).CompareTo(score(a)) : Id(a).CompareTo(Id(b)));
			return ranked;
		}

		int MilitaryPlace(Account member)
		{
			return Ranked(a => a.Jungong, true).IndexOf(member) + 1;
		}

		int AlliancePlace(Alliance alliance)
		{
			return RankedAlliances().IndexOf(alliance) + 1;
		}

		List<Alliance> RankedAlliances()
		{
			List<Alliance> ranked = new List<Alliance>(server.Alliances.Values);
			ranked.Sort((a, b) => a.Quarks != b.Quarks ? b.Quarks.CompareTo(a.Quarks) : a.Id.CompareTo(b.Id));
			return ranked;
		}

		// The page [start (1-based), count] of a ranking.
		static List<T> Page<T>(List<T> ranked, JsonArray data, out int start)
		{
			start = Math.Max(1, Wire.Int(data[0]));
			int count = Math.Max(0, Wire.Int(data[1]));
			int from = Math.Min(start - 1, ranked.Count);
			return ranked.GetRange(from, Math.Min(count, ranked.Count - from));
		}

		// [[]]: a ranking with nobody in it (the client shows its no-data hint).
		static JsonArray NoRanking()
		{
			return new JsonArray(new JsonArray());
		}

		static string AllianceId(Account a)
		{
			return a.Alliance != null ? a.Alliance.Id.ToString() : string.Empty;
		}

		static string AllianceName(Account a)
		{
			return a.Alliance != null ? a.Alliance.Name : string.Empty;
		}

		// 1036 [start, count] -> 1021 [[myJungong, myRank, [[uid, name, jungong, aid, icon]], start, total]].
		JsonArray MilitaryRanking(JsonArray data)
		{
			List<Account> ranked = Ranked(a => a.Jungong, true);
			int start;
			JsonArray rows = new JsonArray();
			foreach (Account a in Page(ranked, data, out start))
				rows.Add(new JsonArray(a.UserId, a.Nickname, a.Jungong, AllianceId(a), string.Empty));
			return new JsonArray(new JsonArray(account.Jungong, ranked.IndexOf(account) + 1, rows, start, ranked.Count));
		}

		// 1037 [start, count] -> 1022 [[myAid, myName, myQuarks, myRank, [[aid, name, level, members,
		// quarks]], start, total]].
		JsonArray AllianceRanking(JsonArray data)
		{
			List<Alliance> ranked = RankedAlliances();
			if (ranked.Count == 0)
				return NoRanking();
			int start;
			JsonArray rows = new JsonArray();
			foreach (Alliance a in Page(ranked, data, out start))
				rows.Add(new JsonArray(a.Id.ToString(), a.Name, a.Level, a.Members.Count, a.Quarks));
			Alliance own = account.Alliance;
			return new JsonArray(new JsonArray(AllianceId(account), AllianceName(account), own != null ? own.Quarks : 0,
				own != null ? ranked.IndexOf(own) + 1 : 0, rows, start, ranked.Count));
		}

		JsonArray PlayerRows(List<Account> page, Func<Account, int> score)
		{
			JsonArray rows = new JsonArray();
			foreach (Account a in page)
				rows.Add(new JsonArray(a.UserId, a.Nickname, Level(a), score(a), AllianceId(a), AllianceName(a)));
			return rows;
		}

		// 1038 [start, count] -> 1023 [[myAid, myAllianceName, myGoldSpent, myRank, [[uid, name, level,
		// gold, aid, allianceName]]]]: the accounts that spent gold.
		JsonArray ConsumeRanking(JsonArray data)
		{
			List<Account> ranked = Ranked(a => a.GoldSpent, false);
			if (ranked.Count == 0)
				return NoRanking();
			int start;
			JsonArray rows = PlayerRows(Page(ranked, data, out start), a => a.GoldSpent);
			return new JsonArray(new JsonArray(AllianceId(account), AllianceName(account), account.GoldSpent,
				ranked.IndexOf(account) + 1, rows));
		}

		// 1051 [start, count] -> 1042 [[]]: the accounts that paid money, and billing answers unpaid, so
		// there are none.
		JsonArray ChargeRanking(JsonArray data)
		{
			return NoRanking();
		}

		// ---- the account ----

		// 1008 [{nickname, firstSetNickname}]: the name, and 1 once the free first change is used. A new
		// session's client learns it at its first request of this part (the login asks for 1023).
		JsonArray NicknameState()
		{
			JsonObject o = new JsonObject();
			o["nickname"] = account.Nickname;
			o["firstSetNickname"] = account.NicknameSet ? 1 : 0;
			return new JsonArray(o);
		}

		bool NicknameTaken(string name)
		{
			foreach (Account other in server.AccountsByName.Values)
			{
				if (other != account && other.Nickname == name)
					return true;
			}
			return false;
		}

		// 1024 [nickname] -> 1009 [code]: 0 done (and 1008 [{nickname, firstSetNickname}]), 1 not allowed
		// (UtilString's nickname length, no spaces or ';'), 2 taken, 3 not enough gold. The first change is
		// free, each later one costs NICKNAME_PRICE gold.
		void ChangeNickname(JsonArray data)
		{
			string name = Wire.Str(data[0]) ?? string.Empty;
			int code = 0;
			if (name.IndexOfAny(new[] { ' ', '　', '\n', ';' }) >= 0 || UtilString.CheckNickNameLen(name) != 0)
				code = 1;
			else if (NicknameTaken(name))
				code = 2;
			else if (account.NicknameSet && account.Gold < NICKNAME_PRICE)
				code = 3;
			if (code == 0)
			{
				if (account.NicknameSet)
				{
					account.SpendGold(NICKNAME_PRICE);
					SendBaseDataChange();
				}
				account.Nickname = name;
				account.NicknameSet = true;
				Reply(1008, NicknameState());
			}
			Reply(1009, new JsonArray(code));
		}
	}
}
