/*
 * Builds and tears down five NGUI panels for the Evp mode: a main window with ranking, rewards and
 * a soldier table, a pre-fight wait window with a countdown label, win and lose end windows, and
 * an in-fight window with a percent label. Each panel lives in a static Transform that its Init
 * method fills by instantiating a prefab under StretchPanel and that its Destroy method destroys
 * and sets to null. The ById variants read stage data from EvpBaseInfo and forward it to the
 * matching Init method. The end windows schedule TimeManager callbacks that reveal hidden parts
 * after a delay, and those callbacks check the static field first.
 */
using System;
using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// Derives from MonoBehaviour, yet every field and member that does work is static, and Start and
/// Update are empty.
/// </summary>
public class EvpFightUI : MonoBehaviour
{
    /// <summary>
    /// Main window instance, null while closed; InitEvpWnd creates it only when it is null and
    /// afterwards refreshes the same instance in place.
    /// </summary>
    static Transform EvpFight = null;
    /// <summary>
    /// Resource path handed to UIManager.InstantiateToParent; the other *_UIPATH fields are used
    /// the same way.
    /// </summary>
    static string EvpFight_UIPATH = "UI/Panels/EvpUI";

    /// <summary>
    /// Set by InitEvpWaitWnd, read by ModifyEvpWaitWndLeftTime and cleared by DestroyEvpWaitWnd.
    /// </summary>
    static Transform EvpFightStart = null;
    static string EvpFightStart_UIPATH = "UI/Panels/EvpStart";

    /// <summary>
    /// Also read by the delayed InitEvpEndWinWndEffect callbacks, which do nothing once this is
    /// null.
    /// </summary>
    static Transform EvpFightEndWin = null;
    static string EvpFightEndWin_UIPATH = "UI/Panels/EvpEndWin";

    /// <summary>
    /// Checked by InitEvpEndLostWndEffect1 so that a delayed reveal after DestroyEvpEndFailWnd does
    /// nothing.
    /// </summary>
    static Transform EvpFightEndLost = null;
    static string EvpFightEndLost_UIPATH = "UI/Panels/EvpEndLost";

    /// <summary>
    /// In-fight panel whose percent label is rewritten by ChangeEvpingDestroy.
    /// </summary>
    static Transform EvpFighting = null;
    static string EvpFighting_UIPATH = "UI/Panels/EvpFighting";
    // Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Works out which stage's data to show, then forwards it to InitEvpWnd. The upcoming stage is
    /// mycurlevel + 1, kept at maxlevel when the two are equal: mycurlevel 3, maxlevel 10 gives
    /// stage 4, and mycurlevel 10 gives 10. The best-record reward uses mymaxlevel + 1 capped at
    /// EvpBaseInfo.GetCount(): with 20 stages, mymaxlevel 5 gives 6 and mymaxlevel 20 gives 20.
    /// </summary>
    static public void InitEvpWndById(UIEventManager.UIEventCallback playBtnCb, UIEventManager.UIEventCallback directionsBtnCb, UIEventManager.UIEventCallback directionsBgCb, 
        UIEventManager.UIEventCallback closeBtnCb, UIEventManager.UIEventCallback resetBtnCb, List<object> paihang, int mycurlevel, int maxlevel, int mymaxlevel)
    {
        // Total stage count, used only as the upper cap for the best-record stage.
        int level = EvpBaseInfo.GetCount();
        InitEvpWnd(playBtnCb, directionsBtnCb, directionsBgCb, closeBtnCb, resetBtnCb, paihang, 
            mycurlevel, maxlevel, mymaxlevel, EvpBaseInfo.GetSoldierMap(mycurlevel == maxlevel ? maxlevel : mycurlevel + 1), 
            EvpBaseInfo.GetMineral(mycurlevel == maxlevel ? maxlevel : mycurlevel + 1), EvpBaseInfo.GetGas(mycurlevel == maxlevel ? maxlevel : mycurlevel + 1), EvpBaseInfo.GetDark(mycurlevel == maxlevel ? maxlevel : mycurlevel + 1), EvpBaseInfo.GetGold(mycurlevel == maxlevel ? maxlevel : mycurlevel + 1),
            EvpBaseInfo.GetMineral(mymaxlevel + 1 > level ? level : mymaxlevel +1), EvpBaseInfo.GetGas(mymaxlevel + 1 > level ? level : mymaxlevel+ 1), EvpBaseInfo.GetDark(mymaxlevel + 1 > level ? level : mymaxlevel+ 1), EvpBaseInfo.GetGold(mymaxlevel + 1 > level ? level : mymaxlevel+ 1));
    }


