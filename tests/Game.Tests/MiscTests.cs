using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// Missions, daily tasks, login activities, the seven-day event, notices, first charge, the shops and payment, VIP,
/// settings, strategy, local notifications, server tips and sound (jobs J42-J55), then the rules they rest on.
/// </summary>
public class MiscTests : GameTest, IDisposable
{
	public MiscTests()
	{
		UIEventManager.ClearAll();
		AlertDialog.Clear();
		TaskCtrl.Clear();
		LoginActivity.activityBeans.Clear();
		LoginReward.ClearData();
	}

	public void Dispose()
	{
		if (BaseMissionGuide.Instance != null)
			BaseMissionGuide.Instance.Stop();
	}

	/// <summary>The object at a UI path such as "/UIRoot/Camera/A", made with its parents where they are missing.</summary>
	static GameObject Ui(string path)
	{
		string[] names = path.TrimStart('/').Split('/');
		GameObject go = GameObject.Find("/" + names[0]) ?? new GameObject(names[0]);
		for (int i = 1; i < names.Length; i++)
		{
			Transform child = go.transform.Find(names[i]);
			if (child == null)
			{
				child = new GameObject(names[i]).transform;
				child.parent = go.transform;
			}
			go = child.gameObject;
		}
		return go;
	}

	static T Ui<T>(string path) where T : Component
	{
		GameObject go = Ui(path);
		return go.GetComponent<T>() ?? go.AddComponent<T>();
	}

	/// <summary>A button the UI event tables know by its path, clicked as NGUI delivers it.</summary>
	static void Click(string path)
	{
		UICamera.Notify(Ui<UIEventSender>(path).gameObject, "OnClick", null);
	}

	static object Static(Type type, string field)
	{
		return type.GetField(field, BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
	}

	static List<object> L(params object[] items)
	{
		return new List<object>(items);
	}

	static Dictionary<string, object> D(params object[] pairs)
	{
		Dictionary<string, object> d = new Dictionary<string, object>();
		for (int i = 0; i < pairs.Length; i += 2)
			d[(string)pairs[i]] = pairs[i + 1];
		return d;
	}

	const string Stretch = "/UIRoot/Camera/Stretch/StretchPanel";
	const string Alert = "/TopUIRoot/Camera/Stretch/StretchPanel/AlertDialog";

	const string NoticeStretch = "/NoticeUIRoot/Camera/Stretch/StretchPanel";

	/// <summary>An activity of the login-activity list (1026), open from the start of time to far ahead.</summary>
	static Dictionary<string, object> Activity(Dictionary<string, object> data, long status = 0)
	{
		return D("sort", 1L, "status", status, "destroy_time", 0L, "start_time", 0L, "create_time", 0L, "end_time", 2000000000L,
			"top", 0L, "name", "活动", "desc", "", "channel_type", L(), "member", L(), "data", data);
	}

	/// <summary>sign_day of the sign-in activity: every day of a month, the given ones signed.</summary>
	static Dictionary<string, object> SignDays(params int[] signed)
	{
		Dictionary<string, object> days = new Dictionary<string, object>();
		for (int day = 1; day <= 31; day++)
			days[day.ToString()] = Array.IndexOf(signed, day) >= 0 ? 1L : 0L;
		return days;
	}

	/// <summary>The shared dialog's objects, which AlertDialog looks up by path; returns its message label.</summary>
	static UILabel Dialog()
	{
		Ui<UIPanel>(Alert);
		Ui<UISprite>(Alert + "/bg");
		Ui<UISprite>(Alert + "/Main/Sprite");
		Ui<UILabel>(Alert + "/Main/Content/Title");
		Ui<UILabel>(Alert + "/Main/Content/BtSure/Label");
		Ui<UILabel>(Alert + "/Main/Content/BtCancel/Label");
		return Ui<UILabel>(Alert + "/Main/Content/Msg");
	}

