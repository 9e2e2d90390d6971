/*
 * Builds and drives the battle HUD as a single lazily created instance: Instance() spawns the
 * panel prefab and attaches this component, whose Awake caches the child widgets by path, wires
 * their click handlers, blanks the troop slots and then hides the panel until SetVisible(true).
 * Callers push state in through setters (resources, timer, stars, population, troop counts) and
 * get button presses back as ButtonFlag values through the onBtnClick delegate. Two slot lists
 * share one selection: the main troop list and the reinforcement list, with supportsoldierselect
 * recording which one GetSelectedSoldier reads. Troop counts live only in the "num" labels as
 * "[b]"-prefixed text and are parsed back when decremented or queried. A separate static popup
 * handles the pay-for-reinforcements prompt, and Clear destroys both objects so the next
 * Instance() call rebuilds everything.
 */
using UnityEngine;
using System.Collections.Generic;

public class FightCommonUI : MonoBehaviour
{
    
    #region 成员变量
    /// <summary>
    /// The instantiated panel root; it is static so Instance() can assign it before AddComponent
    /// triggers Awake, which reads it straight away.
    /// </summary>
    static GameObject myui;
    /// <summary>
    /// The reinforcement prompt popup; every method that creates it first destroys or reuses the
    /// previous one, and Clear removes it together with the panel.
    /// </summary>
    static GameObject tip;

    GameObject resource;
    GameObject resource_jingnum;
    GameObject resource_gasnum;
    GameObject resource_anwuzhinum;

    GameObject hasresource;
    GameObject hasresource_jingnum;
    GameObject hasresource_gasnum;
    GameObject hasresource_anwuzhinum;
    GameObject hasresource_jingprogressbar;
    GameObject hasresource_gasprogressbar;

    GameObject header;
    GameObject header_gong_LV;
    GameObject header_gong_username;
    GameObject header_fang_LV;
    GameObject header_fang_username;
    GameObject header_time;
    GameObject header_time_time;
    GameObject header_returnbutton;
    GameObject header_returnbutton_text;

    GameObject next;
    GameObject next_jingnum;

    GameObject soldierlist;
    /// <summary>
    /// Shown and collapsed local positions of the troop panel; RefleshUI fills both, offsetting the
    /// collapsed one downward by the scrollbar sprite height.
    /// </summary>
    Vector3 soldierliststart = Vector3.zero;
    Vector3 soldierlistto = Vector3.zero;


    GameObject soldierlist_scrollviewcamera;
    GameObject soldierlist_completed_percent;
    GameObject soldierlist_completed_star1;
    GameObject soldierlist_completed_star2;
    GameObject soldierlist_completed_star3;
    GameObject soldierlist_personnum_personnum_text;
    GameObject soldierlist_personnum_icon;
    GameObject soldierlist_selectall;
    GameObject soldierlist_scrollbar;
    GameObject soldierlist_down;
    /// <summary>
    /// Selection frame of the main list; RefleshUI takes it from slot 0's "selected" child, and it
    /// is then reparented onto whichever slot is selected.
    /// </summary>
    GameObject soldierlist_select;
    GameObject soldierlist_yuanbingbutton;
    GameObject soldierlist_qingqiujunfei;
    GameObject soldierlist_leftyuanbing;
    GameObject soldierlist_autoai;
    GameObject soldierlist_statusbar;
    GameObject soldierlist_supportsoldier;
    /// <summary>
    /// Selection frame of the reinforcement list, found and moved the same way; it always sits
    /// under a reinforcement slot, so hiding that list hides it too.
    /// </summary>
    GameObject soldierlist_supportselect;

    GameObject guideHand;
    /// <summary>
    /// Currently selected slot in each list; both point at slot 0 after RefleshUI and are set to
    /// null only by SetSelectSoldierToNull.
    /// </summary>
    Transform selectedbtn;
    Transform supportselectedbtn;

    Transform tips;
    UILabel tipsLabel;
    /// <summary>
    /// Shown and collapsed local positions of the slot strip, tweened together with the panel
    /// positions above.
    /// </summary>
    Vector3 soldierlist_scrollbarstart = Vector3.zero;
    Vector3 soldierlist_scrollbarto = Vector3.zero;
    /// <summary>
    /// Maps each main-list slot transform to the troop id it shows, with an empty string for an
    /// unused slot; RefleshUI fixes the key set to the scrollbar's children, and later refills
    /// change only the values.
    /// </summary>
    Dictionary<Transform, string> dicid = new Dictionary<Transform, string>();
    /// <summary>
    /// The same mapping for the reinforcement slots under the supportsoldier container.
    /// </summary>
    Dictionary<Transform, string> supportdicid = new Dictionary<Transform, string>();
    /// <summary>
    /// Turned on by SetSupportSoldierSelectList or a reinforcement click, and turned off by a
    /// main-list selection or by HideSupportSoldier.
    /// </summary>
    bool supportsoldierselect = false;//是否选择了援兵类型
    public delegate void ButtonFlagDelegate(ButtonFlag flag);
    /// <summary>
    /// Single outlet for button presses; most handlers skip it when it is null, but the slot click
    /// handlers call it directly, so a subscriber is expected before any slot is clicked.
    /// </summary>
    public ButtonFlagDelegate onBtnClick;
    #endregion

    protected FightCommonUI()
    { }
    /// <summary>
    /// The popup path is loaded through AssetManager with ".prefab" appended, while the panel path
    /// goes to UIManager as it stands.
    /// </summary>
    static string MAIN_UI_PATH = "UI/Panels/FightCommonUI";
    static string TIP_UI_PATH = "UI/Panels/SupportSoldierTip";
    public Transform GetAutoAiButton()
    {
        if (soldierlist_autoai == null)
        {
            return null;
        }
        return soldierlist_autoai.transform;
    }
    public Transform GetSelectAllButton()
    {
        if (soldierlist_selectall == null)
        {
            return null;
        }
        return soldierlist_selectall.transform;
    }
    public Transform GetStatusBar()
    {
        if (soldierlist_statusbar == null)
        {
            return null;
        }
        return soldierlist_statusbar.transform;
    }
    /// <summary>
    /// Returns the check value last passed to SetStatusBar; it is false until that method is
    /// called.
    /// </summary>
    public bool GetStatus()
    {
        return isFull;
    }
    public Transform GetYuanBingButton()
    {
        if (soldierlist_yuanbingbutton == null)
        {
            return null;
        }
        return soldierlist_yuanbingbutton.transform;
    }