    /// <summary>
    /// Opens the main window on first call and refreshes it on later calls. It needs a non-null
    /// soldierlist whose values are object[] with the star count at index 0 and the soldier count
    /// at index 1. Button callbacks are registered again on every call.
    /// </summary>
    static public void InitEvpWnd(UIEventManager.UIEventCallback playBtnCb, UIEventManager.UIEventCallback directionsBtnCb, UIEventManager.UIEventCallback directionsBgCb,
        UIEventManager.UIEventCallback closeBtnCb, UIEventManager.UIEventCallback resetBtnCb, List<object> paihang, int mycurlevel, int maxlevel, int mymaxlevel, 
        Dictionary<object,object> soldierlist, int curjljing, int curjlgas, int curjldark, int curjlgold, int curmaxjljing, int curmaxjlgas, int curmaxjldark, int curmaxjlgold)
    {
        // Creation happens only here; when the window already exists, the InfoPanel checks below
        // are skipped.
        if (!EvpFight)
        {

            // Without the InfoPanel nothing is created and the whole method returns, so no label
            // or button is touched.
            if (!GameObject.Find("UIRoot/Camera/Stretch/StretchPanel/InfoPanel"))
            {
                return;
            }
            // An InfoPanel that exists but is inactive in the hierarchy also stops creation.
            if (!GameObject.Find("UIRoot/Camera/Stretch/StretchPanel/InfoPanel").activeInHierarchy)
            {
                return;
            }

            EvpFight = UIManager.InstantiateToParent(EvpFight_UIPATH, "/UIRoot/Camera/Stretch/StretchPanel", "EvpUI"); 

            // A best level of 0 opens the directions panel, but only at the moment the window is
            // first created.
            if (mymaxlevel == 0)
            {
                EvpWndShowDirection(true);
            }
        }
        // Ranking rows are filled before the rest; EvpWndSetRanking does nothing for an empty
        // list.
        EvpWndSetRanking(paihang);
        
        // Keys fill slots item0 to item5 in dictionary enumeration order, and each key is used as
        // the sprite name. Slots beyond the dictionary's size are not changed by this loop.
        if (soldierlist.Count > 0)
        {
            int index = 0;
            foreach (var item in soldierlist.Keys)
            {
                // The table has six slots, so any further soldiers are dropped.
                if (index >= 6)
                {
                    break;
                }
                // Throws InvalidCastException if a value is not an object[].
                object[] obj = (object[])soldierlist[item];
                EvpFight.Find(string.Format("main/main/table/item{0}/icon", index)).gameObject.SetActive(true);
                EvpFight.Find(string.Format("main/main/table/item{0}/num", index)).gameObject.SetActive(true);
                EvpFight.Find(string.Format("main/main/table/item{0}/star", index)).gameObject.SetActive(true);
                // The slot's "main" child is hidden once the slot shows a soldier.
                EvpFight.Find(string.Format("main/main/table/item{0}/main", index)).gameObject.SetActive(false);
                
                EvpFight.Find(string.Format("main/main/table/item{0}/icon", index)).gameObject.GetComponent<UISprite>().spriteName = (string)item;
                // "[b]" is NGUI bold markup; Convert.ToInt32 accepts any boxed numeric type, so
                // obj[0] = 3 renders as "[b]3★".
                EvpFight.Find(string.Format("main/main/table/item{0}/star", index)).gameObject.GetComponent<UILabel>().text = "[b]" + Convert.ToInt32(obj[0]).ToString() + "★";
                EvpFight.Find(string.Format("main/main/table/item{0}/num", index)).gameObject.GetComponent<UILabel>().text = "[b]" + Convert.ToInt32(obj[1]).ToString();
                index++;
            }
        }
        // Shows progress such as "[00FF00]3[-]/[FF0000]10[-]", with the current stage in green and
        // the maximum in red.
        EvpFight.Find("main/main/guan").GetComponent<UILabel>().text = string.Format("[00FF00]{0}[-]/[FF0000]{1}[-]", mycurlevel, maxlevel);
        // Uses the same upcoming-stage rule as InitEvpWndById, so the label matches the reward
        // data it received.
        EvpFight.Find("main/main/level").GetComponent<UILabel>().text = "[b]" + (mycurlevel == maxlevel ? maxlevel : mycurlevel + 1).ToString();
        EvpFight.Find("main/main/jing").GetComponent<UILabel>().text = "[b]" + curjljing.ToString();
        EvpFight.Find("main/main/gas").GetComponent<UILabel>().text = "[b]" + curjlgas.ToString();
        EvpFight.Find("main/main/dark").GetComponent<UILabel>().text = "[b]" + curjldark.ToString();
        EvpFight.Find("main/main/gold").GetComponent<UILabel>().text = "[b]" + curjlgold.ToString();

        // Best level reached; the matching rewards come from the curmax* parameters.
        EvpFight.Find("main/prefect/level").GetComponent<UILabel>().text = "[b]" + mymaxlevel.ToString();
        
        // Recomputes the best-record stage with the same cap as InitEvpWndById, reading GetCount()
        // twice.
        EvpFight.Find("main/main/jiangli/level").GetComponent<UILabel>().text = "[b]" + (mymaxlevel + 1 > EvpBaseInfo.GetCount() ? EvpBaseInfo.GetCount() : mymaxlevel + 1).ToString();
        EvpFight.Find("main/prefect/jing").GetComponent<UILabel>().text = "[b]" + curmaxjljing.ToString();
        EvpFight.Find("main/prefect/gas").GetComponent<UILabel>().text = "[b]" + curmaxjlgas.ToString();
        EvpFight.Find("main/prefect/dark").GetComponent<UILabel>().text = "[b]" + curmaxjldark.ToString();
        EvpFight.Find("main/prefect/gold").GetComponent<UILabel>().text = "[b]" + curmaxjlgold.ToString();

        // Each button follows the same pattern: make sure a UIEventSender exists on the object,
        // then register the callback under the object's full scene path. A missing child is
        // skipped without error.
        if (EvpFight.Find("main/play"))
        {
            UIEventSender uiEventSender = EvpFight.Find("main/play").gameObject.GetComponent<UIEventSender>();
            if (!uiEventSender)
            {
                EvpFight.Find("main/play").gameObject.AddComponent<UIEventSender>();
            }
            UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(EvpFight.Find("main/play")), playBtnCb);
        }

