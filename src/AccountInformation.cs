/*
 * Builds, shows and tears down the account panel and its nickname popup, and handles the server
 * replies for nickname changes. Instance() instantiates the panel prefab and adds this component.
 * Its Awake looks up the child widgets, registers their click callbacks and hides the panel.
 * SetVisible(true) then shows the panel and fills its labels through InitUI. Both panels are held
 * in static fields, so Clear() can destroy them from any callback, and the next Instance() call
 * rebuilds the panel from the prefab. The static OnNicknameChange and OnChangeNickname also work
 * when no panel exists.
 */
using System;
using System.Collections.Generic;
using System.Collections;

using UnityEngine;



/// <summary>
/// 账户信息
/// </summary>
public class AccountInformation:MonoBehaviour
{
    /// <summary>
    /// 主ui
    /// </summary>
    private static GameObject myui;
    /// <summary>
    /// The nickname popup, created by changename_callback. It is separate from myui and is
    /// destroyed by Clear or changenamecancel_callback.
    /// </summary>
    private static GameObject myui2;
    private GameObject background;//背景
    private GameObject bg2;
    private GameObject changegas;//修改气体
    private GameObject changejing;//修改晶体
    private GameObject changejunfei;//修改军费
    private GameObject changename;//修改昵称
    private GameObject changenamecertain;//昵称确定
    private GameObject changenamerandon;//随机昵称
    private GameObject changeprotecttime;//修改扩展保护时间
    private GameObject darknum;//暗物质数值
    private GameObject gaschanliang;//气体产量
    private GameObject gasnum;//气体数目
    private GameObject jingchanliang;//晶体产量
    private GameObject jingnum;//晶体数目
    private GameObject junfei;//军费数目
    private GameObject level;//等级
    private GameObject nickname;//昵称
    private GameObject nicknameinput;//昵称输入
    private GameObject personnum;//人口
    private GameObject pretecttime;//扩展保护时间
    private GameObject uid;//uid
    private GameObject Progress;//等级进度条
    /// <summary>
    /// 第一次设置昵称
    /// </summary>
    public static int firstsetnickname = 0;