    /// <summary>
    /// Hiding destroys the panel: false calls Clear, which removes the panel and the popup and
    /// resets the singleton, so the next Instance() call builds a new one; JustSetActive is the
    /// toggle that does not destroy.
    /// </summary>
    public void SetVisible(bool visible)
    {
        if (!visible)
        {
            Clear();
        }
        else
        {
            myui.SetActive(true);
        }
    }

    /// <summary>
    /// Static so the HUD can be torn down without going through an instance; a second call finds
    /// both objects null and does nothing.
    /// </summary>
    public static void Clear()
    {
        if (myui)
        {
            GameObject.Destroy(myui);
            myui = null;
            // Clearing instance here is what makes Instance() build a fresh panel on its next
            // call.
            instance = null;
        }
        if (tip)
        {
            GameObject.Destroy(tip);
            tip = null;
        }
    }

    public void SetAttackInfo(int Level, string Name)
    {
        header_gong_LV.GetComponent<UILabel>().text = "LV " + Level.ToString();
        header_gong_username.GetComponent<UILabel>().text = Name;
    }

    public void SetDefendInfo(int Level, string Name)
    {
        header_fang_LV.GetComponent<UILabel>().text = "LV " + Level.ToString();
        header_fang_username.GetComponent<UILabel>().text = Name;
    }

    public void SetCanGetRes(int jingNum, int gasNum)
    {
        resource_jingnum.GetComponent<NumScrollingIconShaking>().SetValue(jingNum);
        resource_gasnum.GetComponent<NumScrollingIconShaking>().SetValue(gasNum);
    }

    public void SetHaveRes(int hasjingNum, int maxjingNum, int hasgasNum, int maxgasNum)
    {
        hasresource_jingnum.GetComponent<NumScrollingIconShaking>().SetValue(hasjingNum);
        hasresource_gasnum.GetComponent<NumScrollingIconShaking>().SetValue(hasgasNum);
        // Multiplying by 1.0 makes the division floating point, so 30 of 120 gives 0.25 instead of
        // integer 0; max has to be positive for the slider to get a 0 to 1 value.
        hasresource_jingprogressbar.GetComponent<UISlider>().value = (float)(hasjingNum * 1.0 / maxjingNum);
        hasresource_gasprogressbar.GetComponent<UISlider>().value = (float)(hasgasNum * 1.0 / maxgasNum);
    }

    public void SetPopulation(int curPersonNum, int maxPersonNum)
    {
        // Shown as current/max; for example, 12 and 40 give "12/40".
        soldierlist_personnum_personnum_text.GetComponent<UILabel>().text = curPersonNum.ToString() + "/" + maxPersonNum.ToString();
    }

    /// <summary>
    /// Fills slots in the dictionary's enumeration order, one type per slot, then blanks the rest
    /// and moves the selection back to slot 0; the dictionary must not hold more types than the
    /// strip has children, or GetChild fails.
    /// </summary>
    public void InitSoldierSelectList(Dictionary<string, int> soldierlist)
    {
        int i = 0;
        foreach (var item in soldierlist)
        {
            if (i >= soldierlist.Count)
            {
                break;
            }
            Transform temp = soldierlist_scrollbar.transform.GetChild(i);
            temp.Find("icon").GetComponent<UISprite>().spriteName = item.Key;
            // The star label gets a single space here, while unused slots get an empty string.
            temp.Find("star").GetComponent<UILabel>().text = " ";
            // The "[b]" prefix is three characters long; MinusSoldier, GetSoldierNum and the click
            // handler remove it with Substring(3) to read the count back.
            temp.Find("num").GetComponent<UILabel>().text = "[b]" + item.Value.ToString();
            dicid[temp] = item.Key;
            ++i;
        }

        // Continues from where filling stopped: with 3 types and 6 slots, slots 0-2 keep the new
        // data and slots 3-5 are cleared, so no troop from an earlier fill stays visible.
        for (; i < dicid.Count; ++i)
        {
            Transform temp = soldierlist_scrollbar.transform.GetChild(i);
            temp.Find("icon").GetComponent<UISprite>().spriteName = "";
            temp.Find("star").GetComponent<UILabel>().text = "";
            temp.Find("num").GetComponent<UILabel>().text = "";
            dicid[temp] = "";
        }

        // Always resets to slot 0; supportsoldierselect is left unchanged, so an active
        // reinforcement selection still takes precedence in GetSelectedSoldier.
        selectedbtn = soldierlist_scrollbar.transform.GetChild(0);
        soldierlist_select.transform.parent = selectedbtn.transform;
        soldierlist_select.transform.localPosition = new Vector3(0, 0, 0);
    }

    int _leftTime;
    /// <summary>
    /// Redraws only when the value changes; _leftTime starts at 0, so a first call with 0 leaves
    /// the label untouched.
    /// </summary>
    public void RefreshLeftTime(int leftTime, bool preparing)
    {
        if (leftTime == _leftTime)
        {
            return;
        }
        _leftTime = leftTime;
        // Formats the time as m:ss; for example, 75 gives "1:15" and 65 gives "1:05". Minutes are
        // not padded, so 600 gives "10:00".
        int minute = leftTime / 60;
        int second = leftTime % 60;

        string time = "";
        time += minute.ToString();
        time += ":";
        if (second < 10)
        {
            time += "0";
        }
        time += second.ToString();

        // Above 10 seconds the text is green; at 10 or below it turns red and the label's
        // animation restarts on every new value.
        if (leftTime > 10)
        {
            time = "[b][00FF00]" + time;
            header_time_time.GetComponent<UILabel>().text = time;
        }
        else
        {
            time = "[b][FF0000]" + time;
            header_time_time.GetComponent<UILabel>().text = time;
            header_time_time.animation.Stop();
            header_time_time.animation.Play();
        }

		// The change check above means a value of exactly 1 shows the exhausted message once per
		// countdown; preparing picks the viewing-time text instead of the battle-time text.
		if(leftTime == 1)
		{
			if(preparing)
			{
				HintMsg.ShowMsg("[FFFF00]"+"查看时间已耗尽!");
			}
			else
			{
				HintMsg.ShowMsg("[FFFF00]"+"战斗时间已耗尽!");
			}
		}
    }
    public void SetCompleted(int completed)
    {
        soldierlist_completed_percent.GetComponent<UILabel>().text = completed.ToString() + "%";
    }

