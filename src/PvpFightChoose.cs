/*
 * Drives a PvP opponent-selection panel with a lazily created singleton tied to one instantiated
 * UI prefab. Instance() instantiates the prefab and adds this component, and Awake caches child
 * widgets and hides the panel. SetDynamicVisible(true) fades the middle section in and calls
 * GetPvpAllList, which resets the scroll view, shows a loading indicator and sends an RPC.
 * OnGetPvpAllList fills up to the ten "playerN" rows from the server reply. Static button
 * handlers, wired by UIPvpFightChoose's click table, reach the live panel through the static
 * instance.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class PvpFightChoose : MonoBehaviour {

    /// <summary>
    /// Set only when Instance() adds the component, and nulled by Clear. Static handlers
    /// dereference it, so they assume the panel exists.
    /// </summary>
    private static PvpFightChoose instance;
		
	// 主UI
	protected PvpFightChoose() {}
	static string MAIN_UI_PATH = "UI/Panels/PvpFightChoose";
	private static GameObject myui;
	
    private GameObject scrollviewcam;
    private GameObject moveup;
    private GameObject movedown;
    private GameObject loading;
    /// <summary>
    /// Local position the scroll-view camera is snapped back to on every list refresh, so each new
    /// list starts scrolled to the same spot.
    /// </summary>
    private Vector3 startpoint = new Vector3(1005f, -1103.7f, 0);

    /// <summary>
    /// Decides where hiding leads: true reopens FightChooseUI, and false returns to the main info
    /// and building menu.
    /// </summary>
    public bool CloseOpenFightChoose = false;

    public void SetDynamicVisible( bool visible )
    {
        if (visible)
        {
            SetActive(visible);
            // The middle panel's alpha is forced to 0 before the 0.5-second tween to 1, so the
            // fade always starts from fully transparent.
            UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/PvpFightChoose/Middle").gameObject.GetComponent<UIPanel>().alpha = 0;
            TweenAlpha.Begin(UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/PvpFightChoose/Middle").gameObject, 0.5f, 1);

            GetPvpAllList();
        }
        else
        {
            // Hiding is staged. At 0.25 s the middle section begins a 0.25 s fade to 0, and at 0.5
            // s, as that fade ends, the whole panel is destroyed.
            StartCoroutine(YieldSetHide(0.5f));
            StartCoroutine(YieldSetMiddleHide(0.25f));
        }


        // Each FightChooseEffect under the panel gets the same visibility flag so its own delayed
        // show or hide follows the panel.
        FightChooseEffect[] a = myui.GetComponentsInChildren<FightChooseEffect>();
        foreach (FightChooseEffect f in a)
        {
            f.DelayShow(visible);
        }

    }

    public void SetActive(bool active)
    {
        myui.SetActive(active);
    }

	/// <summary>
	/// Clear & Destroy myself
	/// </summary>
	public static void Clear() 
	{
		if (myui) {
			GameObject.Destroy(myui);
			myui = null;
			instance = null;
		}
	}

	void Awake() 
    {
        // Awake runs inside AddComponent in Instance(), after myui has been assigned, which is why
        // myui can be dereferenced here. It also means the prefab must already be under
        // StretchPanel for the absolute UIManager paths to resolve.
        scrollviewcam = myui.transform.Find("Middle/Main/ScrollViewCamera").gameObject;
        scrollviewcam.GetComponent<UIViewport>().sourceCamera = GameObject.Find("Camera").camera;
        moveup = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/PvpFightChoose/Middle/Main/Move/MoveUp").gameObject;
        movedown = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/PvpFightChoose/Middle/Main/Move/MoveDown").gameObject;
        loading = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/PvpFightChoose/Middle/Loading").gameObject;
	
		SetActive(false);
	}

	void Start() 
    {
	}

    private void GetPvpAllList()
    {
        // Any running SpringPosition or TweenPosition is disabled first. Otherwise it could keep
        // pulling the camera away from startpoint after the reset below.
        if (UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/PvpFightChoose/Middle/Main/ScrollViewCamera").gameObject.GetComponent<SpringPosition>())
        {
            UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/PvpFightChoose/Middle/Main/ScrollViewCamera").gameObject.GetComponent<SpringPosition>().enabled = false;
        }

        if (UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/PvpFightChoose/Middle/Main/ScrollViewCamera").gameObject.GetComponent<TweenPosition>())
        {
            UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/PvpFightChoose/Middle/Main/ScrollViewCamera").gameObject.GetComponent<TweenPosition>().enabled = false;
        }

        UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/PvpFightChoose/Middle/Main/ScrollViewCamera").localPosition = startpoint;

        UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/PvpFightChoose/Middle/Main/JunGong/Num").gameObject.GetComponent<UILabel>().text = UserData.Instance.Jungong.ToString();

        moveup.GetComponent<UISprite>().alpha = 0;
        moveup.SetActive(false);
        movedown.GetComponent<UISprite>().alpha = 0;
        movedown.SetActive(false);
        // The loading indicator is shown, and the scroll arrows and all ten player rows are
        // hidden, until OnGetPvpAllList hides the indicator and re-enables rows for the reply.
        loading.SetActive(true);
        GameObject Content = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/PvpFightChoose/Middle/Main/Content").gameObject;
        for(int i = 1; i <= 10; i++)
        {
            Content.transform.Find("player" + i).gameObject.SetActive(false);
        }
        // The reply is not returned here. The panel stays in its loading state until
        // OnGetPvpAllList runs.
        TcpRpc.Call(1025, null);
    }

    IEnumerator YieldSetHide(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);

        // Clear uses Unity's deferred Destroy, so the rest of this coroutine still runs in the
        // current frame after the panel is scheduled for removal.
        Clear();
        if (CloseOpenFightChoose)
        {
            FightChooseUI.Instance()._SetVisible(true);
        }
        else
        {
            MainInfo.JustActive();
            BuildingMenu.Show();
        }
    }

    IEnumerator YieldSetMiddleHide(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);

        TweenAlpha.Begin(UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/PvpFightChoose/Middle").gameObject, 0.25f, 0);
    }

    public static void OnCloseBtnClicked(UIEventSender evtSender)
    {
        AudioManager.PlaySecondLevelBtnAudio();
        instance.SetDynamicVisible(false);
    }

    public static void OnAllPlayerBtnClicked(UIEventSender evtSender)
    {
        AudioManager.PlaySecondLevelBtnAudio();
    }

    public static void OnRandomPlayerBtnClicked(UIEventSender evtSender)
    {
        AudioManager.PlaySecondLevelBtnAudio();
    }

    public static void OnYanXiBtnClicked(UIEventSender evtSender)
    {
        AudioManager.PlaySecondLevelBtnAudio();
    }

    public static void OnRefleshBtnClicked(UIEventSender evtSender)
    {
        AudioManager.PlaySecondLevelBtnAudio();
        instance.GetPvpAllList();
    }

    public static void OnFightBtnClicked(UIEventSender evtSender)
    {
        AudioManager.PlaySecondLevelBtnAudio();
        // The player's ID is read back from the sibling "ID" label that OnGetPvpAllList filled.
        // That way one handler serves all ten fight buttons.
        string id = evtSender.transform.parent.Find("ID").GetComponent<UILabel>().text;
        UtilLog.LogNormal(id);
        TcpRpc.ReqStartPVP(id);
    }

    public static void OnGetPvpAllList(object json)
    {
        // A reply that arrives after Clear finds no instance and is dropped.
        if (instance == null)
        {
            return;
        }
        List<object> content = (List<object>)json;
        // The reply is expected as a list whose first element maps each player ID to a list. That
        // list holds an army dictionary with dark, cash and mine; then jungong; then experience;
        // then the name.
        Dictionary<string, object> dic = (Dictionary<string, object>)content[0];
        GameObject Content = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/PvpFightChoose/Middle/Main/Content").gameObject;
        int i = 1;
        foreach (string key in dic.Keys)
        {
            List<object> obj = (List<object>)dic[key];
            Dictionary<string, object> army = (Dictionary<string, object>)obj[0];
            int dark = Convert.ToInt32(army["dark"]);
            int cash = Convert.ToInt32(army["cash"]);
            int mine = Convert.ToInt32(army["mine"]);
            int jungong = Convert.ToInt32(obj[1]);
            int exp = Convert.ToInt32(obj[2]);
            string name = (string)obj[3];
            // Rows are filled in key order starting at player1. Rows beyond the number of keys
            // stay hidden from GetPvpAllList.
            Content.transform.Find("player" + i).gameObject.SetActive(true);
            // The level label shows "LV" followed by the level ExpInfo derives from the experience
            // value.
            Content.transform.Find("player" + i + "/Level").gameObject.GetComponent<UILabel>().text = "LV" + ExpInfo.GetLevelByExp(exp);
            Content.transform.Find("player" + i + "/ID").gameObject.GetComponent<UILabel>().text = key;
            Content.transform.Find("player" + i + "/Name").gameObject.GetComponent<UILabel>().text = name;
            i++;
        }

        // The scroll arrows are re-activated, but their sprite alpha stays at the 0 set in
        // GetPvpAllList.
        instance.loading.SetActive(false);
        instance.moveup.SetActive(true);
        instance.movedown.SetActive(true);
    }

    public void SetCloseOpenFightChoose(bool close)
    {
        CloseOpenFightChoose = close;
    }

    public static PvpFightChoose Instance()
    {
        // Creation happens only while instance is null. The component is added, and instance set,
        // only if the prefab does not already carry a PvpFightChoose.
        if (instance == null)
        {
            myui = UIManager.InstantiateToParent(MAIN_UI_PATH, "/UIRoot/Camera/Stretch/StretchPanel", "PvpFightChoose").gameObject;

            if (!myui.GetComponent<PvpFightChoose>())
            {
                instance = myui.AddComponent<PvpFightChoose>();
            }
        }

        return instance;
    }
}