    /// <summary>
    /// The component is created through AddComponent in Instance() rather than with new, as
    /// MonoBehaviours must be.
    /// </summary>
    protected AccountInformation()
    {
    }
    /// <summary>
    /// ui路径
    /// </summary>
    private static string MAIN_UI_PATH = "UI/Panels/AccountInformation";
    /// <summary>
    /// Prefab for the nickname popup, instantiated under the same parent path as the main panel.
    /// </summary>
    private static string NICHNAME_UI_PATH = "UI/Panels/NickName";
    /// <summary>
    /// 界面显示
    /// </summary>
    public void SetVisible(bool visible)
    { 
        if (visible)
        {
            //解决打开过程中 再点按钮会导致GameObject丢失的问题
            if (myui.GetComponent<TweenPosition>() != null && myui.activeSelf) return;
            // When showing, the name-edit controls on the main panel start hidden. The background
            // fades from alpha 0 to 1 in 0.25 s, and its collider is enabled so clicks on it reach
            // background_callback.
            myui.SetActive(true);
            changenamecertain.SetActive(false);
            changenamerandon.SetActive(false);
            nicknameinput.SetActive(false);
            background.GetComponent<UISprite>().alpha = 0;
            TweenAlpha.Begin(background,0.25f,1);
            background.GetComponent<BoxCollider>().enabled = true;
            // Labels are refilled on every show, so the panel reflects the current resources each
            // time it opens.
            InitUI();
        }
        else
        {
            // Hiding fades the background out in 0.25 s. YieldSetActive then destroys the whole
            // panel through Clear after 0.5 s, which leaves time for the 0.5 s slide-out tweens
            // below to finish.
            background.GetComponent<UISprite>().alpha = 1;
            TweenAlpha.Begin(background.gameObject,0.25f,0);
            StartCoroutine(YieldSetActive (0.5f));
            // Disabling the collider right away stops another background click from starting a
            // second close while the fade runs.
            background.GetComponent<BoxCollider>().enabled = false;
        }

        // Every FightChooseEffect child slides in or out over 0.5 s. Duration and easing are set
        // before Show because Show reads them when it starts the tween.
        FightChooseEffect[] fc = myui.GetComponentsInChildren<FightChooseEffect>();
        foreach(FightChooseEffect item in fc)
        {
            if(visible)
            {
                item.duration = 0.5f;
                item.mMethod = UITweener.Method.EaseInOut;
            }
            else
            {
                item.duration = 0.5f;
                item.mMethod = UITweener.Method.EaseOut;
            }
            item.Show(visible);
        }
        
         

    }
    /// <summary>
    /// 初始化界面
    /// </summary>
    public void InitUI()
    {
        // Mineral, gas and dark matter labels read amount/capacity using FormatScience. Production
        // uses FormatDouHao with a /H suffix, and population reads current/max.
        uid.GetComponent<UILabel>().text = ClientStore.GetUserId();
        nickname.GetComponent<UILabel>().text = UserData.Instance.Nickname;
        level.GetComponent<UILabel>().text = ExpInfo.GetLevelByExp(UserData.Instance.Exp).ToString();
        jingnum.GetComponent<UILabel>().text =UtilMath.FormatScience(UserData.Instance.GetMineral())+"/"+ UtilMath.FormatScience(CityBuildingCtrl.GetMineralTotalCapacity());
        gasnum.GetComponent<UILabel>().text = UtilMath.FormatScience(UserData.Instance.GetGas()) + "/" + UtilMath.FormatScience(CityBuildingCtrl.GetGasTotalCapacity());
        darknum.GetComponent<UILabel>().text =UtilMath.FormatScience( UserData.Instance.GetDarkMatter())+"/"+ UtilMath.FormatScience(CityBuildingCtrl.GetDarkMatterTotalCapacity());
        jingchanliang.GetComponent<UILabel>().text =  UtilMath.FormatDouHao(CityBuildingCtrl.GetMineralTotalProduceSpeed()).ToString()+"/H";
        gaschanliang.GetComponent<UILabel>().text = UtilMath.FormatDouHao(CityBuildingCtrl.GetGasTotalProduceSpeed()).ToString()+"/H";
        junfei.GetComponent<UILabel>().text = UserData.Instance.Gold.ToString();
        personnum.GetComponent<UILabel>().text = UserData.Instance.GetCurPopulation().ToString()+"/"+UserData.Instance.GetMaxPopulation().ToString();
        Progress.GetComponent<UISlider>().value =ExpInfo.GetLevelUpProgress(UserData.Instance.Exp);
        pretecttime.GetComponent<UILabel>().text = MainInfo.GetDefendCdTime();
    }
    /// <summary>
    /// 释放资源
    /// </summary>
    public static void Clear()
    {
        // Destroying myui also destroys this component, so instance is reset and the next
        // Instance() call builds a fresh panel. Destroy takes effect at the end of the frame, so
        // code that runs after Clear() in the same callback still executes.
        if (myui)
        {
            Destroy(myui);
            instance = null;
            myui = null;
        }
        if (myui2)
        {
            Destroy(myui2);
            myui2 = null;
        }
    }
    /// <summary>
    /// 绑定游戏对象
    /// </summary>
    private void Awake()
    {
        // Awake runs once Instance() adds the component, after myui has been assigned, so the
        // static myui is already the panel this component sits on. Each Find uses a fixed child
        // name, and a missing child makes the .gameObject access throw.
        background = myui.transform.Find("background").gameObject;
        bg2 = myui.transform.Find("bg2").gameObject;
        changegas = myui.transform.Find("changegas").gameObject;
        changejing = myui.transform.Find("changejing").gameObject;
        changejunfei = myui.transform.Find("changejunfei").gameObject;
        changename = myui.transform.Find("changename").gameObject;
        changenamecertain = myui.transform.Find("changenamecertain").gameObject;
        changenamerandon = myui.transform.Find("changenamerandon").gameObject;
        changeprotecttime = myui.transform.Find("changeprotecttime").gameObject;
        darknum = myui.transform.Find("darknum").gameObject;
        gaschanliang = myui.transform.Find("gaschanliang").gameObject;
        gasnum = myui.transform.Find("gasnum").gameObject;
        jingchanliang = myui.transform.Find("jingchanliang").gameObject;
        jingnum = myui.transform.Find("jingnum").gameObject;
        junfei = myui.transform.Find("junfei").gameObject;
        level = myui.transform.Find("level").gameObject;
        nickname = myui.transform.Find("nickname").gameObject;
        nicknameinput = myui.transform.Find("nicknameinput").gameObject;
        personnum = myui.transform.Find("personnum").gameObject;
        pretecttime = myui.transform.Find("pretecttime").gameObject;
        uid = myui.transform.Find("uid").gameObject;
        Progress = myui.transform.Find("Progress Bar").gameObject;
        Registration();
        // The panel stays hidden until SetVisible(true) activates it.
        myui.SetActive(false);
    }
    void Start()
    {

    }