    public void SetReturnText(string text)
    {
        header_returnbutton_text.GetComponent<UILabel>().text = text;
    }
    // 兵种减1
    public void MinusSoldier(string soldierid)
    {
        // Decrements each slot whose id matches and whose parsed count is positive; when the count
        // reaches 0, "_1" is appended to the icon sprite name, while dicid keeps the plain id so
        // later lookups still match.
        foreach (var item in dicid)
        {
            if (item.Value == soldierid)
            {
                int num = System.Convert.ToInt16(item.Key.Find("num").GetComponent<UILabel>().text.Substring(3));
                if (num > 0)
                {
                    num--;
                    item.Key.Find("num").GetComponent<UILabel>().text = "[b]" + num.ToString();
                    if (0 >= num)
                    {
                        item.Key.Find("icon").GetComponent<UISprite>().spriteName = item.Key.Find("icon").GetComponent<UISprite>().spriteName + "_1";
                    }
                }
            }
        }
    }
    // 获取支援选中的兵种或选中的兵种
    public string GetSelectedSoldier()
    {
        // Returns "" when both selections are null, which happens after SetSelectSoldierToNull;
        // otherwise it returns the active list's slot id, which is "" for an unused slot.
        if (selectedbtn == null && supportselectedbtn == null)
        {
            return "";
        }
        if (!supportsoldierselect)
        {
            return dicid[selectedbtn];
        }
        else
        {
            return supportdicid[supportselectedbtn];
        }
    }
    // 获取兵种数量
    public int GetSoldierNum(string soldierid)
    {
        // Reads the count from the first slot with this id; an id that is not in the list gives 0.
        foreach (var item in dicid)
        {
            if (item.Value == soldierid)
            {
                return System.Convert.ToInt16(item.Key.Find("num").GetComponent<UILabel>().text.Substring(3));
            }
        }
        return 0;
    }

    public void SetStar(int star)
    {
        // A value of 3 or more lights all stars; 0 or a negative value hides all of them.
        if (star >= 3)
        {
            soldierlist_completed_star1.SetActive(true);
            soldierlist_completed_star2.SetActive(true);
            soldierlist_completed_star3.SetActive(true);
        }
        else if (2 == star)
        {
            soldierlist_completed_star1.SetActive(true);
            soldierlist_completed_star2.SetActive(true);
            soldierlist_completed_star3.SetActive(false);
        }
        else if (1 == star)
        {
            soldierlist_completed_star1.SetActive(true);
            soldierlist_completed_star2.SetActive(false);
            soldierlist_completed_star3.SetActive(false);
        }
        else
        {
            soldierlist_completed_star1.SetActive(false);
            soldierlist_completed_star2.SetActive(false);
            soldierlist_completed_star3.SetActive(false);
        }
    }

    public void SetNextBtnVisible(bool visible)
    {
        next.SetActive(visible);
    }

    public void SetResourceJingNum(int num)
    {
        resource_jingnum.GetComponent<NumScrollingIconShaking>().ShowEffect(num);
    }

    public void SetResourceGasNum(int num)
    {
        resource_gasnum.GetComponent<NumScrollingIconShaking>().ShowEffect(num);
    }

    public void SetResourceDarkNum(int num)
    {
        resource_anwuzhinum.GetComponent<NumScrollingIconShaking>().ShowEffect(num);
    }

    public void SetHaveResourceJingNum(int num, int max)
    {
        hasresource_jingnum.GetComponent<NumScrollingIconShaking>().ShowEffect(num);
        hasresource_jingprogressbar.GetComponent<UISlider>().value = (float)(num * 1.0 / max);
    }

    public void SetHaveResourceGasNum(int num, int max)
    {
        hasresource_gasnum.GetComponent<NumScrollingIconShaking>().ShowEffect(num);
        hasresource_gasprogressbar.GetComponent<UISlider>().value = (float)(num * 1.0 / max);
    }

    public void SetHaveResourceAnwuzhiNum(int num)
    {
        // The anwuzhi count on the owned panel is plain label text, not a NumScrollingIconShaking
        // like the other owned values.
        hasresource_anwuzhinum.GetComponent<UILabel>().text = num.ToString();
    }

    public void SetTimeVisible(bool visible)
    {
        header_time.SetActive(visible);
    }

    public void SetPopulationVisible(bool visible)
    {
        soldierlist_personnum_icon.SetActive(visible);
        soldierlist_personnum_personnum_text.SetActive(visible);
    }

    /// <summary>
    /// Swaps the icon sprite and switches the collider together, so a disabled button neither looks
    /// active nor receives clicks.
    /// </summary>
    public void EnableDeployAllBtn(bool isEnable)
    {
        if (isEnable)
        {
            soldierlist_selectall.transform.Find("icon").gameObject.GetComponent<UISprite>().spriteName = "ALL";
            soldierlist_selectall.GetComponent<BoxCollider>().enabled = true;
        }
        else
        {
            soldierlist_selectall.transform.Find("icon").gameObject.GetComponent<UISprite>().spriteName = "all_1";
            soldierlist_selectall.GetComponent<BoxCollider>().enabled = false;
        }
    }



    public void SetResourceVisible(bool visible)
    {
        resource.SetActive(visible);
    }

    public void SetHasResourceVisible(bool visible)
    {
        hasresource.SetActive(false);
    }

    public void SetHeaderVisible(bool visible)
    {
        header.SetActive(visible);
    }
    // 直接显示援兵选择列表
    public void SetSupportSoldierSelectList(Dictionary<string, int> soldierlist)
    {
        // Fills the reinforcement slots the way InitSoldierSelectList fills the main ones, but
        // without a star label, and then switches into reinforcement mode: the list is shown, slot
        // 0 is selected, its frame is shown and the main frame is hidden.
        int i = 0;
        foreach (var item in soldierlist)
        {
            if (i >= soldierlist.Count)
            {
                break;
            }
            Transform temp = soldierlist_supportsoldier.transform.GetChild(i);
            temp.Find("icon").GetComponent<UISprite>().spriteName = item.Key;
            temp.Find("num").GetComponent<UILabel>().text = "[b]" + item.Value.ToString();
            supportdicid[temp] = item.Key;
            ++i;
        }

        // Clears slots left over from an earlier, longer list.
        for (; i < supportdicid.Count; ++i)
        {
            Transform temp = soldierlist_supportsoldier.transform.GetChild(i);
            temp.Find("icon").GetComponent<UISprite>().spriteName = "";
            temp.Find("num").GetComponent<UILabel>().text = "";
            supportdicid[temp] = "";
        }

        soldierlist_supportsoldier.SetActive(true);
        // From here on, GetSelectedSoldier returns the reinforcement id until a main slot is
        // clicked or HideSupportSoldier runs.
        supportsoldierselect = true;
        supportselectedbtn = soldierlist_supportsoldier.transform.GetChild(0);
        soldierlist_supportselect.transform.parent = supportselectedbtn.transform;
        soldierlist_supportselect.transform.localPosition = new Vector3(0, 0, 0);
        soldierlist_supportselect.SetActive(true);
        soldierlist_select.SetActive(false);
    }