	// J42
	[Fact]
	public void MissionsComeFromTheServerTheRewardIsPickedOnceAndTheGuideFramesTheButton()
	{
		GameObject playerInfo = Ui(Stretch + "/InfoPanel/PlayerInfoBtn");
		playerInfo.AddComponent<BoxCollider>().size = new Vector3(80, 60, 0);
		Ui<UIPanel>(Stretch + "/GuideIndicator");
		Ui<UISprite>(Stretch + "/GuideIndicator/Bg");
		using (Wire wire = new Wire())
		{
			MissionCtrl missions = new GameObject("MissionCtrl").AddComponent<MissionCtrl>();
			Assert.Equal(L(2005L, null), wire.NextRequest());

			Reply(RpcDispatch.RPC_CLIENT_GET_ACTIVE_MISSION, L(L("1010", 0L), L("1001", 1L)));
			List<TaskEntity> list = (List<TaskEntity>)Static(typeof(TaskCtrl), "allGuideData");
			Assert.Equal(new[] { "修改昵称", "建造兵营" }, list.ConvertAll(t => t.Name));
			Assert.Equal(TaskEntity.MissionState.Finished, list[1].State);

			// "领取奖励" twice in a row: one request.
			missions.PickReward("1001");
			missions.PickReward("1001");
			Assert.Equal(L(2007L, L("1001")), wire.NextRequest());
			Reply(RpcDispatch.RPC_CLIENT_DELETE_MISSION, "1001");
			Assert.Equal(new[] { "1010" }, list.ConvertAll(t => t.MissionId));

			// "指引我" on the nickname mission frames the player-info button.
			missions.StartGuide("1010");
			Frames(1);
			Assert.IsType<BuildUiGuide>(BaseMissionGuide.Instance);
			Assert.Same(playerInfo.transform, BaseMissionGuide.Instance.WaitingTransformToBeClicked);
			Assert.Same(playerInfo.transform, GuideUtil.guide2D.parent);
			Assert.Equal(80, GuideUtil.guide2D.Find("Bg").GetComponent<UISprite>().width);
			Assert.Empty(wire.All());
		}
	}

	// J43
	[Fact]
	public void DailyTasksAreFetchedCountedRefreshedAndTheSixthPickAsksForArmyFee()
	{
		UILabel dialog = Dialog();
		Ui<Camera>("/UIRoot/Camera");
		string daily = Stretch + "/TaskPanel/MidPart/Daily";
		Ui<UIDraggableCamera>(daily + "/DetailContent/ScrollCamera").gameObject.AddComponent<UIViewport>();
		GameObject loading = Ui(daily + "/DetailContent/Loading");
		UILabel remains = Ui<UILabel>(daily + "/Head/Remains");
		Ui<UILabel>(daily + "/Head/Countdown");
		Ui<UIEventSender>(daily + "/Head/UpdateBtn");
		// A row as the task list holds it.
		string row = daily + "/DetailContent/ScrollParent/Daily Task Item 1";
		foreach (string label in new[] { "Name", "Desc", "Prize/ArmyFee", "Prize/Exp", "Prize/Mineral", "Prize/Gas", "Progress/Label" })
			Ui<UILabel>(row + "/" + label);
		Ui<UISlider>(row + "/Progress");
		Ui(row + "/Stars/Star");
		Ui<UIEventSender>(row + "/GuideBtn");
		Ui<UIEventSender>(row + "/PickBtn");
		using (Wire wire = new Wire())
		{
			new GameObject("MissionCtrl").AddComponent<MissionCtrl>();
			wire.NextRequest();
			// The Daily tab adds the task list to its node.
			Ui(daily).AddComponent<DailyTask>();
			Assert.Equal(L(2030L, null), wire.NextRequest());
			Assert.True(loading.activeSelf);

			Reply(RpcDispatch.RPC_CLIENT_DAILY_MISSION_MISSION_LIST, D("finishCnt", 3L, "refreshTime", 1003600L, "refreshCnt", 0L,
				"missions", L(L("3002", 0L), L("3001", 1L))));
			Reply(RpcDispatch.RPC_CLIENT_DAILY_MISSION_DELETE_MISSION, "3003");
			Assert.Equal("今天还可以完成[00FF00]1/5[-]次日常任务", remains.text);

			// The first refresh is free.
			Click(daily + "/Head/UpdateBtn");
			Assert.Equal(L(2034L, null), wire.NextRequest());

			DailyTaskItem item = Ui(row).AddComponent<DailyTaskItem>();
			item.ApplyData(new DailyTaskEntityItem("3001", TaskEntity.MissionState.Finished));
			Assert.Equal("收集水晶", Ui<UILabel>(row + "/Name").text);
			Assert.True(Ui(row + "/PickBtn").activeSelf);
			Click(row + "/PickBtn");
			Assert.Equal(L(2032L, L("3001")), wire.NextRequest());

			// Five done today: the sixth pick costs 8 army fee, asked first.
			Reply(RpcDispatch.RPC_CLIENT_DAILY_MISSION_DELETE_MISSION, "3001");
			Assert.Equal(5, DailyTask.Instance.Finished);
			item.ApplyData(new DailyTaskEntityItem("3002", TaskEntity.MissionState.Finished));
			Click(row + "/PickBtn");
			Assert.Equal("是否花费[00FF00]8军费[-]完成额外任务", dialog.text);
			Assert.Empty(wire.All());
			Click(Alert + "/Main/Content/BtSure");
			Assert.Equal(L(2032L, L("3002")), wire.NextRequest());
		}
	}

