using System;
using System.Collections;

/// <summary>
/// 登录界面UI路径
/// 在编辑器修改后需要同时修改此文件
/// </summary>
public class UILogin
{
    /// <summary>
    /// 登录界面主界面路径
    /// </summary>
    public const string ROOT_LOGIN_PATH = "/UIRoot/Camera/Stretch/StretchPanel";
    /// <summary>
    /// 登录界面父节点
    /// </summary>
    public const string NAME_LOGIN_PANEL = "LoginPanel";
    /// <summary>
    /// 登录界面父节点路径
    /// </summary>
    public const string PATH_LOGIN_PANEL = ROOT_LOGIN_PATH + "/" + NAME_LOGIN_PANEL;
    /// <summary>
    /// 登录界面内部节点
    /// </summary>
    public const string NAME_LOGIN_COTROL_NODE = "LoginControl";
    /// <summary>
    /// 登录界面内部节点路径
    /// </summary>
    public const string PATH_LOGIN_COTROL_NODE = PATH_LOGIN_PANEL + "/" + NAME_LOGIN_COTROL_NODE;

    /// <summary>
    /// SDK登录界面内部节点
    /// </summary>
    public const string NAME_LOGIN_SDKCOTROL_NODE = "SDKLoginCtrl";
    /// <summary>
    /// SDK登录界面内部节点路径
    /// </summary>
    public const string PATH_LOGIN_SDKCOTROL_NODE = PATH_LOGIN_PANEL + "/" + NAME_LOGIN_SDKCOTROL_NODE;

    /// <summary>
    /// 登录按钮
    /// </summary>
    public const string NAME_LOGIN_PANEL_LOGINBT = "LoginBt";
    /// <summary>
    /// 登录按钮路径
    /// </summary>
    public const string PATH_LOGIN_PANEL_LOGINBT = PATH_LOGIN_COTROL_NODE + "/" + NAME_LOGIN_PANEL_LOGINBT;

    /// <summary>
    /// SDK登录按钮
    /// </summary>
    public const string NAME_LOGIN_PANEL_SDKLOGINBT = "LoginBt";
    /// <summary>
    /// SDK登录按钮
    /// </summary>
    public const string PATH_LOGIN_PANEL_SDKLOGINBT = PATH_LOGIN_SDKCOTROL_NODE + "/" + NAME_LOGIN_PANEL_SDKLOGINBT;

    /// <summary>
    /// 登录注册界面昵称
    /// </summary>
    public const string NAME_LOGIN_NAME_INPUT = "Name";
    /// <summary>
    /// 登录注册界面昵称
    /// </summary>
    public const string PATH_LOGIN_NAME_INPUT = PATH_LOGIN_COTROL_NODE + "/" + NAME_LOGIN_NAME_INPUT;

    /// <summary>
    /// 登录注册界面密码
    /// </summary>
    public const string NAME_LOGIN_PASSWOR_INPUT = "Password";
    /// <summary>
    /// 登录注册界面密码
    /// </summary>
    public const string PATH_LOGIN_PASSWOR_INPUT = PATH_LOGIN_COTROL_NODE + "/" + NAME_LOGIN_PASSWOR_INPUT;

    /// <summary>
    /// Both login buttons go to the same handler, so the handler cannot tell the normal and the SDK
    /// login apart from this table. The two keys have to stay distinct, or Hashtable initialisation
    /// throws.
    /// </summary>
    public static Hashtable clickEventTable = new Hashtable { // full path, callback
        {PATH_LOGIN_PANEL_LOGINBT, new UIStaticEvent.EventHandler(Login.LoginBtOnClick)},
        {PATH_LOGIN_PANEL_SDKLOGINBT, new UIStaticEvent.EventHandler(Login.LoginBtOnClick)},
    };
}