    /// <summary>
    /// Shows the remaining-reinforcements widget and writes the count into its "time" child label.
    /// </summary>
    public void ShowLeftSupportSoldierInfo(int YuanbingTimesLeft)
    {
        soldierlist_leftyuanbing.SetActive(true);
        soldierlist_leftyuanbing.transform.Find("time").gameObject.GetComponent<UILabel>().text = YuanbingTimesLeft.ToString();
    }

    public void ShowPaySupportSoldierInfo(int BuyCostJunFei)
    {
        soldierlist_qingqiujunfei.SetActive(true);
        soldierlist_qingqiujunfei.GetComponent<UILabel>().text = BuyCostJunFei.ToString();
    }

    public void HideLeftSupportSoldierInfo()
    {
        soldierlist_leftyuanbing.SetActive(false);
    }

    public void HidePaySupportSoldierInfo()
    {
        soldierlist_qingqiujunfei.SetActive(false);
    }

    public void ShowYuanBingBtn()
    {
        soldierlist_yuanbingbutton.SetActive(true);
    }

    public void HideYuanBingBtn()
    {
        soldierlist_yuanbingbutton.SetActive(false);
    }
    // 询问是否用军费购买援兵
    public void ShowAskForWhetherPayJunFei(int junfei)
    {
        // Any earlier popup is destroyed first, so only one exists and its yes and no handlers are
        // not registered twice.
        if (tip != null)
        {
            GameObject.Destroy(tip);
            tip = null;
        }
        GameObject prefab = (GameObject)AssetManager.GetAsset(TIP_UI_PATH + ".prefab");
        tip = GameObject.Instantiate(prefab) as GameObject;

        // The popup is parented under the top UI root, apart from the HUD panel's root, and its
        // local position and scale are reset after reparenting so it sits centred at unit scale.
        tip.transform.parent = GameObject.Find("TopUIRoot/Camera/Stretch/StretchPanel").transform;
        tip.transform.Find("ask/junfei").gameObject.GetComponent<UILabel>().text = junfei.ToString();
        tip.transform.localPosition = new Vector3(0, 0, 0f);
        tip.transform.localScale = new Vector3(1f, 1f, 1f);
        // Yes raises supportsoldier_certain and no raises supportsoldier_cancel through
        // onBtnClick; closing the popup is left to the receiver, through
        // HideAskForWhetherPayJunFei.
        UIEventListener.Get(tip.transform.Find("yes").gameObject).onClick += header_supportsoldieryes_callback;
        UIEventListener.Get(tip.transform.Find("no").gameObject).onClick += header_supportsoldierno_callback;
    }

    public void HideAskForWhetherPayJunFei()
    {
        if (tip != null)
        {
            GameObject.Destroy(tip);
            tip = null;
        }
    }
    // 军费不足，不能购买援兵
    public void ShowJunFeiNotEnough()
    {
        // Reuses an open ask popup and turns it into a notice; a new popup is built and wired only
        // when none exists.
        if (tip == null)
        {
            GameObject prefab = (GameObject)AssetManager.GetAsset(TIP_UI_PATH + ".prefab");
            tip = GameObject.Instantiate(prefab) as GameObject;

            tip.transform.parent = GameObject.Find("TopUIRoot/Camera/Stretch/StretchPanel").transform;
            tip.transform.localPosition = new Vector3(0, 0, 0f);
            tip.transform.localScale = new Vector3(1f, 1f, 1f);
            UIEventListener.Get(tip.transform.Find("yes").gameObject).onClick += header_supportsoldieryes_callback;
            UIEventListener.Get(tip.transform.Find("no").gameObject).onClick += header_supportsoldierno_callback;
        }

        // Hides the question and the yes button, shows the notice text and moves the no button,
        // which leaves no as the only control, raising supportsoldier_cancel.
        tip.transform.Find("ask").gameObject.SetActive(false);
        tip.transform.Find("yes").gameObject.SetActive(false);

        tip.transform.Find("tip").gameObject.SetActive(true);
        tip.transform.Find("no").localPosition = new Vector3(23.5f, 57.8f, 0);
    }

    public void HideJunFeiNotEnough()
    {
        if (tip != null)
        {
            GameObject.Destroy(tip);
            tip = null;
        }
    }

    public bool IsSupportSelected()
    {
        return supportsoldierselect;
    }

    /// <summary>
    /// Written by SetStatusBar and read by GetStatus.
    /// </summary>
    bool isFull = false;
    public void SetStatusBar(string tip, bool check)
    {
        // Inside this method, tip is the string parameter, which hides the static popup field of
        // the same name; check set to true paints the bar with the red background, false with the
        // blue one.
        isFull = check;
        soldierlist_statusbar.transform.Find("label").gameObject.GetComponent<UILabel>().text = tip;
        if (check)
        {
            soldierlist_statusbar.transform.Find("bg").gameObject.GetComponent<UISprite>().spriteName = "redground";
        }
        else
        {
            soldierlist_statusbar.transform.Find("bg").gameObject.GetComponent<UISprite>().spriteName = "blueground";
        }
    }
    // 援兵兵种减1
    public void MinusSupportSoldier(string soldierid)
    {
        // The same decrement and sprite swap as MinusSoldier, applied to the reinforcement slots.
        foreach (var item in supportdicid)
        {
            if (item.Value == soldierid)
            {
                int num = System.Convert.ToInt16(item.Key.Find("num").GetComponent<UILabel>().text.Substring(3));
                if (num > 0)
                {
                    num--;
                    item.Key.Find("num").GetComponent<UILabel>().text = "[b]" + num.ToString();
                    if (0 >= num)
                    {
                        item.Key.Find("icon").GetComponent<UISprite>().spriteName = item.Key.Find("icon").GetComponent<UISprite>().spriteName + "_1";
                    }
                }
            }
        }
    }
    // 隐藏援兵兵种选择列表
    public void HideSupportSoldier()
    {
        // Leaves reinforcement mode and shows the main frame again; the reinforcement frame needs
        // no separate hide because it is a child of a slot in the panel being hidden.
        supportsoldierselect = false;
        soldierlist_select.SetActive(true);
        soldierlist_supportsoldier.SetActive(false);
    }