        if (EvpFight.Find("main/direction"))
        {
            UIEventSender uiEventSender = EvpFight.Find("main/direction").gameObject.GetComponent<UIEventSender>();
            if (!uiEventSender)
            {
                EvpFight.Find("main/direction").gameObject.AddComponent<UIEventSender>();
            }
            UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(EvpFight.Find("main/direction")), directionsBtnCb);
        }

        if (EvpFight.Find("main/close"))
        {
            UIEventSender uiEventSender = EvpFight.Find("main/close").gameObject.GetComponent<UIEventSender>();
            if (!uiEventSender)
            {
                EvpFight.Find("main/close").gameObject.AddComponent<UIEventSender>();
            }
            UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(EvpFight.Find("main/close")), closeBtnCb);
        }

        if (EvpFight.Find("main/reset"))
        {
            UIEventSender uiEventSender = EvpFight.Find("main/reset").gameObject.GetComponent<UIEventSender>();
            if (!uiEventSender)
            {
                EvpFight.Find("main/reset").gameObject.AddComponent<UIEventSender>();
            }
            UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(EvpFight.Find("main/reset")), resetBtnCb);
        }

        // The directions background registers its own callback, separate from the directions
        // button.
        if (EvpFight.Find("directions/bg"))
        {
            UIEventSender uiEventSender = EvpFight.Find("directions/bg").gameObject.GetComponent<UIEventSender>();
            if (!uiEventSender)
            {
                EvpFight.Find("directions/bg").gameObject.AddComponent<UIEventSender>();
            }
            UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(EvpFight.Find("directions/bg")), directionsBgCb);
        }

        // Reset is hidden at stage 0 and shown at any other stage; unlike the buttons above, this
        // Find is not null-checked.
        if (mycurlevel == 0)
        {
            EvpFight.transform.Find("main/reset").gameObject.SetActive(false);
        }
        else
        {
            EvpFight.transform.Find("main/reset").gameObject.SetActive(true);
        }

        // Points the scroll view's viewport at the scene object named "Camera"; this throws if
        // that object or the UIViewport is missing. The legacy .camera property returns the
        // attached Camera component.
        GameObject ScrollViewCamera = EvpFight.transform.Find("main/table/ScrollViewCamera").gameObject;
        ScrollViewCamera.GetComponent<UIViewport>().sourceCamera = GameObject.Find("Camera").camera;
    }


    /// <summary>
    /// Does nothing while the main window is closed.
    /// </summary>
    static public void EvpWndShowDirection(bool active)
    {
        if (EvpFight)
        {
            EvpFight.Find("directions").gameObject.SetActive(active);
        }
    }
    
    /// <summary>
    /// Writes up to ten entries into main/table/item0 to item9. Each entry must be a
    /// List&lt;object&gt; with the name at index 2 and the level at index 1, and each filled row is
    /// activated. Rows past the list's length are not changed.
    /// </summary>
    static public void EvpWndSetRanking(List<object> paihang)
    {
        if (EvpFight)
        {
            if (paihang.Count > 0)
            {
                int index = 0;

                foreach (var item in paihang)
                {                    
                    if (index >= 10)
                    {
                        break;
                    }
                    // Throws InvalidCastException if an entry is not a List<object>.
                    List<object> obj = (List<object>)item;
                    EvpFight.Find(string.Format("main/table/item{0}", index)).gameObject.SetActive(true);
                    EvpFight.Find(string.Format("main/table/item{0}/name", index)).gameObject.GetComponent<UILabel>().text = (string)obj[2];
                    EvpFight.Find(string.Format("main/table/item{0}/level", index)).gameObject.GetComponent<UILabel>().text = "[b]" + Convert.ToInt32(obj[1]).ToString();
                    index++;
                }

                // GetComponentsInChildren without an argument returns only active objects, so rows
                // activated above are included. This runs only when the list is non-empty.
                FightChooseEffect[] item1 = EvpFight.GetComponentsInChildren<FightChooseEffect>();
                foreach (FightChooseEffect item2 in item1)
                {
                    item2.DelayShow(true);
                }
            }
        }
    }

    /// <summary>
    /// GameObject.Destroy removes the object at the end of the frame, so the field is nulled at
    /// once to make the other methods' checks fail straight away.
    /// </summary>
    static public void DestroyEvpWnd()
    {
        if (EvpFight)
        {
            GameObject.Destroy(EvpFight.gameObject);
            EvpFight = null;
        }
    }


    /// <summary>
    /// Reads the rewards and soldier map for one stage and passes them to InitEvpWaitWnd.
    /// </summary>
    static public void InitEvpWaitWndById(UIEventManager.UIEventCallback pauseBtnCb, UIEventManager.UIEventCallback startBtnCb, int level)
    {      
        int mineral = EvpBaseInfo.GetMineral(level);
        int gas = EvpBaseInfo.GetGas(level);
        int dark = EvpBaseInfo.GetDark(level);
        int gold = EvpBaseInfo.GetGold(level);
        Dictionary<object, object> soldierlist = EvpBaseInfo.GetSoldierMap(level);

        InitEvpWaitWnd(pauseBtnCb, startBtnCb, level, soldierlist, mineral, gas, dark, gold);
    }
    /// <summary>
    /// Instantiates the wait window on every call, with no existence or InfoPanel check. It fills
    /// the level, reward and time labels, then the soldier slots.
    /// </summary>
    static public void InitEvpWaitWnd(UIEventManager.UIEventCallback pauseBtnCb, UIEventManager.UIEventCallback startBtnCb, int level, Dictionary<object, object> soldierlist, int mineral, int gas, int dark, int gold)
    {      
        EvpFightStart = UIManager.InstantiateToParent(EvpFightStart_UIPATH, "/UIRoot/Camera/Stretch/StretchPanel", "EvpFightStart");
        Transform tansoldierlist = EvpFightStart.Find("SoldierUsedList");
        UILabel labellevel = EvpFightStart.Find("level").GetComponent<UILabel>();
        UILabel labelmineral = EvpFightStart.Find("jing").GetComponent<UILabel>();
        UILabel labelgas = EvpFightStart.Find("gas").GetComponent<UILabel>();
        UILabel labeldark = EvpFightStart.Find("dark").GetComponent<UILabel>();
        UILabel labelgold = EvpFightStart.Find("gold").GetComponent<UILabel>();
        UILabel labeltime = EvpFightStart.Find("time").GetComponent<UILabel>();


        labellevel.text = level.ToString();
        labelmineral.text = mineral.ToString();
        labelgas.text = gas.ToString();
        labeldark.text = dark.ToString();
        labelgold.text = gold.ToString();
        // Starting countdown text; later values are written by ModifyEvpWaitWndLeftTime.
        labeltime.text = "30";
        Transform pausebtn = EvpFightStart.Find("returnhome");

        if (pausebtn)
        {
            UIEventSender uiEventSender = pausebtn.gameObject.GetComponent<UIEventSender>();
            if (!uiEventSender)
            {
                pausebtn.gameObject.AddComponent<UIEventSender>();
            }
            // Unlike the main window's buttons, these registrations also pass the level and 1
            // along with the callback.
            UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(pausebtn), pauseBtnCb, level, 1);
        }

        Transform startbtn = EvpFightStart.Find("play");

        if (startbtn)
        {
            UIEventSender uiEventSender = startbtn.gameObject.GetComponent<UIEventSender>();
            if (!uiEventSender)
            {
                startbtn.gameObject.AddComponent<UIEventSender>();
            }
            UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(startbtn), startBtnCb, level, 1);
        }

        // Same six-slot fill as the main window, but with paths under table/ directly.
        if (soldierlist.Count > 0)
        {
            int index = 0;
            foreach (var item in soldierlist.Keys)
            {
                if (index >= 6)
                {
                    break;
                }
                object[] obj = (object[])soldierlist[item];

                EvpFightStart.Find(string.Format("table/item{0}/icon", index)).gameObject.SetActive(true);
                EvpFightStart.Find(string.Format("table/item{0}/num", index)).gameObject.SetActive(true);
                EvpFightStart.Find(string.Format("table/item{0}/star", index)).gameObject.SetActive(true);
                EvpFightStart.Find(string.Format("table/item{0}/main", index)).gameObject.SetActive(false);

                EvpFightStart.Find(string.Format("table/item{0}/icon", index)).gameObject.GetComponent<UISprite>().spriteName = (string)item;
                EvpFightStart.Find(string.Format("table/item{0}/star", index)).gameObject.GetComponent<UILabel>().text = "[b]" + Convert.ToInt32(obj[0]).ToString() + "★";
                EvpFightStart.Find(string.Format("table/item{0}/num", index)).gameObject.GetComponent<UILabel>().text = "[b]" + Convert.ToInt32(obj[1]).ToString();
                index++;
            }
        }
    }

    /// <summary>
    /// Returns without effect if the window is closed or if the time child or its UILabel is
    /// missing. For example, time 12 renders as "12".
    /// </summary>
    static public void ModifyEvpWaitWndLeftTime(int time)
    {
        if (!EvpFightStart)
        {
            return;
        }
        Transform timer = EvpFightStart.Find("time");
        if (timer)
        {
            UILabel timertext = timer.GetComponent<UILabel>();
            if (timertext)
            {
                timertext.text = time.ToString();
            }
        }
    }

    /// <summary>
    /// Nulls the field so that ModifyEvpWaitWndLeftTime does nothing after this.
    /// </summary>
    static public void DestroyEvpWaitWnd()
    {
        if (EvpFightStart)
        {
            GameObject.Destroy(EvpFightStart.gameObject);
            EvpFightStart = null;
        }
    }

    /// <summary>
    /// Reads the rewards for one stage and forwards them; this window takes no soldier data.
    /// </summary>
    static public void InitEvpEndWinWndById(UIEventManager.UIEventCallback certainBtnCb, UIEventManager.UIEventCallback homeBtnCb, UIEventManager.UIEventCallback nextBtnCb, int level)
    {
        int mineral = EvpBaseInfo.GetMineral(level);
        int gas = EvpBaseInfo.GetGas(level);
        int dark = EvpBaseInfo.GetDark(level);
        int gold = EvpBaseInfo.GetGold(level);
        InitEvpEndWinWnd(certainBtnCb, homeBtnCb, nextBtnCb, level, mineral, gas, dark, gold);  
    }
    /// <summary>
    /// Creates the win window with reward labels, then hides the detail block and both buttons and
    /// schedules their reveal. The certainBtnCb parameter is not registered here.
    /// </summary>
    static public void InitEvpEndWinWnd(UIEventManager.UIEventCallback certainBtnCb, UIEventManager.UIEventCallback homeBtnCb, UIEventManager.UIEventCallback nextBtnCb, int level, int mineral, int gas, int dark, int gold)
    {      
        EvpFightEndWin = UIManager.InstantiateToParent(EvpFightEndWin_UIPATH, "/UIRoot/Camera/Stretch/StretchPanel", "EvpFightEndWin");        
        UILabel labelmineral = EvpFightEndWin.Find("detail/jing").GetComponent<UILabel>();
        UILabel labelgas = EvpFightEndWin.Find("detail/gas").GetComponent<UILabel>();
        UILabel labeldark = EvpFightEndWin.Find("detail/dark").GetComponent<UILabel>();
        UILabel labelgold = EvpFightEndWin.Find("detail/gold").GetComponent<UILabel>();


        labelmineral.text = mineral.ToString();
        // UpdateNGUIText is called after each text assignment, so every label is refreshed right
        // after it is set.
        labelmineral.UpdateNGUIText();
        labelgas.text = gas.ToString();
        labelgas.UpdateNGUIText();
        labeldark.text = dark.ToString();
        labeldark.UpdateNGUIText();
        labelgold.text = gold.ToString();
        labelgold.UpdateNGUIText();
        
        // The background gets a UIEventSender, but no click callback is registered for it here.
        Transform bg = EvpFightEndWin.Find("bg");
        if (bg)
        {
            UIEventSender uiEventSender = bg.gameObject.GetComponent<UIEventSender>();
            if (!uiEventSender)
            {
                bg.gameObject.AddComponent<UIEventSender>();
            }
        }

        Transform nextbtn = EvpFightEndWin.Find("nextbtn");

        if (nextbtn)
        {
            UIEventSender uiEventSender = nextbtn.gameObject.GetComponent<UIEventSender>();
            if (!uiEventSender)
            {
                nextbtn.gameObject.AddComponent<UIEventSender>();
            }
            UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(nextbtn), nextBtnCb, level, 1);
            // Hidden until InitEvpEndWinWndEffect1 runs.
            nextbtn.gameObject.SetActive(false);
        }

        Transform homebtn = EvpFightEndWin.Find("returnhome");

        if (homebtn)
        {
            UIEventSender uiEventSender = homebtn.gameObject.GetComponent<UIEventSender>();
            if (!uiEventSender)
            {
                homebtn.gameObject.AddComponent<UIEventSender>();
            }
            UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(homebtn), homeBtnCb, level, 1);
            homebtn.gameObject.SetActive(false);
        }

        // The detail block is hidden until InitEvpEndWinWndEffect2 runs; this Find is not
        // null-checked.
        Transform detail = EvpFightEndWin.Find("detail");
        detail.gameObject.SetActive(false);
               
        // Timing follows the delays, not the order of these two lines: the detail block appears at
        // 1.3 s and the buttons at 1.5 s.
        TimeManager.RunAfterTime(1.5f, new ScheduleCallback(InitEvpEndWinWndEffect1));        
        TimeManager.RunAfterTime(1.3f, new ScheduleCallback(InitEvpEndWinWndEffect2));        
    }

    /// <summary>
    /// Scheduled callback; args is ignored. If the window was destroyed before the delay ran out,
    /// the static field is null and nothing happens.
    /// </summary>
    static public void InitEvpEndWinWndEffect1(object args)
    {
        if (EvpFightEndWin)
        {
            Transform nextbtn = EvpFightEndWin.Find("nextbtn");
            nextbtn.gameObject.SetActive(true);

            Transform homebtn = EvpFightEndWin.Find("returnhome");
            homebtn.gameObject.SetActive(true);
        }
    }

    static public void InitEvpEndWinWndEffect2(object args)
    {
        if (EvpFightEndWin)
        {
            Transform detail = EvpFightEndWin.Find("detail");
            // The alpha is set to 0 before activation, so the detail block becomes active while
            // fully transparent.
            detail.gameObject.GetComponent<UIPanel>().alpha = 0;
            detail.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// After this, both pending reveal callbacks do nothing.
    /// </summary>
    static public void DestroyEvpEndWinWnd()
    {
        if (EvpFightEndWin)
        {
            GameObject.Destroy(EvpFightEndWin.gameObject);
            EvpFightEndWin = null;
        }
    }

    /// <summary>
    /// Creates the lose window, registers both buttons with the level, hides them, and schedules
    /// them to appear after 1.5 s.
    /// </summary>
    static public void InitEvpEndFailWnd(UIEventManager.UIEventCallback homeBtnCb, UIEventManager.UIEventCallback restartBtnCb, int level)
    {
        EvpFightEndLost = UIManager.InstantiateToParent(EvpFightEndLost_UIPATH, "/UIRoot/Camera/Stretch/StretchPanel", "EvpFightEndLost");
        Transform homebtn = EvpFightEndLost.Find("returnhome");


        if (homebtn)
        {
            UIEventSender uiEventSender = homebtn.gameObject.GetComponent<UIEventSender>();
            if (!uiEventSender)
            {
                homebtn.gameObject.AddComponent<UIEventSender>();
            }
            UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(homebtn), homeBtnCb, level, 1);
            homebtn.gameObject.SetActive(false);
        }

        Transform restartbtn = EvpFightEndLost.Find("replay");

        if (restartbtn)
        {
            UIEventSender uiEventSender = restartbtn.gameObject.GetComponent<UIEventSender>();
            if (!uiEventSender)
            {
                restartbtn.gameObject.AddComponent<UIEventSender>();
            }
            UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(restartbtn), restartBtnCb, level, 1);
            restartbtn.gameObject.SetActive(false);
        }
        TimeManager.RunAfterTime(1.5f, new ScheduleCallback(InitEvpEndLostWndEffect1)); 
    }

    /// <summary>
    /// Shows both buttons; args is ignored, and the method does nothing if the window was already
    /// destroyed.
    /// </summary>
    static public void InitEvpEndLostWndEffect1(object args)
    {
        if (EvpFightEndLost)
        {
            Transform restartbtn = EvpFightEndLost.Find("replay");
            restartbtn.gameObject.SetActive(true);

            Transform homebtn = EvpFightEndLost.Find("returnhome");
            homebtn.gameObject.SetActive(true);
        }
    }

    static public void DestroyEvpEndFailWnd()
    {
        if (EvpFightEndLost)
        {
            GameObject.Destroy(EvpFightEndLost.gameObject);
            EvpFightEndLost = null;
        }
    }

    /// <summary>
    /// Creates the in-fight window and registers four buttons without extra arguments, then resets
    /// the percent label to "0%".
    /// </summary>
    static public void InitEvpingWnd(UIEventManager.UIEventCallback homeBtnCb, UIEventManager.UIEventCallback repairBtnCb, UIEventManager.UIEventCallback selectallBtnCb, UIEventManager.UIEventCallback unselectBtnCb)
    {
        EvpFighting = UIManager.InstantiateToParent(EvpFighting_UIPATH, "/UIRoot/Camera/Stretch/StretchPanel", "EvpFighting");
        Transform pausebtn = EvpFighting.Find("HomeBtn");


        if (pausebtn)
        {
            UIEventSender uiEventSender = pausebtn.gameObject.GetComponent<UIEventSender>();
            if (!uiEventSender)
            {
                pausebtn.gameObject.AddComponent<UIEventSender>();
            }
            UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(pausebtn), homeBtnCb);
        }

        Transform repairbtn = EvpFighting.Find("RepairBtn");

        if (repairbtn)
        {
            UIEventSender uiEventSender = repairbtn.gameObject.GetComponent<UIEventSender>();
            if (!uiEventSender)
            {
                repairbtn.gameObject.AddComponent<UIEventSender>();
            }
            UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(repairbtn), repairBtnCb);
        }


        Transform selectbtn = EvpFighting.Find("selectall");

        if (selectbtn)
        {
            UIEventSender uiEventSender = selectbtn.gameObject.GetComponent<UIEventSender>();
            if (!uiEventSender)
            {
                selectbtn.gameObject.AddComponent<UIEventSender>();
            }
            UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(selectbtn), selectallBtnCb);
        }


        Transform unselectbtn = EvpFighting.Find("UnselectSoldier");

        if (unselectbtn)
        {
            UIEventSender uiEventSender = unselectbtn.gameObject.GetComponent<UIEventSender>();
            if (!uiEventSender)
            {
                unselectbtn.gameObject.AddComponent<UIEventSender>();
            }
            UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(unselectbtn), unselectBtnCb);
        }

        EvpFighting.Find("completed/precent").gameObject.GetComponent<UILabel>().text = 0.ToString() + "%";  

    }

    /// <summary>
    /// Writes the percent as given, with no clamping; for example, 45 becomes "45%". Does nothing
    /// while the window is closed.
    /// </summary>
    static public void ChangeEvpingDestroy(int percent)
    {
        if (EvpFighting)
        {
            EvpFighting.Find("completed/precent").gameObject.GetComponent<UILabel>().text = percent.ToString() + "%";           
        }
    }

    static public void DestroyEvpingWnd()
    {
        if (EvpFighting)
        {
            GameObject.Destroy(EvpFighting.gameObject);
            EvpFighting = null;
        }
    }
    
    /// <summary>
    /// Each Destroy call returns without effect when its panel is not open, so Clear can run in any
    /// state.
    /// </summary>
    static public void Clear()
    {
        DestroyEvpWnd();
        DestroyEvpWaitWnd();
        DestroyEvpEndWinWnd();
        DestroyEvpEndFailWnd();
        DestroyEvpingWnd();
    }

    
}
