using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// The arena: the player's rank, the day's fights left, the opponents to challenge, the top ten,
/// the arena reports and the daily rank reward. All state is static and kept from the server
/// replies; the panel only shows it. A fight starts with TcpRpc.ReqStartArena and comes back
/// through FightRpc.StartArena, which clears the panel.
/// </summary>
public class Arena
{
	/// <summary>
	/// One arena player as the server sends it: {uid, name, level, rank}.
	/// </summary>
	public class ArenaPlayer
	{
		public string uid;
		public string name;
		public int level;
		public int rank;

		public ArenaPlayer(object data)
		{
			Dictionary<string, object> dic = (Dictionary<string, object>)data;
			uid = UtilMath.GetJsonString(dic["uid"]);
			name = UtilMath.GetJsonString(dic["name"]);
			level = UtilMath.GetJsonInt(dic["level"]);
			rank = dic.ContainsKey("rank") ? UtilMath.GetJsonInt(dic["rank"]) : 1;
		}
	}

	/// <summary>
	/// One arena fight of the player: {time, name, attack, win, rank}; rank is the player's rank
	/// after it.
	/// </summary>
	public class ArenaReport
	{
		public int time;
		public string name;
		public bool attack;
		public bool win;
		public int rank;

		public ArenaReport(object data)
		{
			Dictionary<string, object> dic = (Dictionary<string, object>)data;
			time = UtilMath.GetJsonInt(dic["time"]);
			name = UtilMath.GetJsonString(dic["name"]);
			attack = UtilMath.GetJsonInt(dic["attack"]) == 1;
			win = UtilMath.GetJsonInt(dic["win"]) == 1;
			rank = UtilMath.GetJsonInt(dic["rank"]);
		}
	}

	private enum ListType
	{
		None,
		Ranking,
		Report
	}

	private const string ROOT_PATH = UIHierarchy.PATH_STRETCH_PANEL;
	private const string NAME_ARENA_PANEL = "ArenaPanel";
	private const string NAME_FIRST_TEN_PANEL = "ArenaFirstTen";
	private const string PATH_ARENA_BUILDING = "/3dUiRoot/3dUiPanel/arenabuilding";

	/// <summary>
	/// True when the arena was opened from the fight-choose panel, which then comes back on close
	/// instead of the main panel.
	/// </summary>
	public static bool isfightchoose = false;

	public static int myRank = 0;
	public static int leftFightCnt = 0;
	public static int buyPrice = 0;
	public static bool canPickReward = false;
	public static List<ArenaPlayer> targets = new List<ArenaPlayer>();
	public static List<ArenaPlayer> ranking = new List<ArenaPlayer>();
	public static List<ArenaReport> reports = new List<ArenaReport>();
	public static ArenaPlayer first = null;

	private static Transform rootTr = null;
	private static Transform firstTenTr = null;
	private static ListType listType = ListType.None;
	private static bool isWaitingFirstTen = false;
	private static bool init = false;

	/// <summary>
	/// The fights left are counted per day, so an open arena asks again at the new day.
	/// </summary>
	public static void Init()
	{
		if (init == false)
		{
			TimeManager.RunAtNewDay(NewdayCallback, null);
			init = true;
		}
	}

	private static void NewdayCallback(object param)
	{
		if (rootTr)
		{
			ServerGetArenaMessage();
		}
	}

	/// <summary>
	/// Drops the panels; the data stays for the next opening.
	/// </summary>
	public static void Clear()
	{
		listType = ListType.None;
		isWaitingFirstTen = false;
		if (rootTr)
		{
			UIManager.DestoryUI(rootTr);
			rootTr = null;
		}
		if (firstTenTr)
		{
			UIManager.DestoryUI(firstTenTr);
			firstTenTr = null;
		}
	}

	public static void ClearUserData()
	{
		myRank = 0;
		leftFightCnt = 0;
		buyPrice = 0;
		canPickReward = false;
		targets.Clear();
		ranking.Clear();
		reports.Clear();
		first = null;
		isfightchoose = false;
	}

	#region Server请求
	/// <summary>
	/// Opens the arena: the panel is shown when the reply arrives (ClientGetArenaMessage).
	/// </summary>
	public static void ServerGetArenaMessage()
	{
		TcpRpc.Call(RpcDispatch.RPC_SERVER_GET_ARENA_MESSAGE, new List<object>());
	}

	public static void ServerGetArenaRanking()
	{
		TcpRpc.Call(RpcDispatch.RPC_SERVER_GET_ARENA_RANKING, new List<object>());
	}