    public void SetAutoUI(string tip, bool check)
    {
        // check set to true greys the button's background and label to 40 percent brightness;
        // false restores white.
        if (!check)
        {
            soldierlist_autoai.transform.Find("bg").gameObject.GetComponent<UISprite>().color = Color.white;
            soldierlist_autoai.transform.Find("label").gameObject.GetComponent<UILabel>().color = Color.white;
        }
        else
        {
            soldierlist_autoai.transform.Find("bg").gameObject.GetComponent<UISprite>().color = new Color(0.4f, 0.4f, 0.4f);
            soldierlist_autoai.transform.Find("label").gameObject.GetComponent<UILabel>().color = new Color(0.4f, 0.4f, 0.4f);
        }
        soldierlist_autoai.transform.Find("label").gameObject.GetComponent<UILabel>().text = tip;
    }

    public void setHelpSelectedSoldier(string name)
    {
        // Selects by id through the click handler, so it plays the click sound and can raise
        // soldierbtnclick; an unknown id does nothing.
        foreach (var item in supportdicid)
        {
            if (item.Value == name)
            {
                supportsoldier_onclick_callback(item.Key.gameObject);
                break;
            }
        }
    }
    // 设置选中兵种
    public void setSelectedSoldier(string name)
    {
        // An id that is not on the list falls back to the first key that dicid.Keys yields; if
        // that slot is unused, the click handler changes nothing.
        if (!dicid.ContainsValue(name))
        {
            /******
             **若指定的兵种在列表中不存在，就自动选中列表中第一个兵种
             *******/
            List<Transform> listTemp = new List<Transform>(dicid.Keys);
            soldier_onclick_callback(listTemp[0].gameObject);
            return;
        }
        // Goes through the click handler, so the selection, frame, sound, event and guide hook all
        // behave as they do for a real tap.
        foreach (var item in dicid)
        {
            if (item.Value == name)
            {
                soldier_onclick_callback(item.Key.gameObject);
                break;
            }
        }
    }
    /// <summary>
    /// Hides or shows the panel without destroying it, unlike SetVisible(false); it does nothing
    /// once Clear has run.
    /// </summary>
    public void JustSetActive(bool active)
    {
        if (myui)
        {
            myui.SetActive(active);
        }
    }

    #region 成员函数

    void Awake()
    {
        // Runs inside AddComponent in Instance(), after myui has been assigned; every path must
        // exist in the prefab, because a null from Find fails at .gameObject. The two selection
        // frames are looked up in RefleshUI, not here.
        resource = myui.transform.Find("resource").gameObject;
        resource_jingnum = myui.transform.Find("resource/jingnum").gameObject;
        resource_gasnum = myui.transform.Find("resource/gasnum").gameObject;
        resource_anwuzhinum = myui.transform.Find("resource/anwuzhinum").gameObject;

        hasresource = myui.transform.Find("hasresource").gameObject;
        hasresource_jingnum = myui.transform.Find("hasresource/jingnum").gameObject;
        hasresource_gasnum = myui.transform.Find("hasresource/gasnum").gameObject;
        hasresource_anwuzhinum = myui.transform.Find("hasresource/anwuzhinum").gameObject;
        hasresource_jingprogressbar = myui.transform.Find("hasresource/jingprogressbar").gameObject;
        hasresource_gasprogressbar = myui.transform.Find("hasresource/gasprogressbar").gameObject;

        header = myui.transform.Find("header").gameObject;
        header_gong_LV = myui.transform.Find("header/gong/LV").gameObject;
        header_gong_username = myui.transform.Find("header/gong/username").gameObject;
        header_fang_LV = myui.transform.Find("header/fang/LV").gameObject;
        header_fang_username = myui.transform.Find("header/fang/username").gameObject;
        header_time = myui.transform.Find("header/time").gameObject;
        header_time_time = myui.transform.Find("header/time/time").gameObject;
        header_returnbutton = myui.transform.Find("returnbutton").gameObject;
        header_returnbutton_text = myui.transform.Find("returnbutton/text").gameObject;

        next = myui.transform.Find("next").gameObject;
        next_jingnum = myui.transform.Find("next/jingnum").gameObject;

        soldierlist = myui.transform.Find("soldierlist").gameObject;
        soldierlist_scrollviewcamera = myui.transform.Find("soldierlist/soldier/scrollviewcamera").gameObject;
        soldierlist_completed_percent = myui.transform.Find("completed/precent").gameObject;
        soldierlist_completed_star1 = myui.transform.Find("completed/star1").gameObject;
        soldierlist_completed_star2 = myui.transform.Find("completed/star2").gameObject;
        soldierlist_completed_star3 = myui.transform.Find("completed/star3").gameObject;
        soldierlist_personnum_icon = myui.transform.Find("soldierlist/personnum/icon").gameObject;
        soldierlist_personnum_personnum_text = myui.transform.Find("soldierlist/personnum/personnum/text").gameObject;
        soldierlist_selectall = myui.transform.Find("soldierlist/selectall").gameObject;
        soldierlist_scrollbar = myui.transform.Find("soldierlist/soldier/scrollbar").gameObject;
        soldierlist_down = myui.transform.Find("soldierlist/down").gameObject;
        soldierlist_yuanbingbutton = myui.transform.Find("soldierlist/yuanbingbutton").gameObject;
        soldierlist_qingqiujunfei = myui.transform.Find("soldierlist/qingqiujunfei").gameObject;
        soldierlist_leftyuanbing = myui.transform.Find("soldierlist/leftyuanbing").gameObject;
        soldierlist_autoai = myui.transform.Find("soldierlist/autoai").gameObject;
        soldierlist_statusbar = myui.transform.Find("soldierlist/statusbar").gameObject;
        soldierlist_supportsoldier = myui.transform.Find("soldierlist/supportsoldier").gameObject;
        tips = myui.transform.Find("Tips");
        tipsLabel = tips.Find("Label").GetComponent<UILabel>();
        guideHand = myui.transform.Find("soldierlist/soldier/n901").gameObject;
        // Handlers are wired before RefleshUI runs, and the panel stays inactive until
        // SetVisible(true) or JustSetActive(true).
        Registration();
        RefleshUI();
        myui.SetActive(false);
    }

    void Start()
    {

    }
    void Update()
    {

    }

    public void ShowTips(bool isShow, string text)
    {
        if (!isShow)
        {
            tips.gameObject.SetActive(false);
            return;
        }
        tips.gameObject.SetActive(true);
        tipsLabel.text = text;
    }

