/*
 * Shows the settings panel as one lazily built instance held in static fields. Open builds the
 * panel on first use and then refreshes its values from AudioManager and ClientStore. Building it
 * instantiates the prefab, adds a Settings component for slider callbacks, finds the sliders and
 * account label, and hides buttons for listed channels. Close hides the panel and Clear destroys
 * it and drops every static reference, so the next Open builds it again. The static button
 * handlers play a click sound and route by login type and channel.
 */
using UnityEngine;


// 设置界面
public class Settings : MonoBehaviour
{
    /// <summary>
    /// Non-null means the panel currently exists; Open branches on this.
    /// </summary>
    private static Transform rootTr = null;
    private static UISlider bgSlider;
    private static UISlider effectSlider;
    /// <summary>
    /// The component added to the panel root, so slider callbacks can point at instance methods.
    /// </summary>
    private static Settings _instance;
    private static UILabel uidLabel;

    // 打开设置界面
    public static void Open()
    {
        // Close always calls Clear, so this is null after Close. The else branch only runs when
        // Open is called while the panel still exists.
        if (rootTr == null)
        {
            Init();
        }
        else
        {
            rootTr.gameObject.SetActive(true);
        }

        // Runs after either branch, so sliders and label are reset from current values each time
        // the panel opens.
        UpdateUI();
    }

    // 关闭界面
    public static void Close()
    {
        if (rootTr != null)
        {
            rootTr.gameObject.SetActive(false);
        }
        // The panel is destroyed rather than kept hidden for reuse.
        Clear();
    }

    public static void Clear()
    {
        bgSlider = null;
        effectSlider = null;
        uidLabel = null;

        if (rootTr != null)
        {
            _instance = null;
            UIManager.DestoryUI(rootTr);
            rootTr = null;
        }
    }

    // 初始化整个panel
    private static void Init()
    {
        string panelName = "SettingsPanel";
        string prefabPath = "UI/Settings/SettingsPanel";

        // Instantiated under the fixed stretch panel with the name "SettingsPanel". The absolute
        // lookups below and in the button helpers depend on that name.
        rootTr = UIManager.InstantiateToParent(prefabPath, "/UIRoot/Camera/Stretch/StretchPanel", panelName);

        _instance = rootTr.gameObject.AddComponent<Settings>();

        // Both sliders are named "EffectVolume" and are told apart only by their parent, BgAudio
        // or EffectAudio.
        bgSlider = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/SettingsPanel/BgAudio/EffectVolume").gameObject.GetComponent<UISlider>();
        effectSlider = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/SettingsPanel/EffectAudio/EffectVolume").gameObject.GetComponent<UISlider>();
        uidLabel = rootTr.Find("Account/Name").gameObject.GetComponent<UILabel>();

        // A channel in both lists ends with both buttons hidden. Each hide also recenters the
        // other button at x 0.
        if (Config.chanelId == ConfigDef.ChanelId.PP 
            || Config.chanelId == ConfigDef.ChanelId.QiHoo
            || Config.chanelId == ConfigDef.ChanelId.JinLi
            || Config.chanelId == ConfigDef.ChanelId.YingYongHui
            || Config.chanelId == ConfigDef.ChanelId.NineOneIOS 
            || Config.chanelId == ConfigDef.ChanelId.Lenovo 
            || Config.chanelId == ConfigDef.ChanelId.KooHoo 
            || Config.chanelId == ConfigDef.ChanelId.KuaiYong)
        {
            ShowLogOutBtn(false);
        }

        if (Config.chanelId == ConfigDef.ChanelId.SolsaVo
            || Config.chanelId == ConfigDef.ChanelId.WanDouJia
            || Config.chanelId == ConfigDef.ChanelId.QiHoo
            || Config.chanelId == ConfigDef.ChanelId.Muzhiwan
            || Config.chanelId == ConfigDef.ChanelId.AiBei
            || Config.chanelId == ConfigDef.ChanelId.Mt17173
            || Config.chanelId == ConfigDef.ChanelId.JinLi
            || Config.chanelId == ConfigDef.ChanelId.JiYouWang
            || Config.chanelId == ConfigDef.ChanelId.YouKu
            || Config.chanelId == ConfigDef.ChanelId.MoJiChina
            || Config.chanelId == ConfigDef.ChanelId.NDuo
            || Config.chanelId == ConfigDef.ChanelId.KooHoo
            || Config.chanelId == ConfigDef.ChanelId.Vivo || Config.chanelId == ConfigDef.ChanelId.Haima
            )
        {
            ShowUserCenterBtn(false);
        }

    }

    /// <summary>
    /// Shows or hides ChangeAccount and sets its label to nameBt. UserCenter then moves to x -100
    /// when ChangeAccount is visible, or to x 0 when it is alone.
    /// </summary>
    private static void SetShowLogOutBtnName(bool show, string nameBt)
    {
        if (rootTr == null)
        {
            return;
        }

        Transform goLogout = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/SettingsPanel/ChangeAccount");
        Transform gNotice = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/SettingsPanel/UserCenter");
        // Transform's bool conversion is Unity's null check, so nothing changes unless both
        // buttons are found.
        if (goLogout && gNotice)
        {
            goLogout.gameObject.SetActive(show);
            goLogout.GetComponentInChildren<UILabel>().text = nameBt;
            gNotice.localPosition = show ? new Vector3(-100f, -190f, 0f) : new Vector3(0f, -190f, 0f);
        }
    }

    private static void ShowLogOutBtn(bool show)
    {
        if (rootTr == null)
        {
            return;
        }

        Transform goLogout = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/SettingsPanel/ChangeAccount");
        Transform gNotice = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/SettingsPanel/UserCenter");
        if (goLogout && gNotice)
        {
            goLogout.gameObject.SetActive(show);
            gNotice.localPosition = show ? new Vector3(-100f, -190f, 0f) : new Vector3(0f, -190f, 0f);
        }
    }