	public static void ServerGetArenaReport()
	{
		TcpRpc.Call(RpcDispatch.RPC_SERVER_GET_ARENA_REPORT, new List<object>());
	}

	public static void ServerGetArenaReward()
	{
		TcpRpc.Call(RpcDispatch.RPC_SERVER_GET_ARENA_REWARD, new List<object>());
	}

	public static void ServerBuyArenaFight()
	{
		TcpRpc.Call(RpcDispatch.RPC_SERVER_BUY_ARENA_FIGHT, new List<object>());
	}
	#endregion

	#region client返回
	/// <summary>
	/// [{rank, fight_cnt, buy_cnt, buy_price, reward, targets:[{uid, name, level, rank}]}]
	/// </summary>
	public static void ClientGetArenaMessage(object json)
	{
		List<object> param = (List<object>)json;
		Dictionary<string, object> dic = (Dictionary<string, object>)param[0];
		myRank = UtilMath.GetJsonInt(dic["rank"]);
		SetFightCount(dic);
		canPickReward = UtilMath.GetJsonInt(dic["reward"]) == 1;
		targets.Clear();
		foreach (object target in (List<object>)dic["targets"])
		{
			targets.Add(new ArenaPlayer(target));
		}

		if (!rootTr)
		{
			Open();
		}
		UpdateArenaUI();
	}

	/// <summary>
	/// [[{uid, name, level, rank}]]: the top ten. The first of them is the arena's number one.
	/// </summary>
	public static void ClientGetArenaRanking(object json)
	{
		List<object> param = (List<object>)json;
		ranking.Clear();
		foreach (object row in (List<object>)param[0])
		{
			ranking.Add(new ArenaPlayer(row));
		}
		if (ranking.Count > 0 && ranking[0].rank == 1)
		{
			first = ranking[0];
			ShowTheFirst();
		}

		if (isWaitingFirstTen)
		{
			isWaitingFirstTen = false;
			OpenFirstTen();
		}
		if (rootTr && listType == ListType.Ranking)
		{
			ShowList();
		}
	}

	/// <summary>
	/// [[{time, name, attack, win, rank}]], the newest first.
	/// </summary>
	public static void ClientGetArenaReport(object json)
	{
		List<object> param = (List<object>)json;
		reports.Clear();
		foreach (object row in (List<object>)param[0])
		{
			reports.Add(new ArenaReport(row));
		}
		if (rootTr && listType == ListType.Report)
		{
			ShowList();
		}
	}

	/// <summary>
	/// [code]: 1 the day's rank reward is picked, 0 there is none to pick.
	/// </summary>
	public static void ClientGetArenaReward(object json)
	{
		List<object> param = (List<object>)json;
		int code = UtilMath.GetJsonInt(param[0]);
		canPickReward = false;
		UpdateArenaUI();
		if (code == 1)
		{
			TinyTip.Instance().SetTip("领取成功！\n" + GetRewardText(myRank));
		}
		else
		{
			TinyTip.Instance().SetTip("没有可领取的奖励！");
		}
	}

	/// <summary>
	/// [{fight_cnt, buy_cnt, buy_price}] after a bought fight.
	/// </summary>
	public static void ClientBuyArenaFight(object json)
	{
		List<object> param = (List<object>)json;
		SetFightCount((Dictionary<string, object>)param[0]);
		UpdateArenaUI();
	}

	/// <summary>
	/// [code]: 1 bought, 0 not enough gold, -1 no purchase left today.
	/// </summary>
	public static void ClientBuyArenaResult(object json)
	{
		List<object> param = (List<object>)json;
		int code = UtilMath.GetJsonInt(param[0]);
		if (code == 1)
		{
			TinyTip.Instance().SetTip("购买成功！");
		}
		else if (code == 0)
		{
			TinyTip.Instance().SetTip("军费不足！");
		}
		else
		{
			TinyTip.Instance().SetTip("今日购买次数已用完！");
		}
	}

	/// <summary>
	/// [{uid, name, level}]: the arena's number one, shown over the arena building.
	/// </summary>
	public static void ClientGetArenaFirst(object json)
	{
		List<object> param = (List<object>)json;
		first = new ArenaPlayer(param[0]);
		ShowTheFirst();
	}
	#endregion

	private static void SetFightCount(Dictionary<string, object> dic)
	{
		leftFightCnt = UtilMath.GetJsonInt(dic["fight_cnt"]);
		buyPrice = UtilMath.GetJsonInt(dic["buy_price"]);
	}

