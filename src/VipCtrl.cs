using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The player's VIP level and the VIP panel, which shows the perks of each level (VipInfo) and how
/// much is charged. The level is sent by the server (InitVipData); 0 means no VIP.
/// </summary>
public class VipCtrl
{
	public static int vipLevel = 0;

	/// <summary>
	/// Amount charged so far, measured against VipInfo.GetRechargeAmount of the next level.
	/// </summary>
	public static int charge = 0;

	private static Transform rootTr = null;

	/// <summary>
	/// The level whose perks the panel shows; the prev/next buttons move it.
	/// </summary>
	private static int showLevel = 1;

	/// <summary>
	/// [{vip_level, charge}]; charge may be left out.
	/// </summary>
	public static void InitVipData(object json)
	{
		List<object> param = (List<object>)json;
		Dictionary<string, object> dic = (Dictionary<string, object>)param[0];
		vipLevel = UtilMath.GetJsonInt(dic["vip_level"]);
		if (dic.ContainsKey("charge"))
		{
			charge = UtilMath.GetJsonInt(dic["charge"]);
		}

		Transform vipLabelTr = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/InfoPanel/UserInfo/VIP");
		if (vipLabelTr)
		{
			vipLabelTr.GetComponent<UILabel>().text = string.Format("VIP: {0}", vipLevel);
		}
		if (rootTr)
		{
			UpdateUI();
		}
	}

	/// <summary>
	/// The callers hide the main panel first; Close shows it again.
	/// </summary>
	public static void Open()
	{
		if (!rootTr)
		{
			rootTr = UIManager.GetOrCreateUI(UIVip.ROOT_VIP_PATH, UIVip.NAME_VIP_PANEL, "UI/Panels/" + UIVip.NAME_VIP_PANEL);
			if (!rootTr)
			{
				UtilLog.LogError("no vip panel:" + UIVip.PATH_VIP_PANEL);
				return;
			}
		}
		rootTr.gameObject.SetActive(true);
		showLevel = GetNextLevel();
		UpdateUI();
	}

	public static void Close()
	{
		if (rootTr)
		{
			UIManager.DestoryUI(rootTr);
			rootTr = null;
		}
		MainInfo.JustActive();
	}

	/// <summary>
	/// The level to reach next, or the top level once it is reached.
	/// </summary>
	private static int GetNextLevel()
	{
		List<int> ids = VipInfo.GetVipIds();
		ids.Sort();
		foreach (int id in ids)
		{
			if (id > vipLevel)
			{
				return id;
			}
		}
		return ids[ids.Count - 1];
	}

	private static void UpdateUI()
	{
		UIManager.GetUITransform(UIVip.PATH_VIP_LEVEL).GetComponent<UILabel>().text = string.Format("VIP{0}", vipLevel);
		UIManager.GetUITransform(UIVip.PATH_VIP_CHARGE).GetComponent<UILabel>().text =
			string.Format("已充值{0}/{1}", charge, VipInfo.GetRechargeAmount(GetNextLevel()));

		UIManager.GetUITransform(UIVip.PATH_VIP_SHOW_LEVEL).GetComponent<UILabel>().text = string.Format("VIP{0}特权", showLevel);
		UITextList perks = UIManager.GetUITransform(UIVip.PATH_VIP_PERKS).GetComponent<UITextList>();
		perks.Clear();
		perks.Add(string.Format("累计充值{0}", VipInfo.GetRechargeAmount(showLevel)));
		perks.Add(string.Format("建造剩余{0}以内免费立即完成", UtilMath.FormatCdTime(VipInfo.GetFreeBuildTime(showLevel))));
		perks.Add(string.Format("训练剩余{0}以内免费立即完成", UtilMath.FormatCdTime(VipInfo.GetFreeTrainTime(showLevel))));
		perks.Add(string.Format("每日免费竞技场挑战{0}次", VipInfo.GetFreeArenaFightCnt(showLevel)));
		perks.Add(string.Format("每日免费抽奖{0}次", VipInfo.GetFreeLotteryCnt(showLevel)));
		perks.Add(string.Format("额外建筑工{0}个", VipInfo.GetFreeBuilderAmount(showLevel)));
		perks.Add(string.Format("资源产量增加{0}%", Mathf.RoundToInt(VipInfo.GetFreePopulationPercent(showLevel) * 100)));
	}

	private static void ShowLevel(int level)
	{
		if (!VipInfo.GetVipIds().Contains(level))
		{
			return;
		}
		showLevel = level;
		UpdateUI();
	}

	public static void OnCloseBtnClicked(UIEventSender evtSender)
	{
		AudioManager.PlaySecondLevelBtnAudio();
		Close();
	}

	public static void OnChargeBtnClicked(UIEventSender evtSender)
	{
		AudioManager.PlaySecondLevelBtnAudio();
		Close();
		CashShop.OpenArmyFeeShop();
	}

	public static void OnPrevBtnClicked(UIEventSender evtSender)
	{
		AudioManager.PlaySecondLevelBtnAudio();
		ShowLevel(showLevel - 1);
	}

	public static void OnNextBtnClicked(UIEventSender evtSender)
	{
		AudioManager.PlaySecondLevelBtnAudio();
		ShowLevel(showLevel + 1);
	}
}