	// J44
	[Fact]
	public void LoginActivitiesCountTheirBadgesDrawTheRewardAndRedeemACode()
	{
		UILabel dialog = Dialog();
		string grid = Stretch + "/LoginActivityPanel/Grid";
		Ui<UIPlayTween>(Stretch + "/LoginActivityPanel");
		NewCountItem total = Ui<NewCountItem>(Stretch + "/InfoPanel/HuodongBtn/NewCount");
		NewCountItem rewardBadge = Ui<NewCountItem>(grid + "/LoginRewardBt/NewCount");
		NewCountItem signBadge = Ui<NewCountItem>(grid + "/LoginSignedBt/NewCount");
		GameObject notice = Ui(NoticeStretch + "/NoticePanel");
		Ui<UITextList>(NoticeStretch + "/NoticePanel/Content");
		notice.SetActive(false);
		UILabel draws = Ui<UILabel>(NoticeStretch + "/LoginReward/CNT");
		UIButton draw = Ui<UIButton>(NoticeStretch + "/LoginReward/RewardBt");
		Ui<UIEventSender>(NoticeStretch + "/LoginReward/BaoCang/GetItBt");
		Ui(NoticeStretch + "/LoginReward").SetActive(false);
		UIInput code = Ui<UIInput>(Stretch + "/LoginCDKReward/CdkInput");
		using (Wire wire = new Wire())
		{
			LoginActivity.GetLoginInfoData();
			Assert.Equal(L(1045L, L()), wire.NextRequest());
			Reply(RpcDispatch.RPC_CLIENT_LOGIN_ACTIVITY_INFO, L(D(
				"1", Activity(D("status", 0L, "cnt", 2L, "reward_id", 1L)),
				"2", Activity(D("sign_day", SignDays())),
				"3", Activity(D("status", 0L)))));
			Assert.Equal(2, rewardBadge.Amount);
			Assert.Equal(1, signBadge.Amount);
			Assert.Equal(3, total.Amount);
			// The first reward news after login opens the notices, once.
			Assert.True(notice.activeSelf);
			notice.SetActive(false);

			// The activity panel (HUD 活动) is up; its login-reward tab opens the draw.
			LoginActivity.Active(true);
			Click(grid + "/LoginRewardBt");
			Assert.True(draws.gameObject.activeInHierarchy);
			Assert.Equal("今日剩余可抽奖次数:2", draws.text);
			Click(NoticeStretch + "/LoginReward/RewardBt");
			Assert.False(draw.isEnabled);
			Assert.Equal(L(1042L, L()), wire.NextRequest());
			Reply(RpcDispatch.RPC_CLIENT_LOGIN_REWARD_INFO, L(1L, D("status", 1L, "cnt", 1L, "reward_id", 1L)));
			Assert.Equal(1, rewardBadge.Amount);
			Click(NoticeStretch + "/LoginReward/BaoCang/GetItBt");
			Assert.Equal(L(1043L, L()), wire.NextRequest());
			Assert.False(notice.activeSelf);

			// CDK tab: an empty code is refused at once, a typed one goes to the server.
			Click(grid + "/LoginCDKBt");
			Click(Stretch + "/LoginCDKReward/RewardBt");
			Assert.Equal("[ff0000]激活码不能为空[-]", dialog.text);
			code.value = "GIFT2024";
			Click(Stretch + "/LoginCDKReward/RewardBt");
			Assert.Equal(L(1048L, L("GIFT2024")), wire.NextRequest());
			Reply(RpcDispatch.RPC_CLIENT_REWAED_CDK, L(D("msg", "兑换成功：军费x100")));
			Assert.Equal("兑换成功：军费x100", dialog.text);
		}
	}
}