	/// <summary>
	/// Puts the number one's name on the city's arena building; without a known number one the top
	/// ten are asked for, whose reply calls this again.
	/// </summary>
	public static void ShowTheFirst()
	{
		GameObject building = GameObject.Find(PATH_ARENA_BUILDING);
		if (!building)
		{
			return;
		}
		if (first == null)
		{
			ServerGetArenaRanking();
			return;
		}
		Transform nameTr = building.transform.Find("Name");
		if (nameTr)
		{
			nameTr.GetComponent<UILabel>().text = first.name;
		}
	}

	/// <summary>
	/// A click on the arena building: the top ten, shown when the ranking arrives.
	/// </summary>
	public static void FirstTenOpen()
	{
		AudioManager.PlayFirstLevelBtnAudio();
		isWaitingFirstTen = true;
		ServerGetArenaRanking();
	}

	private static void OpenFirstTen()
	{
		if (!firstTenTr)
		{
			firstTenTr = UIManager.GetOrCreateUI(ROOT_PATH, NAME_FIRST_TEN_PANEL, "UI/Panels/" + NAME_FIRST_TEN_PANEL);
			if (!firstTenTr)
			{
				UtilLog.LogError("no arena first ten panel");
				return;
			}
			UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(firstTenTr.Find("CloseBtn")), OnFirstTenCloseClicked, null, -1);
		}
		MainInfo.JustUnActive();
		BuildingMenu.Hide();
		firstTenTr.gameObject.SetActive(true);
		FillRankingList(firstTenTr.Find("Content").GetComponent<UITextList>());
	}

	private static void OnFirstTenCloseClicked(object args)
	{
		AudioManager.PlaySecondLevelBtnAudio();
		if (firstTenTr)
		{
			UIManager.DestoryUI(firstTenTr);
			firstTenTr = null;
		}
		MainInfo.JustActive();
		BuildingMenu.Show();
	}

	#region 界面
	private static void Open()
	{
		rootTr = UIManager.GetOrCreateUI(ROOT_PATH, NAME_ARENA_PANEL, "UI/Panels/" + NAME_ARENA_PANEL);
		if (!rootTr)
		{
			UtilLog.LogError("no arena panel");
			return;
		}
		RegisterBtn("CloseBtn", OnCloseClicked);
		RegisterBtn("RankingBtn", OnRankingClicked);
		RegisterBtn("ReportBtn", OnReportClicked);
		RegisterBtn("RewardBtn", OnRewardClicked);
		RegisterBtn("BuyBtn", OnBuyClicked);
		RegisterBtn("List/CloseBtn", OnListCloseClicked);
		rootTr.Find("List").gameObject.SetActive(false);

		if (isfightchoose)
		{
			FightChooseUI.Instance().SetActive(false);
		}
		else
		{
			MainInfo.JustUnActive();
			BuildingMenu.Hide();
		}
		AudioManager.PlayRollInAudio();
	}

	private static void Close()
	{
		Clear();
		if (isfightchoose)
		{
			FightChooseUI.Instance().SetActive(true);
		}
		else
		{
			MainInfo.JustActive();
			BuildingMenu.Show();
		}
		AudioManager.PlayRollOutAudio();
	}

	private static void RegisterBtn(string childPath, UIEventManager.UIEventCallback callback)
	{
		UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(rootTr.Find(childPath)), callback, null, -1);
	}

	private static void UpdateArenaUI()
	{
		if (!rootTr)
		{
			return;
		}
		rootTr.Find("MyInfo/Rank").GetComponent<UILabel>().text = myRank.ToString();
		rootTr.Find("MyInfo/FightCnt").GetComponent<UILabel>().text = leftFightCnt.ToString();
		rootTr.Find("MyInfo/Reward").GetComponent<UILabel>().text = GetRewardText(myRank);
		rootTr.Find("RewardBtn").gameObject.SetActive(canPickReward);

		// The panel holds a fixed number of opponent rows; rows beyond the opponents are hidden.
		Transform targetsTr = rootTr.Find("Targets");
		for (int i = 0; i < targetsTr.childCount; i++)
		{
			Transform row = targetsTr.GetChild(i);
			if (i >= targets.Count)
			{
				row.gameObject.SetActive(false);
				continue;
			}
			ArenaPlayer target = targets[i];
			row.gameObject.SetActive(true);
			row.Find("Name").GetComponent<UILabel>().text = target.name;
			row.Find("Level").GetComponent<UILabel>().text = target.level.ToString();
			row.Find("Rank").GetComponent<UILabel>().text = target.rank.ToString();
			UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(row.Find("FightBtn")), OnFightClicked, target.uid, -1);
		}
	}

	private static void ShowList()
	{
		Transform listTr = rootTr.Find("List");
		listTr.gameObject.SetActive(true);
		UITextList textList = listTr.Find("Content").GetComponent<UITextList>();
		if (listType == ListType.Ranking)
		{
			listTr.Find("Title").GetComponent<UILabel>().text = "竞技场排行";
			FillRankingList(textList);
		}
		else
		{
			listTr.Find("Title").GetComponent<UILabel>().text = "竞技场战报";
			textList.Clear();
			foreach (ArenaReport report in reports)
			{
				string fight = report.attack ? string.Format("你挑战了{0}", report.name) : string.Format("{0}挑战了你", report.name);
				string result = report.win ? UtilString.FormatGreen("胜利") : UtilString.FormatRed("失败");
				textList.Add(string.Format("{0} {1} {2} 排名:{3}", UtilMath.getLeftTime(UtilMath.UnixTimeStempNow() - report.time), fight, result, report.rank));
			}
		}
	}

	private static void FillRankingList(UITextList textList)
	{
		textList.Clear();
		foreach (ArenaPlayer player in ranking)
		{
			textList.Add(string.Format("{0}. {1} Lv.{2}", player.rank, player.name, player.level));
		}
	}

	/// <summary>
	/// The day's reward of a rank: ArenaData's brackets run from "highlevel" (the best rank) to
	/// "lowlevel"; the amounts depend on the main base level, and there are none below level 3.
	/// </summary>
	public static string GetRewardText(int rank)
	{
		if (rank <= 0 || CityBuildingCtrl.Instance == null)
		{
			return string.Empty;
		}
		int homeLevel = CityBuildingCtrl.GetHomeLevel();
		foreach (object bracket in ArenaData.GetData().Keys)
		{
			int best = Convert.ToInt32(ArenaData.GetValueByKey(bracket, "highlevel"));
			int worst = Convert.ToInt32(ArenaData.GetValueByKey(bracket, "lowlevel"));
			if (rank < best || rank > worst)
			{
				continue;
			}
			object[] reward = ArenaInfo.GetInfo((int)bracket, homeLevel);
			if (reward == null)
			{
				return string.Empty;
			}
			return string.Format("水晶:{0} 天然气:{1} 军费:{2}",
				UtilMath.FormatDouHao(Convert.ToInt32(reward[0])),
				UtilMath.FormatDouHao(Convert.ToInt32(reward[1])),
				Convert.ToInt32(reward[2]));
		}
		return string.Empty;
	}
	#endregion

	#region 按钮
	private static void OnCloseClicked(object args)
	{
		AudioManager.PlaySecondLevelBtnAudio();
		Close();
	}

	private static void OnRankingClicked(object args)
	{
		AudioManager.PlaySecondLevelBtnAudio();
		listType = ListType.Ranking;
		ServerGetArenaRanking();
	}

	private static void OnReportClicked(object args)
	{
		AudioManager.PlaySecondLevelBtnAudio();
		listType = ListType.Report;
		ServerGetArenaReport();
	}

	private static void OnListCloseClicked(object args)
	{
		AudioManager.PlaySecondLevelBtnAudio();
		listType = ListType.None;
		rootTr.Find("List").gameObject.SetActive(false);
	}

	private static void OnRewardClicked(object args)
	{
		AudioManager.PlaySecondLevelBtnAudio();
		ServerGetArenaReward();
	}

	private static void OnBuyClicked(object args)
	{
		AudioManager.PlaySecondLevelBtnAudio();
		if (buyPrice > UserData.Instance.Gold)
		{
			TinyTip.Instance().SetTip("军费不足！");
			return;
		}
		AlertDialog.ShowDialog(OnBuyConfirm, null, "提示",
			string.Format("是否花费{0}军费购买一次挑战次数？", UtilString.FormatGreen(buyPrice.ToString())),
			new string[] { "确定", "取消" }, AlertDialog.Style.Pay);
	}

	private static void OnBuyConfirm(bool isSure, object args)
	{
		if (isSure)
		{
			ServerBuyArenaFight();
		}
	}

	/// <summary>
	/// args is the opponent's uid. The fight needs a fight left today and some soldiers.
	/// </summary>
	private static void OnFightClicked(object args)
	{
		AudioManager.PlaySecondLevelBtnAudio();
		if (leftFightCnt <= 0)
		{
			TinyTip.Instance().SetTip("今日挑战次数已用完，可购买挑战次数！");
			return;
		}
		if (SoldierUtil.soldierMap.Count == 0)
		{
			TinyTip.Instance().SetTip("您没有任何兵力，无法进行战斗！");
			return;
		}
		TcpRpc.ReqStartArena((string)args);
	}
	#endregion
}
