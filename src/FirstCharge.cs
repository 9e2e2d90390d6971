/*
 * Drives the first-charge offer: a status value decides whether the main screen shows the offer
 * button, and a reward list feeds the offer panel. InitStatus stores the status, requests the
 * reward list when the button should show, then updates the button; InitRewardList replaces the
 * stored list. Open builds or re-shows the panel and fills its action button and prize labels from
 * this shared static state. Close hides the panel and then destroys it through Clear, so each
 * later Open instantiates a fresh panel.
 */
using UnityEngine;
using System.Collections.Generic;

public class FirstCharge
{
    /// <summary>
    /// Status values: -1 is the value before any status arrives; 1 and 2 are the only values that
    /// show the button and give the action button a handler.
    /// </summary>
    private const int NOT_INTIED = -1;
    private const int NOT_CHARGE = 1;
    private const int NOT_PICK_REWARDS = 2;

    private static Transform rootTr = null;
    private static Transform funcsBtnTr = null;

    private static int status = NOT_INTIED;
    /// <summary>
    /// Each entry is itself a list of [string key, long amount]; GetCurAmount depends on that
    /// shape.
    /// </summary>
    private static List<object> rewardsInfo = new List<object>();

    public static void GetStatus()
    {
        TcpRpc.Call(2060, null);
    }

    public static void InitStatus(object json)
    {
        status = UtilMath.GetJsonInt(json);
        // The reward list is requested only when the button will show, so the panel's prize data
        // is loaded ahead of Open.
        if (CanFirstChargebtnShow() == true)
        {
            GetRewardList();
        }
        MainInfo.ActiveOrHiderFirstChargeBtn(CanFirstChargebtnShow());
    }

    public static bool CanFirstChargebtnShow()
    {
        return status == NOT_CHARGE || status == NOT_PICK_REWARDS;
    }

    public static void InitRewardList(object json)
    {
        // Replaces the whole list. A payload that is not a List<object> throws an
        // InvalidCastException here.
        rewardsInfo = (List<object>)json;
    }

    //单个的数据不变，list变
    private static int GetCurAmount(string key)
    {
        // Linear scan that returns the first entry whose key matches, or 0 when no entry does; for
        // example, with [["mine", 500L]] stored, GetGas returns 500 and GetFightCnt returns 0.
        List<object> cur = null;
        foreach (object obj in rewardsInfo)
        {
            cur = (List<object>) obj;
            if ((string) cur[0] == key)
            {
                // The amount is unboxed as long before narrowing, because a boxed long cannot be
                // unboxed directly to int.
                return (int)(long)cur[1];
            }
        }
        return 0;
    }

    private static int GetArmyFee()
    {
        return GetCurAmount("doubleGold");
    }

    private static int GetGas()
    {
        return GetCurAmount("mine");
    }

    private static int GetMineral()
    {
        return GetCurAmount("cash");
    }

    private static int GetFightCnt()
    {
        return GetCurAmount("arenaTimes");
    }

    private static int GetHelpCnt()
    {
        return GetCurAmount("yuanbingTimes");
    }

    private static void GetRewardList()
    {
        TcpRpc.Call(2061, null);
    }

    public static void Open()
    {
        MainInfo.JustUnActive();
        // UnityEngine.Object's bool conversion is false for a null reference and for a destroyed
        // object, so after Clear the panel is instantiated again.
        if (((UnityEngine.Object)rootTr) == false)
        {
            Init();
        }
        else
        {
            rootTr.gameObject.SetActive(true);
        }
        UpdateFunctionBtn();
        UpdatePrizeUI();
    }

    public static void Close()
    {
        // Expects the panel to exist. Clear then destroys it and resets both cached transforms.
        rootTr.gameObject.SetActive(false);
        Clear();
        MainInfo.JustActive();
    }

    public static void Clear()
    {
        funcsBtnTr = null;
        if ((UnityEngine.Object)rootTr)
        {
            UIManager.DestoryUI(rootTr);
            rootTr = null;
        }
    }

    private static void Init()
    {
        string panelName = UIFirstCharge.NAME_FIRST_CHARGE_PANEL;
        string panelPrefabPath = "UI/Panels/FirstChargePanel";
        // The panel is created under the stretch panel with the name NAME_FIRST_CHARGE_PANEL, so
        // the PATH_ constants in UIFirstCharge resolve to its children.
        rootTr = UIManager.InstantiateToParent(panelPrefabPath, "/UIRoot/Camera/Stretch/StretchPanel", panelName);
        funcsBtnTr = UIManager.GetUITransform(UIFirstCharge.PATH_FIRST_CHARGE_FUNCS_BTN);
    }

    private static void UpdateFunctionBtn()
    {
        // funcsBtnTr is looked up in Init, so this does nothing when that lookup found no button.
        if(!funcsBtnTr) { return; }
        string funcsBtnPath = UtilUnity.GetFullPath(funcsBtnTr);
        UILabel label = funcsBtnTr.Find("Label").GetComponent<UILabel>();
        // For any status other than 1 or 2, no click handler is registered and the label keeps its
        // prefab text.
        switch (status)
        {
            case NOT_CHARGE:
                UIEventManager.RegisterClickEvent(funcsBtnPath, GoToCashShop, null, -1);
                label.text = "立即充值";
                break;
            case NOT_PICK_REWARDS:
                UIEventManager.RegisterClickEvent(funcsBtnPath, PickRewards, null, -1);
                label.text = "领取奖励";
                break;
            default: break;
        }
    }

    private static void GoToCashShop(object args)
    {
        AudioManager.PlaySecondLevelBtnAudio();
        // The panel is closed before leaving, so the main screen is reactivated before the cash
        // shop opens.
        Close();
        CashShop.OpenArmyFeeShop();
    }

    private static void PickRewards(object args)
    {
        AudioManager.PlaySecondLevelBtnAudio();
        Close();
        // Closing first means the panel is destroyed whatever comes back from the request.
        TcpRpc.Call(2062, null);
    }

    private static void UpdatePrizeUI()
    {
        Transform prizeListTr = UIManager.GetUITransform(UIFirstCharge.PATH_FIRST_CHARGE_PRIZE_ROOT);
        if (!prizeListTr)
        {
            return;
        }

        int armyFee = GetArmyFee();
        int mineral = GetMineral();
        // Amounts of zero or less, including keys missing from the list, show an empty label
        // instead of "0"; for example, a gas amount of 0 leaves Gas/Num blank.
        prizeListTr.Find("Mineral/Num").GetComponent<UILabel>().text = mineral > 0 ? mineral.ToString() : string.Empty;
        int gas = GetGas();
        prizeListTr.Find("Gas/Num").GetComponent<UILabel>().text = gas > 0 ? gas.ToString() : string.Empty;
        int fightCnt = GetFightCnt();
        prizeListTr.Find("FightCnt/Num").GetComponent<UILabel>().text = fightCnt > 0 ? fightCnt.ToString() : string.Empty;
        int helpCnt = GetHelpCnt();
        prizeListTr.Find("HelpCnt/Num").GetComponent<UILabel>().text = helpCnt > 0 ? helpCnt.ToString() : string.Empty;
    }

    public static void OnCloseBtnClicked(UIEventSender evt)
    {
        AudioManager.PlaySecondLevelBtnAudio();
        Close();
    }
}