    void Registration()
    {
        // Each registration is skipped when its widget is missing.
        if (header_returnbutton)
        {
            UIEventListener.Get(header_returnbutton).onClick += header_returnbutton_callback;
        }
        if (next)
        {
            UIEventListener.Get(next).onClick += next_callback;
        }
        if (soldierlist_selectall)
        {
            UIEventListener.Get(soldierlist_selectall).onClick += soldierlist_selectall_callback;
        }
        if (soldierlist_down)
        {
            UIEventListener.Get(soldierlist_down).onClick += soldierlist_down_callback;
        }
        if (soldierlist_yuanbingbutton)
        {
            UIEventListener.Get(soldierlist_yuanbingbutton).onClick += supportsoldier_callback;
        }
        if (soldierlist_autoai)
        {
            UIEventListener.Get(soldierlist_autoai).onClick += soldierlist_autoai_callback;
        }
        // Find returns null when the UnselectSoldier child is absent; the exception that follows
        // on .gameObject is caught and logged, so Awake continues on to RefleshUI.
        try
        {
            var trans = soldierlist.transform.Find("UnselectSoldier");
            UIEventListener.Get(trans.gameObject).onClick += OnUnselectSoldier;
        }
        catch (System.Exception)
        {
            UtilLog.LogError("no unselect soldier transform"); 
        }
    }

    void RefleshUI()
    {
        // The scroll viewport renders through the scene object named "Camera", looked up by name
        // at this point.
        soldierlist_scrollviewcamera.GetComponent<UIViewport>().sourceCamera = GameObject.Find("Camera").camera;
        // Every slot is blanked, added to dicid and given its click handler here, once; later
        // refills reuse these keys and register no further handlers.
        for (int i = 0; i < soldierlist_scrollbar.transform.childCount; ++i)
        {
            Transform temp = soldierlist_scrollbar.transform.GetChild(i);

            temp.Find("icon").GetComponent<UISprite>().spriteName = "";
            temp.Find("star").GetComponent<UILabel>().text = "";
            temp.Find("num").GetComponent<UILabel>().text = "";
            dicid[temp] = "";
            // Slot 0 becomes the initial selection and supplies the frame object that is moved
            // between slots.
            if (i == 0)
            {
                selectedbtn = temp;
                soldierlist_select = temp.Find("selected").gameObject;
            }
            UIEventListener.Get(temp.gameObject).onClick += soldier_onclick_callback;
        }

        for (int i = 0; i < soldierlist_supportsoldier.transform.childCount; ++i)
        {
            Transform temp = soldierlist_supportsoldier.transform.GetChild(i);

            temp.Find("icon").GetComponent<UISprite>().spriteName = "";
            temp.Find("num").GetComponent<UILabel>().text = "";
            supportdicid[temp] = "";
            if (i == 0)
            {
                supportselectedbtn = temp;
                soldierlist_supportselect = temp.Find("selected").gameObject;
            }
            UIEventListener.Get(temp.gameObject).onClick += supportsoldier_onclick_callback;
        }

        // The reinforcement list starts hidden until SetSupportSoldierSelectList shows it.
        soldierlist_supportsoldier.SetActive(false);

        // Collapsed targets sit one scrollbar sprite height lower: with a height of 120 and a
        // panel at y -200, the panel collapses to y -320.
        soldierlist_scrollbarstart = soldierlist_scrollbar.transform.localPosition;
        soldierlist_scrollbarto = soldierlist_scrollbarstart;
        soldierlist_scrollbarto.y -= soldierlist_scrollbar.GetComponent<UISprite>().height;

        soldierliststart = soldierlist.transform.localPosition;
        soldierlistto = soldierliststart;
        soldierlistto.y -= soldierlist_scrollbar.GetComponent<UISprite>().height;
    }

    void header_returnbutton_callback(GameObject obj)
    {
        // Each button handler plays the same clip before reporting its flag.
        AudioManager.PlayOnce("m152");
        if (onBtnClick != null)
        {
            onBtnClick(ButtonFlag.reutrnhome);
        }
    }

    void next_callback(GameObject obj)
    {
        AudioManager.PlayOnce("m152");
        if (onBtnClick != null)
        {
            onBtnClick(ButtonFlag.next);
        }
    }

    /// <summary>
    /// When the guide disables the button, the click is ignored completely; otherwise the event is
    /// raised first and the guide is notified afterwards.
    /// </summary>
    void soldierlist_selectall_callback(GameObject obj)
    {
        //guide if the action disabled
		if( FightGuide.DisableSelectAllBtnSoldier )
		{return;}
		
        AudioManager.PlayOnce("m152");
        if (onBtnClick != null)
        {
            onBtnClick(ButtonFlag.selectall);
        }
		FightGuide.OnSelectAllBtnClick();
    }

    #region soldiers
    /// <summary>
    /// Selection and activation share one handler. The first block moves the frame to a used slot
    /// when the click changes the slot or comes from reinforcement mode; the second raises
    /// soldierbtnclick when the clicked slot is the selected one and has a positive count. Because
    /// the second block runs after the switch, a click on a new stocked slot both selects it and
    /// raises the event, while a slot at 0 is only selected.
    /// </summary>
    void soldier_onclick_callback(GameObject obj)
    {
        AudioManager.PlayOnce("m152");
        if (supportsoldierselect || obj != selectedbtn.gameObject)
        {
            // A slot with an empty icon name is unused and cannot be selected.
            if (obj.transform.Find("icon").GetComponent<UISprite>().spriteName != "")
            {
                selectedbtn = obj.transform;
                soldierlist_select.transform.parent = selectedbtn.transform;
                soldierlist_select.transform.localPosition = new Vector3(0, 0, 0);
                soldierlist_select.SetActive(true);
                soldierlist_supportselect.SetActive(false);
                supportsoldierselect = false;
            }
        }

        if (!supportsoldierselect && obj.transform == selectedbtn)
        {
            string soldierId = selectedbtn.Find("icon").GetComponent<UISprite>().spriteName;
            // Removes the three-character "[b]" prefix before parsing the count.
            string numStr = selectedbtn.Find("num").GetComponent<UILabel>().text.Substring(3);
            int num = System.Convert.ToInt32(numStr);
            UtilLog.LogNormal(string.Format("~~~~~~icon:{0},numStr:{1},num:{2}",soldierId,numStr, num));
            if (soldierId.Length > 0 && num > 0)
            {
                onBtnClick(ButtonFlag.soldierbtnclick);
            }
        }
		
		// guide
		FightGuide.OnSoldierSelected();
    }

