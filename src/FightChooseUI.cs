/*
 * Runs a panel for choosing which kind of fight to enter, built lazily from a prefab and kept in
 * static fields so that one panel exists at a time. Instance() creates the root and adds this
 * component, whose Awake looks up the buttons and tip panels, registers click handlers and
 * restores the last chosen button. Choosing a button swaps the visible tip and button highlight,
 * and the start button then dispatches on the current choice. SetVisible plays timed show and hide
 * effects through coroutines, and cancelling ends in Clear, which destroys the root while the
 * static selection index survives for the next creation.
 */
using System.Collections;
using UnityEngine;

public class FightChooseUI : MonoBehaviour
{
    /// <summary>
    /// Both branches turn off the scroll camera's spring and drag components, and only the show
    /// branch puts the camera back at its start position; dragging is turned back on 0.5 s later by
    /// YieldPlayStartEffect. The method always returns true.
    /// </summary>
    public bool SetVisible(bool visible)
    {
        if (visible)
        {
            MainInfo.JustUnActive();
            BuildingMenu.Hide();
        }
        if (visible)
        {
            myui.SetActive(true);
            AudioManager.PlayOnce("m165");
            // The four labels start hidden here and are revealed together with their show
            // animation by YieldPlayStartEffect after the delay.
            FBBtn2.transform.Find("name").gameObject.SetActive(false);
            FBBtn3.transform.Find("name").gameObject.SetActive(false);
            FBBtn4.transform.Find("name").gameObject.SetActive(false);
            FBBtn5.transform.Find("name").gameObject.SetActive(false);
            StartCoroutine(YieldPlayStartEffect(0.5f));

            // Alpha is forced to 0 first so the 0.2 s tween always fades in from fully
            // transparent, even if the sprite was left visible.
            myui.transform.Find("Bg/Bg").gameObject.GetComponent<UISprite>().alpha = 0.0f;
            TweenAlpha.Begin(myui.transform.Find("Bg/Bg").gameObject, 0.2f, 1.0f);
            FightChooseEffect[] mFightChooseEffect = myui.GetComponentsInChildren<FightChooseEffect>();
            for (int i = 0; i < mFightChooseEffect.Length; i++)
                mFightChooseEffect[i].Show(true);
        }
        else
        {
            AudioManager.PlayOnce("m167");
            // The background fade starts after 0.3 s and lasts 0.2 s, so it ends at 0.5 s, the
            // same delay the cancel handler waits before destroying the panel.
            StartCoroutine(YieldSetUnVisible(0.3f));
            FightChooseEffect[] mFightChooseEffect = myui.GetComponentsInChildren<FightChooseEffect>();
            for (int i = 0; i < mFightChooseEffect.Length; i++)
                mFightChooseEffect[i].Show(false);
            Animation[] tmpanim = myui.transform.Find("yuanbingtip").gameObject.GetComponentsInChildren<Animation>();
            for (int i = 0; i < tmpanim.Length; i++)
                tmpanim[i].Play("uilabelhidein05");
        }

        if (scrollviewcam.GetComponent<SpringPosition>() != null)
        {
            scrollviewcam.GetComponent<SpringPosition>().enabled = false;
        }
        if (scrollviewcam.GetComponent<UIDraggableCamera>() != null)
        {
            scrollviewcam.GetComponent<UIDraggableCamera>().enabled = false;
        }
        if (visible)
        {
            scrollviewcam.transform.localPosition = camerastartpos;
        }
        
        return true;
    }

    /// <summary>
    /// Unlike SetVisible, this switches the main info and the root directly, with no sound, fade or
    /// delayed label reveal.
    /// </summary>
    public void _SetVisible(bool visible)
    {
        if (visible)
        {
            MainInfo.JustUnActive();           
        }
        else 
        {
            MainInfo.JustActive();
        }
        SetActive(visible);
    }