    private static void ShowUserCenterBtn(bool show)
    {
        if (rootTr == null)
        {
            return;
        }

        Transform goLogout = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/SettingsPanel/ChangeAccount");
        Transform goNotice = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/SettingsPanel/UserCenter");
        if (goLogout && goNotice)
        {
            goNotice.gameObject.SetActive(show);
            // Mirror of ShowLogOutBtn: hides or shows UserCenter and repositions ChangeAccount the
            // same way.
            goLogout.localPosition = show ? new Vector3(-100f, -190f, 0f) : new Vector3(0f, -190f, 0f);
        }
    }

    // 更新UI上的值
    private static void UpdateUI()
    {
        bgSlider.value = AudioManager.bgVolume;
        // Assignment replaces any earlier callback, so reopening the panel does not stack
        // handlers.
        bgSlider.onDragFinished = _instance.OnBgVolumeChanged;

        effectSlider.value = AudioManager.effectVolume;
        effectSlider.onDragFinished = _instance.OnEffectVolumeChanged;

        // Shows the stored user id, which is empty if none was saved.
        uidLabel.text = ClientStore.GetUserId();
    }

    // 音乐音量改变时候的回调
    public void OnBgVolumeChanged()
    {
        // The volume is applied only when a drag finishes, not while the slider moves.
        AudioManager.SetBgAudioVolume(bgSlider.value);
    }

    // 音效音量改变时候的回调
    private void OnEffectVolumeChanged()
    {
        AudioManager.SetEffectAudioVolume(effectSlider.value);
    }

    // 切换账号
    public static void OnChangeAccountBtnClicked(UIEventSender evtSender)
    {
        AudioManager.PlaySecondLevelBtnAudio();

        // The game's own login returns to the login panel without an SDK logout. Most listed
        // channels return to the login panel and then log out of the SDK, two only log out, one
        // does nothing, and any other channel only logs out.
        if (Login.IsSolsavoLogin())
        {
            Login.BackToLoginPanel();
        }
        else if (Config.chanelId == ConfigDef.ChanelId.DuoKu)
        {
            Login.BackToLoginPanel();
            ThirdPlatformLogin.UnityCallSDKLogout();
        }
        else if (Config.chanelId == ConfigDef.ChanelId.QiHoo)
        {
            Login.BackToLoginPanel();
            ThirdPlatformLogin.UnityCallSDKLogout();
        }
        else if (Config.chanelId == ConfigDef.ChanelId.WanDouJia)
        {
            Login.BackToLoginPanel();
            ThirdPlatformLogin.UnityCallSDKLogout();
        }
        else if (Config.chanelId == ConfigDef.ChanelId.XiaoMi)
        {
            Login.BackToLoginPanel();
            ThirdPlatformLogin.UnityCallSDKLogout();
        }
        else if (Config.chanelId == ConfigDef.ChanelId.Muzhiwan)
        {
            Login.BackToLoginPanel();
            ThirdPlatformLogin.UnityCallSDKLogout();
        }
        else if (Config.chanelId == ConfigDef.ChanelId.AiBei)
        {
            Login.BackToLoginPanel();
            ThirdPlatformLogin.UnityCallSDKLogout();
        }
        else if (Config.chanelId == ConfigDef.ChanelId.Mt17173)
        {
            Login.BackToLoginPanel();
            ThirdPlatformLogin.UnityCallSDKLogout();
        }
        else if (Config.chanelId == ConfigDef.ChanelId.JiYouWang)
        {
            Login.BackToLoginPanel();
            ThirdPlatformLogin.UnityCallSDKLogout();
        }
        else if (Config.chanelId == ConfigDef.ChanelId.YouKu)
        {
            Login.BackToLoginPanel();
            ThirdPlatformLogin.UnityCallSDKLogout();
        }
        else if (Config.chanelId == ConfigDef.ChanelId.MoJiChina)
        {
            Login.BackToLoginPanel();
            ThirdPlatformLogin.UnityCallSDKLogout();
        }
        else if (Config.chanelId == ConfigDef.ChanelId.NDuo)
        {
            Login.BackToLoginPanel();
            ThirdPlatformLogin.UnityCallSDKLogout();
        }
        else if (Config.chanelId == ConfigDef.ChanelId.AnZhi)
        {
            ThirdPlatformLogin.UnityCallSDKLogout();
        }
        else if (Config.chanelId == ConfigDef.ChanelId.NineOneAndroid)
        {
            ThirdPlatformLogin.UnityCallSDKLogout();
        }
        else if (Config.chanelId == ConfigDef.ChanelId.KooHoo)
        {
        }
        else
        {
            ThirdPlatformLogin.UnityCallSDKLogout();
        }
    }

    // 点击关闭按钮
    public static void OnCloseBtnClicked(UIEventSender evtSender)
    {
        AudioManager.PlaySecondLevelBtnAudio();

        Close();

        // Volumes are saved after the panel is destroyed; the values are read from AudioManager,
        // not from the sliders.
        AudioManager.SaveAudioVolume();
    }

    // 调用sdk
    public static void OnUserCenterBtnClicked(UIEventSender evtSender)
    {
        AudioManager.PlaySecondLevelBtnAudio();

        // With the game's own login, a tip is shown and the SDK user center is not opened.
        if (Login.IsSolsavoLogin())
        {
            TinyTip.Instance().SetTip("该功能暂时未开放，敬请期待！");
            return;
        }

        ThirdPlatformLogin.UnityCallSDKUserCenter();
    }
}