    /// <summary>
    /// Unlike the main list, switching to a new reinforcement slot already raises soldierbtnclick.
    /// The second check runs only for a click on the slot that is already selected, so the
    /// controller receives at most one event per click.
    /// </summary>
    void supportsoldier_onclick_callback(GameObject obj)
    {
        AudioManager.PlayOnce("m152");
        // Switches when coming from the main list or when another reinforcement slot is clicked;
        // this branch raises the event without reading the count.
        if (!supportsoldierselect || obj != supportselectedbtn.gameObject)
        {
            if (obj.transform.Find("icon").GetComponent<UISprite>().spriteName != "")
            {
                supportselectedbtn = obj.transform;
                soldierlist_supportselect.transform.parent = supportselectedbtn.transform;
                soldierlist_supportselect.transform.localPosition = new Vector3(0, 0, 0);
                soldierlist_supportselect.SetActive(true);
                soldierlist_select.SetActive(false);
                supportsoldierselect = true;
                onBtnClick(ButtonFlag.soldierbtnclick);
            }
        }
        else if (supportsoldierselect && obj.transform == supportselectedbtn)
        {
            // A repeat click on the selected slot needs a positive count, parsed after the "[b]"
            // prefix.
            string soldierId = supportselectedbtn.Find("icon").GetComponent<UISprite>().spriteName;
            string numStr = supportselectedbtn.Find("num").GetComponent<UILabel>().text.Substring(3);
            int num = System.Convert.ToInt32(numStr);
            if (soldierId.Length > 0 && num > 0)
            {
                onBtnClick(ButtonFlag.soldierbtnclick);
            }
        }
    }
    #endregion

    /// <summary>
    /// Toggles the panel: a z rotation of 0 on the arrow icon means expanded, so the panel and the
    /// strip slide down by the sprite height over 0.2 s; otherwise they slide back up. The finish
    /// callback turns the icon to 180 or 0, and that is what selects the other branch on the next
    /// click.
    /// </summary>
    void soldierlist_down_callback(GameObject obj)
    {
        AudioManager.PlayOnce("m152");

        Quaternion qua = soldierlist_down.transform.Find("Icon").localRotation;
        Vector3 righte = qua.eulerAngles;
        if (righte.z == 0f)
        {
            // The toggle's collider stays off until the tween's finish callback turns it back on,
            // so a second click cannot start a competing tween.
            soldierlist_down.GetComponent<BoxCollider>().enabled = false;

            TweenPosition.Begin(soldierlist, 0.2f, soldierlistto).method = UITweener.Method.EaseInOut;
            TweenPosition.Begin(soldierlist_scrollbar, 0.2f, soldierlist_scrollbarto).method = UITweener.Method.EaseInOut;

            // Only the panel's tween reports completion, by method name; the strip's tween has the
            // same duration.
            soldierlist.GetComponent<TweenPosition>().eventReceiver = this.gameObject;
            soldierlist.GetComponent<TweenPosition>().callWhenFinished = "soldierlist_down_end";

            // While the panel is collapsed, slot colliders and drag cameras are off so the hidden
            // strip ignores taps and drags; children named autoai or UnselectSoldier keep their
            // colliders.
            BoxCollider[] boxes = soldierlist_scrollbar.GetComponentsInChildren<BoxCollider>();
            var whitelist = new List<string>() { "autoai", "UnselectSoldier" };
            foreach (var item in boxes)
            {
                if (whitelist.Contains(item.gameObject.name)) { continue; }
                item.enabled = false;
            }

            UIDragCamera[] uid = soldierlist.GetComponentsInChildren<UIDragCamera>();
            foreach (var item in uid)
            {
                item.enabled = false;
            }
            UIDraggableCamera scamera = soldierlist_scrollviewcamera.GetComponent<UIDraggableCamera>();
            scamera.enabled = false;
        }
        else
        {
            soldierlist_down.GetComponent<BoxCollider>().enabled = false;

            TweenPosition.Begin(soldierlist, 0.2f, soldierliststart).method = UITweener.Method.EaseInOut;
            TweenPosition.Begin(soldierlist_scrollbar, 0.2f, soldierlist_scrollbarstart).method = UITweener.Method.EaseInOut;

            soldierlist.GetComponent<TweenPosition>().eventReceiver = this.gameObject;
            soldierlist.GetComponent<TweenPosition>().callWhenFinished = "soldierlist_down_start";
        }

        // Any spring motion on the scroll camera is stopped in both directions.
        if (soldierlist_scrollviewcamera.GetComponent<SpringPosition>())
        {
            soldierlist_scrollviewcamera.GetComponent<SpringPosition>().enabled = false;
        }

    }

    /// <summary>
    /// The guide is notified before the sound and the supportsoldier event, whereas select-all and
    /// auto-AI notify it afterwards.
    /// </summary>
    void supportsoldier_callback(GameObject obj)
    {
		if( FightGuide.DisableSupportSoldier )
		{return;}
		
		FightGuide.OnSupportSoldierClick();
        AudioManager.PlayOnce("m152");
        if (onBtnClick != null)
        {
            onBtnClick(ButtonFlag.supportsoldier);
        }
    }

    /// <summary>
    /// Handlers for the popup's yes and no buttons, wired in ShowAskForWhetherPayJunFei and
    /// ShowJunFeiNotEnough.
    /// </summary>
    void header_supportsoldieryes_callback(GameObject obj)
    {
        AudioManager.PlayOnce("m152");
        if (onBtnClick != null)
        {
            onBtnClick(ButtonFlag.supportsoldier_certain);
        }
    }

    void header_supportsoldierno_callback(GameObject obj)
    {
        AudioManager.PlayOnce("m152");
        if (onBtnClick != null)
        {
            onBtnClick(ButtonFlag.supportsoldier_cancel);
        }
    }

    void soldierlist_autoai_callback(GameObject obj)
    {
		if( FightGuide.DisableAutoAiBtn )
			return;
		
        AudioManager.PlayOnce("m152");
        if (onBtnClick != null)
        {
            onBtnClick(ButtonFlag.autoai);
        }
		FightGuide.OnAutoAiClicked();
    }