    void Update()
    {
        // Refreshed every frame while the panel is active, so the protection countdown keeps
        // changing on screen.
        pretecttime.GetComponent<UILabel>().text = MainInfo.GetDefendCdTime();
    }

    /// <summary>
    ///注册回调处理
    /// </summary>
    private void Registration()
    {
        // Click handlers are keyed by each widget's full hierarchy path, so they can only be
        // registered after Awake has found the widgets.
        if (background)
        {
            UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(background.transform), background_callback);
        }
        if(changegas)
        {
            UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(changegas.transform), changegas_callback);
        }
        if (changejing)
        {
            UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(changejing.transform), changejing_callback);
        }
        if (changejunfei)
        {
            UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(changejunfei.transform), changejunfei_callback);
        }
        if (changename)
        {
            UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(changename.transform), changename_callback);
        }
        if (changenamecertain)
        {
            UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(changenamecertain.transform), changenamecertain_callback);
        }
        if (changenamerandon)
        {
            UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(changenamerandon.transform), changenamerandon_callback);
        }
        if (changeprotecttime)
        {
            UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(changeprotecttime.transform), changeprotecttime_callback);
        }
    }

    private void background_callback(object args)
    {
        // Background clicks close the panel only when no position tween is running, matching the
        // reopen guard in SetVisible.
        if(!myui.GetComponent<TweenPosition>().enabled)
        {
            SetVisible(false);
        }
         
    }
    private void bg2_callback(object args)
    {
        if(changenamecertain.activeSelf)
        {
            changenamecertain.SetActive(false);
            changenamerandon.SetActive(false);
            nicknameinput.SetActive(false);
        }
    }
    private void changegas_callback(object args)
    {
        // The shop buttons destroy this panel first and then open the shop. Getting back to the
        // account view needs a new Instance() and SetVisible call.
        Clear();
        CashShop.OpenResShop();
    }
    private void changejing_callback(object args)
    {
        Clear();
        CashShop.OpenResShop();
    }
    private void changejunfei_callback(object args)
    {
        Clear();
        CashShop.OpenArmyFeeShop();
    }
    private void changename_callback(object args)
    {
        // The main panel is only deactivated, not destroyed, while the popup is open. The popup's
        // input starts with the current nickname.
        myui.SetActive(false);
        myui2 = UIManager.InstantiateToParent(NICHNAME_UI_PATH, "/UIRoot/Camera/Stretch/StretchPanel", "NickName").gameObject;
        myui2.transform.Find("nicknameinput").gameObject.GetComponent<UIInput>().value = UserData.Instance.Nickname;
        // EventDelegate binds OnNameChange by its method name, so renaming that method breaks this
        // binding.
        myui2.transform.Find("nicknameinput").gameObject.GetComponent<UIInput>().onChange.Add(new EventDelegate(this, "OnNameChange"));
        UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(myui2.transform.Find("changenamerandon")), changenamerandon_callback);
        UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(myui2.transform.Find("no")), changenamecancel_callback);
        UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(myui2.transform.Find("yes")), changenamecertain2_callback);
        // yes and fyes call the same handler. Only one of them is visible, chosen from
        // firstsetnickname.
        UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(myui2.transform.Find("fyes")), changenamecertain2_callback);
        // firstsetnickname comes from the server in OnNicknameChange. A value of 0 shows the fyes
        // button, and any other value shows yes.
        if(firstsetnickname==0)
        {
            myui2.transform.Find("yes").gameObject.SetActive(false);
            myui2.transform.Find("fyes").gameObject.SetActive(true);
        }
        else
        {
            myui2.transform.Find("yes").gameObject.SetActive(true);
            myui2.transform.Find("fyes").gameObject.SetActive(false);
        }

    }
    /// <summary>
    /// 修改昵称
    /// </summary>
    private void OnNameChange()
    {
        // Runs on input changes and rewrites the text without spaces, full-width spaces, newlines
        // or semicolons. For example, 'a b;c' becomes 'abc', and input made only of spaces becomes
        // empty, which the confirm handlers then reject.
        if (myui2 == null) return;
        string value = myui2.transform.Find("nicknameinput").gameObject.GetComponent<UIInput>().value;
        string tmpValue = string.Empty;
        for (int i = 0; i < value.Length; i++)
        {
            if (value[i] != ' ' && value[i] != '　' && value[i] != '\n'&&value[i]!=';')
            {
                tmpValue += value[i];
            }
        }
        myui2.transform.Find("nicknameinput").gameObject.GetComponent<UIInput>().value = tmpValue;
    }
    private void changenamecertain_callback(object args)
    {        if (nicknameinput.GetComponent<UIInput>().value == string.Empty)
        {
            AlertDialog.ShowDialog(OnShowTip, null, "提示", "昵称不能为空!", new string[] { "确定" }, AlertDialog.Style.Error);
            return;
        }
        else if (nicknameinput.GetComponent<UIInput>().value == UserData.Instance.Nickname)
        {
            AlertDialog.ShowDialog(OnShowTip, null, "提示", "请修改昵称!", new string[] { "确定" }, AlertDialog.Style.Error);
            return;
        }
        // This path uses the nickname widgets on the main panel. Once both checks pass, the
        // widgets are hidden and the name is sent with RPC id 1024.
        changenamecertain.SetActive(false);
        changenamerandon.SetActive(false);
        nicknameinput.SetActive(false);
        List<object> i_params;
        i_params = new List<object>() { nicknameinput.GetComponent<UIInput>().value };
        TcpRpc.Call(1024, i_params);
    }
    private void changenamecertain2_callback(object args)
    {
        if(myui2==null)
        {
            return;
        }
        // Runs the same checks as changenamecertain_callback, but on the popup's input: empty
        // first, then unchanged from UserData.Instance.Nickname. Each failed check shows an error
        // dialog and leaves the popup open.
        if (myui2.transform.Find("nicknameinput").gameObject.GetComponent<UIInput>().value == string.Empty)
        {
            AlertDialog.ShowDialog(OnShowTip, null, "提示", "昵称不能为空!", new string[] { "确定" }, AlertDialog.Style.Error);
            return;
        }
        else if (myui2.transform.Find("nicknameinput").gameObject.GetComponent<UIInput>().value == UserData.Instance.Nickname)
        {
            AlertDialog.ShowDialog(OnShowTip, null, "提示", "请修改昵称!", new string[] { "确定" }, AlertDialog.Style.Error);
            return;
        }
        List<object> i_params;
        i_params = new List<object>() { myui2.transform.Find("nicknameinput").gameObject.GetComponent<UIInput>().value };
        TcpRpc.Call(1024, i_params);
        // The popup is closed as soon as the request is sent, whatever the server later answers.
        changenamecancel_callback(null);
    }
    private void changenamecancel_callback(object args)
    {
        if (myui2 != null)
        {
            // Only the popup is destroyed. The main panel, deactivated in changename_callback, is
            // not shown again here.
            Destroy(myui2);
            myui2 = null;
        }
    }
    /// <summary>
    /// 昵称随机
    /// </summary>
    /// <param name="json"></param>
    private void changenamerandon_callback(object json)
    {
        if(myui2)
        {
            // Does nothing once the popup is gone. Otherwise it replaces the input with
            // NickNameInfo.RandomNickName().
            myui2.transform.Find("nicknameinput").gameObject.GetComponent<UIInput>().value = NickNameInfo.RandomNickName();
        }
    }
    private void changeprotecttime_callback(object json)
    {
        Clear();
        CashShop.OpenProtectShop();
    }
    IEnumerator YieldSetActive(float waitTime)
    {
        // 0.5 s covers both the 0.25 s background fade and the 0.5 s slide-out started in
        // SetVisible(false).
        yield return new WaitForSeconds(waitTime);
        Clear();
    }
    /// <summary>
    /// 对象实例
    /// </summary>
    private static AccountInformation instance;

    public static AccountInformation Instance()
    {
        // Builds the panel on first use: it instantiates the prefab under the stretch panel and
        // adds this component, whose Awake binds the widgets and hides the panel. While instance
        // is set, the existing component is returned, so repeated calls do not create another
        // panel.
        if (instance == null)
        {
            myui = UIManager.InstantiateToParent(MAIN_UI_PATH, "/UIRoot/Camera/Stretch/StretchPanel", "AccountInformation").gameObject;
            if (myui.GetComponent<AccountInformation>() == null)
            {
                instance = myui.AddComponent<AccountInformation>();
            }
        }
        return instance;
    }

    //事件处理回调
    public static void OnNicknameChange(object json)
    {
        // Expects a list whose first item is a dictionary with 'nickname' and 'firstSetNickname'.
        // The casts throw on any other shape.
        List<object> listTemp = (List<object>)json;
        Dictionary<string, object> o_params = (Dictionary<string, object>)listTemp[0];
        string nickname = (string)o_params["nickname"];
        UserData.Instance.Nickname = nickname;
        MainInfo.Refresh();
        // The label is updated only when a panel exists. Otherwise InitUI picks up the new name
        // from UserData on the next show.
        if (instance)
            instance.nickname.GetComponent<UILabel>().text = nickname;
        // Stored for the next popup, where it decides between the yes and fyes buttons.
        firstsetnickname = Convert.ToInt32(o_params["firstSetNickname"]);
    }
    public static void OnChangeNickname(object json)
    {
        List<object> listTemp = (List<object>)json;
        int i_params= Convert.ToInt32(listTemp[0]);
        // The first list item is a result code: 0 success, 1 invalid name, 2 name taken, 3 not
        // enough army funds. Any other value shows no dialog.
        switch (i_params)
        {
            case 0:
                AlertDialog.ShowDialog(OnShowTip, null, "提示", "昵称修改成功!", new string[] { "确定" }, AlertDialog.Style.UnEnough);
                break;
            case 1:
                AlertDialog.ShowDialog(OnShowTip, null, "提示", "昵称不合法!", new string[] { "确定" }, AlertDialog.Style.Error);
                break;
            case 2:
                AlertDialog.ShowDialog(OnShowTip, null, "提示", "昵称已存在!", new string[] { "确定" }, AlertDialog.Style.Error);
                break;
            case 3:
                AlertDialog.ShowDialog(OnShowTip, null, "提示", "军费不足!", new string[] { "确定" }, AlertDialog.Style.Error);
                break;
        }
    }

    /// <summary>
    /// A shared no-op dialog callback, because the dialogs shown here need no follow-up action.
    /// </summary>
    public static void OnShowTip(bool isSure, object args)
    {
    }
}