    public void SetActive(bool active)
    {
        myui.SetActive(active);
        if(active)
        {
            // The "effect" child is hidden every time the root is activated, whatever state it was
            // left in.
            myui.transform.Find("effect").gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// CurFBBtnindex and CurFBBtn are static and are not reset here, so the next Instance() call
    /// rebuilds the panel with the same selection.
    /// </summary>
    public static void Clear()
    {
        if(myui)
        {
            Destroy(myui);
            myui = null;
            instance = null;
        }
    }

    public static void ClearUserData()
    {
        // Index 2 maps to FBBtn2 in FBBtnClickCallBack(int), so after this the next panel opens
        // with that button selected.
        CurFBBtnindex = 2;
    }

    /// <summary>
    /// Run after SetVisible(false): it restores the main info and building menu, then destroys the
    /// panel, so it must be the last thing done with this instance.
    /// </summary>
    IEnumerator YieldSetActive(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        MainInfo.JustActive();
        BuildingMenu.Show();
        Clear();
    }

    IEnumerator YieldPlayStartEffect(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        AudioManager.PlayOnce("m166");

        FBBtn2.transform.Find("name").gameObject.SetActive(true);
        FBBtn3.transform.Find("name").gameObject.SetActive(true);
        FBBtn4.transform.Find("name").gameObject.SetActive(true);
        FBBtn5.transform.Find("name").gameObject.SetActive(true);

        FBBtn2.transform.Find("name").gameObject.animation.Play("uilabelshowin05");
        FBBtn3.transform.Find("name").gameObject.animation.Play("uilabelshowin05");
        FBBtn4.transform.Find("name").gameObject.animation.Play("uilabelshowin05");
        FBBtn5.transform.Find("name").gameObject.animation.Play("uilabelshowin05");
        if (scrollviewcam.GetComponent<UIDraggableCamera>() != null)
        {
            scrollviewcam.GetComponent<UIDraggableCamera>().enabled = true;
        }
    }

    IEnumerator YieldSetUnVisible(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        myui.transform.Find("Bg/Bg").gameObject.GetComponent<UISprite>().alpha = 1.0f;
        TweenAlpha.Begin(myui.transform.Find("Bg/Bg").gameObject, 0.2f,0.0f);
    }

    /// <summary>
    /// Instance() assigns myui before adding this component, so myui is already set by the time
    /// Awake runs.
    /// </summary>
    void Awake()
    {
        if (myui)
        {
            startBtn = myui.transform.Find("main/right/startBtn").gameObject;
            cencelBtn = myui.transform.Find("main/right/cencelBtn").gameObject;
            FBBtn1 = myui.transform.Find("FBBtn1").gameObject;
            FBBtn2 = myui.transform.Find("main/right/FBBtn2").gameObject;
            FBBtn3 = myui.transform.Find("main/right/FBBtn3").gameObject;
            FBBtn4 = myui.transform.Find("main/left/FBBtn4").gameObject;
            FBBtn5 = myui.transform.Find("main/left/FBBtn5").gameObject;
            FBBtn6 = myui.transform.Find("FBBtn6").gameObject;

            fbtip1 = myui.transform.Find("main/left/mainwidget/ScrollView/fbtip1").gameObject;
            fbtip2 = myui.transform.Find("main/left/mainwidget/ScrollView/fbtip2").gameObject;
            fbtip3 = myui.transform.Find("main/left/mainwidget/ScrollView/fbtip3").gameObject;
            fbtip4 = myui.transform.Find("main/left/mainwidget/ScrollView/fbtip4").gameObject;
            fbtip5 = myui.transform.Find("main/left/mainwidget/ScrollView/fbtip5").gameObject;
            fbtip6 = myui.transform.Find("main/left/mainwidget/ScrollView/fbtip6").gameObject;

            Registration();
            scrollviewcam = myui.transform.Find("main/left/mainwidget/ScrollView/ScrollViewCamera").gameObject;
            scrollviewcam.GetComponent<UIViewport>().sourceCamera = GameObject.Find("Camera").camera;
            
            camerastartpos = scrollviewcam.transform.localPosition;
            // With a scale of (1, 1, 1), targetscale becomes (1.05, 1.05, 1.05).
            startscale = FBBtn1.transform.localScale;
            targetscale = startscale * 1.05f;
            // Restores the saved selection. After Clear, CurFBBtn still points at a button of the
            // destroyed root, which is not the new button, so the early return in
            // FBBtnClickCallBack(object) does not fire and the new button gets highlighted.
            FBBtnClickCallBack(CurFBBtnindex);

            // The label is written here only, so a count set later by SetLeftYuanBingTimes shows
            // the next time the panel is created.
            myui.transform.Find("yuanbingtip/time").gameObject.GetComponent<UILabel>().text = leftyuanbingtime.ToString();
        }
    }
    void Start()
    {
        
    }
    
    /// <summary>
    /// Branches on the button last chosen, not on the start button that was clicked.
    /// </summary>
    void startBtnClickCallBack(object o)
    {
        GameObject go = (GameObject)o;
        AudioManager.PlayOnce("m152");
        if (CurFBBtn == FBBtn1)
        {
        }
        else if (CurFBBtn == FBBtn2)
        {
            if (JuQingFuBenChooseUI2.HasInitFubenData())
            {
                // The root is only deactivated, not destroyed, so the other panel can later bring
                // this one back.
                myui.SetActive(false);
                JuQingFuBenChooseUI2.Instance().SetVisible(true);
            }
            else
            {
                TinyTip.Instance().SetTip("数据没刷新!");
            }
        }
        else if (CurFBBtn == FBBtn3)
        {
            AlertDialog.ShowDialog(OnShowTip, null, "提示", "[FF0000]功能尚未开放，敬请期待！[-]", new string[] { "确定" }, AlertDialog.Style.UnEnough);
        }
        else if (CurFBBtn == FBBtn4)
        {
            Arena.ServerGetArenaMessage();
            Arena.isfightchoose = true;
        }
        else if (CurFBBtn == FBBtn5)
        {
            // Any text other than the exact "没有护盾" string counts as an active shield and leads to
            // a confirm dialog; only confirming enters PVP, through OnIntoPvp.
            if (MainInfo.GetDefendCdTime() != "没有护盾")
                AlertDialog.ShowDialog(OnIntoPvp, null, "提示", "基地现在处于能量盾保护中，如果要参与PVP战斗，能量盾将被[FF0000]取消[-]。请问指挥官是否继续参与PVP战斗？", new string[] { "确定", "取消" }, AlertDialog.Style.UnEnough);
            else
                IntoPvpChoose();
        }
        else if (CurFBBtn == FBBtn6)
        {

        }
    }
    
    void cencelBtnClickCallBack(object o)
    {
        GameObject go = (GameObject)o;

        SetVisible(false);
        // Starting the coroutine by name passes 0.5 as its single argument.
        StartCoroutine("YieldSetActive", 0.5f);
    }

    /// <summary>
    /// Maps an index from 1 to 6 to its button; any other index selects nothing.
    /// </summary>
    void FBBtnClickCallBack(int index)
    {
        if (index == 1)
        {
            FBBtnClickCallBack(FBBtn1);
        }
        else if (index == 2)
        {
            FBBtnClickCallBack(FBBtn2);
        }
        else if (index == 3)
        {
            FBBtnClickCallBack(FBBtn3);
        }
        else if (index == 4)
        {
            FBBtnClickCallBack(FBBtn4);
        }
        else if (index == 5)
        {
            FBBtnClickCallBack(FBBtn5);
        }
        else if (index == 6)
        {
            FBBtnClickCallBack(FBBtn6);
        }
    }

    /// <summary>
    /// Clicking the button that is already current does nothing, so its sound and animations are
    /// not replayed.
    /// </summary>
    void FBBtnClickCallBack(object o)
    {
        GameObject go = (GameObject)o;
        if (go == CurFBBtn)
            return;
        AudioManager.PlayOnce("m151");
        // All six tips are hidden first, so only the chosen one stays visible afterwards.
        fbtip1.SetActive(false);
        fbtip2.SetActive(false);
        fbtip3.SetActive(false);
        fbtip4.SetActive(false);
        fbtip5.SetActive(false);
        fbtip6.SetActive(false);

        if (go == FBBtn1)
        {
            fbtip1.SetActive(true);
            CurFBBtnindex = 1;
        }
        else if (go == FBBtn2)
        {            
            fbtip2.SetActive(true);
            // Stop before Play restarts the tip animation and its children's animations from the
            // beginning, even if they are still running.
            fbtip2.animation.Stop();
            fbtip2.animation.Play();
            int num = fbtip2.transform.childCount;
            for (int i = 0; i < num; i++)
            {
                fbtip2.transform.GetChild(i).gameObject.animation.Stop();
                fbtip2.transform.GetChild(i).gameObject.animation.Play();
            }
            CurFBBtnindex = 2;            
        }
        else if (go == FBBtn3)
        {            
            fbtip3.SetActive(true);
            fbtip3.animation.Stop();
            fbtip3.animation.Play();
            int num = fbtip3.transform.childCount;
            for (int i = 0; i < num; i++)
            {
                fbtip3.transform.GetChild(i).gameObject.animation.Stop();
                fbtip3.transform.GetChild(i).gameObject.animation.Play();
            }
            CurFBBtnindex = 3;            
        }
        else if (go == FBBtn4)
        {
            fbtip4.SetActive(true);
            fbtip4.animation.Stop();
            fbtip4.animation.Play();
            int num = fbtip4.transform.childCount;
            for (int i = 0; i < num; i++)
            {
                fbtip4.transform.GetChild(i).gameObject.animation.Stop();
                fbtip4.transform.GetChild(i).gameObject.animation.Play();
            }
            CurFBBtnindex = 4;
        }
        else if (go == FBBtn5)
        {           
            fbtip5.SetActive(true);
            fbtip5.animation.Stop();
            fbtip5.animation.Play();
            int num = fbtip5.transform.childCount;
            for (int i = 0; i < num; i++)
            {
                fbtip5.transform.GetChild(i).gameObject.animation.Stop();
                fbtip5.transform.GetChild(i).gameObject.animation.Play();
            }
            CurFBBtnindex = 5;
        }
        else if (go == FBBtn6)
        {
           
            fbtip6.SetActive(true);
            fbtip6.animation.Stop();
            fbtip6.animation.Play();
            int num = fbtip6.transform.childCount;
            for (int i = 0; i < num; i++)
            {
                fbtip6.transform.GetChild(i).gameObject.animation.Stop();
                fbtip6.transform.GetChild(i).gameObject.animation.Play();
            }
            CurFBBtnindex = 6;
        }

        // Each new choice scrolls the tip view back to its start, and the spring is turned off so
        // it does not pull the camera elsewhere.
        scrollviewcam.transform.localPosition = camerastartpos;
        if (scrollviewcam.GetComponent<SpringPosition>())
        {
            scrollviewcam.GetComponent<SpringPosition>().enabled = false;
        }
        // A button belonging to a destroyed root tests false here, so nothing is touched on it
        // after a rebuild.
        if (CurFBBtn)
        {
            // "btn5" is the unselected look and "btn7" the selected one; the start button's press
            // handler uses the same pair.
            CurFBBtn.transform.Find("background").gameObject.GetComponent<UISprite>().spriteName = "btn5";
            CurFBBtn.transform.Find("icon").gameObject.animation.Stop();
            CurFBBtn.transform.Find("icon").gameObject.animation.Play("fightchooseuispritehidein05");
        }
        CurFBBtn = go;
        if (CurFBBtn)
        {
            CurFBBtn.transform.Find("background").gameObject.GetComponent<UISprite>().spriteName = "btn7";
            CurFBBtn.transform.Find("icon").gameObject.animation.Stop();
            CurFBBtn.transform.Find("icon").gameObject.animation.Play("fightchooseuispriteshowin05");
        }
    }

    /// <summary>
    /// Creates the panel only when no instance is stored, under the stretch panel path given here,
    /// and returns the stored instance.
    /// </summary>
    public static FightChooseUI Instance()
    {
        if (instance == null)
        {
            myui = UIManager.InstantiateToParent(MAIN_UI_PATH, "/UIRoot/Camera/Stretch/StretchPanel", "FightChoosePanel").gameObject;
            if (!myui.GetComponent<FightChooseUI>())
                instance = myui.AddComponent<FightChooseUI>();
        }
        return instance;
    }

    static GameObject myui;

    /// <summary>
    /// Remembers the chosen button between panel creations; 2 is the default and is also restored
    /// by ClearUserData.
    /// </summary>
    static int CurFBBtnindex = 2;
    static GameObject CurFBBtn;

    GameObject startBtn;
    GameObject cencelBtn;

    GameObject FBBtn1;
    GameObject FBBtn2;
    GameObject FBBtn3;
    GameObject FBBtn4;
    GameObject FBBtn5;
    GameObject FBBtn6;

    GameObject fbtip1;
    GameObject fbtip2;
    GameObject fbtip3;
    GameObject fbtip4;
    GameObject fbtip5;
    GameObject fbtip6;

    GameObject scrollviewcam;

    Vector3 targetscale = Vector3.zero;
    Vector3 startscale = Vector3.zero;

    Vector3 camerastartpos = Vector3.zero;

    static FightChooseUI instance = null;

    static string MAIN_UI_PATH = "UI/Panels/FightChoosePanel";
    
    /// <summary>
    /// Buttons are registered by their full hierarchy path, and each one only if its lookup in
    /// Awake found it. All six choice buttons share FBBtnClickCallBack(object), which tells them
    /// apart by the GameObject passed as the argument.
    /// </summary>
    private void Registration()
    {
        if (startBtn)
        {
            UIEventManager.RegisterClickEvent(startBtn.transform.GetFullPath(), new UIEventManager.UIEventCallback(startBtnClickCallBack), startBtn);
            // The press listener only swaps the start button's background sprite; the click itself
            // goes through UIEventManager.
            UIEventListener.Get(startBtn).onPress += StartBtnPressCallBack;
        }
        if (cencelBtn)
        {
            UIEventManager.RegisterClickEvent(cencelBtn.transform.GetFullPath(), new UIEventManager.UIEventCallback(cencelBtnClickCallBack), cencelBtn);
        }

        if (FBBtn1)
        {
            UIEventManager.RegisterClickEvent(FBBtn1.transform.GetFullPath(), new UIEventManager.UIEventCallback(FBBtnClickCallBack), FBBtn1);
        }
        if (FBBtn2)
        {
            UIEventManager.RegisterClickEvent(FBBtn2.transform.GetFullPath(), new UIEventManager.UIEventCallback(FBBtnClickCallBack), FBBtn2);
        }
        if (FBBtn3)
        {
            UIEventManager.RegisterClickEvent(FBBtn3.transform.GetFullPath(), new UIEventManager.UIEventCallback(FBBtnClickCallBack), FBBtn3);
        }
        if (FBBtn4)
        {
            UIEventManager.RegisterClickEvent(FBBtn4.transform.GetFullPath(), new UIEventManager.UIEventCallback(FBBtnClickCallBack), FBBtn4);
        }
        if (FBBtn5)
        {
            UIEventManager.RegisterClickEvent(FBBtn5.transform.GetFullPath(), new UIEventManager.UIEventCallback(FBBtnClickCallBack), FBBtn5);
        }
        if (FBBtn6)
        {
            UIEventManager.RegisterClickEvent(FBBtn6.transform.GetFullPath(), new UIEventManager.UIEventCallback(FBBtnClickCallBack), FBBtn6);
        }
    }

    void StartBtnPressCallBack(GameObject obj,bool state)
    {
        if (state == true)
        {
            obj.transform.Find("bg").gameObject.GetComponent<UISprite>().spriteName = "btn7";
        }
        else
        {
            obj.transform.Find("bg").gameObject.GetComponent<UISprite>().spriteName = "btn5";
        }
    }

    /// <summary>
    /// Hides this root without destroying it and tells the PVP panel it was opened from this one.
    /// </summary>
    void IntoPvpChoose()
    {
        myui.SetActive(false);
        PvpFightChoose.Instance().SetDynamicVisible(true);
        PvpFightChoose.Instance().SetCloseOpenFightChoose(true);
    }

    #region 回调
    /// <summary>
    /// Uses the static instance, so the panel must still exist when the dialog is confirmed.
    /// </summary>
    static void OnIntoPvp(bool isSure, object args)
    {
        if (isSure)
        {
            instance.IntoPvpChoose();
        }
    }

    static void OnShowTip(bool isSure, object args)
    {

    }

    #endregion


    #region 数据请求相关
    static int leftyuanbingtime = 3;    //剩余帮助佣兵次数

    public static void SetLeftYuanBingTimes(int left)
    {
        leftyuanbingtime = left;
    }

    static bool init = false;

    /// <summary>
    /// The init flag makes repeated calls register the new-day callback only once.
    /// </summary>
    public static void Init()
    {
        if (init == false)
        {
            TimeManager.RunAtNewDay(NewdayCallback, null);
            init = true;
        }

    }

    /// <summary>
    /// The new count is only requested while a panel exists; otherwise the stored value stays until
    /// it is set again.
    /// </summary>
    static void NewdayCallback(object param)
    {
        if (instance)
        {
            FightRpc.ReqLeftHelpSoldierTimes();
        }
    }
    #endregion

    /// <summary>
    /// Returns null when no button has been chosen yet.
    /// </summary>
    public static Transform GetCurFBBtn()
    {
        if (CurFBBtn == null)
        {
            return null;
        }
        return CurFBBtn.transform;
    }

    /// <summary>
    /// Returns null while no panel exists, instead of creating one through Instance().
    /// </summary>
    public static Transform GetFubenButtonTransform()
    {
        if (!myui)
            return null;
        return Instance().FBBtn2.transform;
    }

    public static Transform GetStartButton()
    {
        if (!myui)
            return null;
        return Instance().startBtn.transform;
    }
}