    /// <summary>
    /// Finish callback for collapsing: turns the toggle back on and rotates the icon to 180
    /// degrees, so the next click expands the panel.
    /// </summary>
    void soldierlist_down_end()
    {
        soldierlist_down.GetComponent<BoxCollider>().enabled = true;
        Quaternion qua = Quaternion.identity;
        qua.eulerAngles = new Vector3(0f, 0f, 180f);
        soldierlist_down.transform.Find("Icon").localRotation = qua;
    }
    /// <summary>
    /// Finish callback for expanding: resets the icon to 0 and turns back on every collider under
    /// the strip, the whitelisted ones included, together with the drag cameras.
    /// </summary>
    void soldierlist_down_start()
    {
        soldierlist_down.GetComponent<BoxCollider>().enabled = true;
        Quaternion qua = Quaternion.identity;
        qua.eulerAngles = new Vector3(0f, 0f, 0f);
        soldierlist_down.transform.Find("Icon").localRotation = qua;

        BoxCollider[] boxes = soldierlist_scrollbar.GetComponentsInChildren<BoxCollider>();
        foreach (var item in boxes)
        {
            item.enabled = true;
        }

        UIDragCamera[] uid = soldierlist.GetComponentsInChildren<UIDragCamera>();
        foreach (var item in uid)
        {
            item.enabled = true;
        }
        UIDraggableCamera scamera = soldierlist_scrollviewcamera.GetComponent<UIDraggableCamera>();
        scamera.enabled = true;

    }
    #endregion

    #region 对外的接口
    /// <summary>
    /// Flags reported through onBtnClick: the return, next and select-all buttons, the
    /// reinforcement button, the popup's yes and no, auto-AI, and soldierbtnclick from either slot
    /// list.
    /// </summary>
    public enum ButtonFlag
    {
        reutrnhome, next, selectall, supportsoldier
        , supportsoldier_certain, supportsoldier_cancel, autoai, soldierbtnclick
    }

    /// <summary>
    /// Set by Instance(), reset by Clear, and read by ActiveReturnBtn.
    /// </summary>
    protected static FightCommonUI instance;
    /// <summary>
    /// Creates the panel on the first call, or after Clear, by instantiating the prefab under the
    /// HUD stretch panel and adding this component, whose Awake runs at once; the component is
    /// added only when the prefab does not already carry one.
    /// </summary>
    public static FightCommonUI Instance()
    {
        if (instance == null)
        {
            myui = UIManager.InstantiateToParent(MAIN_UI_PATH, "/UIRoot/Camera/Stretch/StretchPanel", "FightCommonUI").gameObject;
            if (!myui.GetComponent<FightCommonUI>())
                instance = myui.AddComponent<FightCommonUI>();
        }
        return instance;
    }

    /// <summary>
    /// Asks SelectArmy to drop every selected unit; the slot selection shown in this panel does not
    /// change.
    /// </summary>
    void OnUnselectSoldier(GameObject go)
    {
		if( FightGuide.DisableDeselectBtnSoldier )
		{return;}
		
        SelectArmy.UnselectAllSoldiers();
    }


    public void HideElementsForChapter1()
    {
        soldierlist.SetActive(false);
    }

    /// <summary>
    /// 这个接口不要轻易使用
    /// </summary>
    public void SetSelectSoldierToNull()
    {
        // After this, GetSelectedSoldier returns "" until InitSoldierSelectList or
        // SetSupportSoldierSelectList assigns a slot again.
        selectedbtn = null;
        supportselectedbtn = null;
    }

    /// <summary>
    /// Refills the main list from the deploy manager's type counts with one id removed, then hides
    /// the collapse toggle, select-all, auto-AI, the reinforcement controls and the deselect
    /// button.
    /// </summary>
    public void HideElementsForChapter2()
    {
        /******
         **同第3关一样，替换兵种的判断
         *****/
        var allSoldiers = FightCtrl.instance.fightLogic.deployManager.GetTypeAmountDict();
        allSoldiers.Remove("s011");
        InitSoldierSelectList(allSoldiers);
        // Down
        soldierlist_down.gameObject.SetActive(false);
        //selectAll
        soldierlist_selectall.gameObject.SetActive(false);

        soldierlist_autoai.gameObject.SetActive(false);

        soldierlist_yuanbingbutton.gameObject.SetActive(false);

        soldierlist_leftyuanbing.gameObject.SetActive(false);

        // unselect soldier
        var trans = soldierlist.transform.Find("UnselectSoldier");
        if (trans != null)
        {
            trans.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// 收起兵种选择面版
    /// </summary>
    public void HideSoldierList()
    {
        // Reuses the toggle handler with no sender; because it toggles, calling it while the panel
        // is already collapsed expands it instead.
        soldierlist_down_callback(null);
    }

    /// <summary>
    /// Chapters 3 to 5 each hide fewer controls than the one before; each hides the deselect button
    /// only when that child exists.
    /// </summary>
    public void HideElementsForChapter3()
    {
        soldierlist_autoai.gameObject.SetActive(false);
        soldierlist_yuanbingbutton.gameObject.SetActive(false);
        soldierlist_leftyuanbing.gameObject.SetActive(false);

        // unselect soldier
        var trans = soldierlist.transform.Find("UnselectSoldier");
        if (trans != null)
        {
            trans.gameObject.SetActive(false);
        }
    }

    public void HideSelectFrame()
    {
        soldierlist_select.SetActive(false);
    }

    public void HideSupportSoldierSelectFrame()
    {
        soldierlist_supportselect.gameObject.SetActive(false);
    }

    public void HideElementsForChapter4()
    {
        soldierlist_yuanbingbutton.gameObject.SetActive(false);
        soldierlist_leftyuanbing.gameObject.SetActive(false);

        soldierlist_selectall.gameObject.SetActive(false);

        // unselect soldier
        var trans = soldierlist.transform.Find("UnselectSoldier");
        if (trans != null)
        {
            trans.gameObject.SetActive(false);
        }
    }

    public void HideElementsForChapter5()
    {
        soldierlist_selectall.gameObject.SetActive(false);

        // unselect soldier
        var trans = soldierlist.transform.Find("UnselectSoldier");
        if (trans != null)
        {
            trans.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Static so it can be called without creating the HUD; it does nothing when no instance
    /// exists.
    /// </summary>
    public static void ActiveReturnBtn(bool act)
    {
        if (instance == null)
        {
            return;
        }
		
        if (instance.header_returnbutton != null)
        {
            instance.header_returnbutton.SetActive(act);
        }
    }
    #endregion
    /// <summary>
    /// 显示引导手
    /// </summary>
    /// <param name="isShow"></param>
    public void ShowHand(bool isShow)
    {
        // guideHand is the n901 child of the soldier strip, cached in Awake.
        guideHand.SetActive(isShow);
    }
}
