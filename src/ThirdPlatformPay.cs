/*
 * Builds and dispatches a payment request for whichever third-party channel the game was
 * configured for. CallPay stores the chosen good on the scene instance and asks the server for an
 * order over RPC. OnRpcGetOrderCode unpacks the reply and, on success, OnCallPay assembles a
 * common key/value set. GetUnityCallPayData then routes that set through the channel's entry in
 * getPayDataFuncs, which may add channel-specific fields before serializing it to JSON for
 * ThirdPlatformLogin.UnityCallPay. Instance is set in Awake, so the component must be awake in a
 * scene before any static entry point is used.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using MiniJSON;

public class ThirdPlatformPay : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake; GetInstance, CallPay and OnRpcGetOrderCode all dereference it without a
    /// null check.
    /// </summary>
    private static ThirdPlatformPay Instance;

    /// <summary>
    /// Each implementation receives the shared data set built in OnCallPay and returns the JSON
    /// string handed to the SDK.
    /// </summary>
    private delegate string OpenPayFunc(Dictionary<string, object> json);

    /// <summary>
    /// Several channels share one builder (GetIOSPayData, GetAiBeiPayData), and many builders only
    /// serialize unchanged. A channel missing from this table makes GetUnityCallPayData return
    /// null, and then no SDK call is made.
    /// </summary>
    private static Dictionary<ConfigDef.ChanelId, OpenPayFunc> getPayDataFuncs = new Dictionary<ConfigDef.ChanelId, OpenPayFunc>()
    {
      {ConfigDef.ChanelId.WanDouJia,GetWanDouJiaPayData},
      {ConfigDef.ChanelId.QiHoo,GetQiHooPayData},
      {ConfigDef.ChanelId.XiaoMi,GetXiaoMiPayData},
      {ConfigDef.ChanelId.KuaiYong,GetIOSPayData},
      {ConfigDef.ChanelId.DuoKu,GetDuoKuPayData},
      {ConfigDef.ChanelId.PP,GetIOSPayData},
      {ConfigDef.ChanelId.NineOneIOS,GetIOSPayData},
      {ConfigDef.ChanelId.Itools,GetIOSPayData},
      {ConfigDef.ChanelId.Tongbutui,GetIOSPayData},
      {ConfigDef.ChanelId.Haima,GetIOSPayData},
      {ConfigDef.ChanelId.Lenovo,GetLenovoPayData},
      {ConfigDef.ChanelId.UC,GetUCPayData},
      {ConfigDef.ChanelId.HuaWei,GetHuaWeiPayData},
      {ConfigDef.ChanelId.AnZhi,GetAnZhiPayData},
      {ConfigDef.ChanelId.YouKu,GetYouKuPayData},
      {ConfigDef.ChanelId.AiBei,GetAiBeiPayData},
      {ConfigDef.ChanelId.Mt17173,GetAiBeiPayData},
      {ConfigDef.ChanelId.JiYouWang,GetAiBeiPayData},
      {ConfigDef.ChanelId.MoJiChina,GetAiBeiPayData},
      {ConfigDef.ChanelId.NDuo,GetAiBeiPayData},
      {ConfigDef.ChanelId.Muzhiwan,GetMuZhiWanPayData},
      {ConfigDef.ChanelId.JinLi,GetJinLiPayData},
      {ConfigDef.ChanelId.NineOneAndroid,GetNineOneAndroidPayData},
      {ConfigDef.ChanelId.Vivo,GetVivoPayData},
      {ConfigDef.ChanelId.JiFeng,GetJiFengPayData},
      {ConfigDef.ChanelId.YingYongHui,GetYingYongHuiPayData},
      {ConfigDef.ChanelId.KooHoo,GetKooHooPayData},
    };

    //unity->java 支付请求时打包的数据 (实现 unity call sdk pay)
    private static string GetUnityCallPayData(Dictionary<string, object> data)
    {
        // A null set is replaced by an empty dictionary so the channel builder can still add keys;
        // builders that read json["goodId"] still need that key present.
        if (null == data)
        {
            Debug.LogWarning("Warning pay data is null!");
            data = new Dictionary<string, object>();
        }
        OpenPayFunc func = null;
        // TryGetValue leaves func null when the channel has no entry, which selects the early
        // return below.
        getPayDataFuncs.TryGetValue(Config.chanelId, out func);
        if (null == func)
        {
            UtilLog.LogNormal(
                "no open pay function func found for channel id :\t"
                + Config.chanelId + " data="+data
            );
            return null;
        }
        return func(data);
    }


    #region Get Pay Data func

    private static string GetWanDouJiaPayData(Dictionary<string, object> json)
    {
        string payParamsData = Json.Serialize(json);
        return payParamsData;
    }

    private static string GetQiHooPayData(Dictionary<string, object> json)
    {
        // Dictionary.Add throws if the key already exists, so keys added by any builder must
        // differ from those OnCallPay sets (money, subject, desc, orderId, platformOrderId,
        // platformSign, notifyUrl, goodId, uid, nickName, submitTime).
        json.Add("token", Login.login_SDK_token);
        json.Add("qihooUid", Login.login_SDK_uid);
        string result = Json.Serialize(json);
        return result;
    }

    private static string GetXiaoMiPayData(Dictionary<string, object> json)
    {
        // All extra player fields are sent as strings; level is derived from accumulated
        // experience rather than read directly.
        json.Add("nowJunFei", UserData.Instance.Gold.ToString());
        json.Add("vipLevel", VipCtrl.vipLevel + "");
        json.Add("level", ExpInfo.GetLevelByExp(UserData.Instance.Exp).ToString());
        json.Add("alliance", AllianceDataStore.Alliance.Name);
        json.Add("serverName", Login.chosedServerName);
        string result = Json.Serialize(json);
        return result;
    }

    private static string GetIOSPayData(Dictionary<string, object> json)
    {
        string result = Json.Serialize(json);
        return result;
    }

    private static string GetDuoKuPayData(Dictionary<string, object> json)
    {
        string result = Json.Serialize(json);
        return result;
    }

    private static string GetLenovoPayData(Dictionary<string, object> json)
    {
        // Reads the goodId that OnCallPay stored and maps it to the channel ware id before
        // serializing.
        json.Add("waresid", GoodsInfo.GetWareId((string)(json["goodId"])));
        string payParamsData = Json.Serialize(json);
        return payParamsData;
    }

    private static string GetUCPayData(Dictionary<string, object> json)
    {
        //do not allow continuously pay on ucgame sdk
        json.Add("allowContinuousPay", false);
        json.Add("serverId", LoginedServerInfo.serverId);
        // grade is the player level computed from experience, converted to a string.
        json.Add("grade", ExpInfo.GetLevelByExp(UserData.Instance.Exp).ToString());
        string payParamsData = Json.Serialize(json);
        return payParamsData;
    }

    private static string GetAnZhiPayData(Dictionary<string, object> json)
    {
        string payParamsData = Json.Serialize(json);
        return payParamsData;
    }

    private static string GetAiBeiPayData(Dictionary<string, object> json)
    {
        json.Add("waresid", GoodsInfo.GetWareId((string)(json["goodId"])));
        string payParamsData = Json.Serialize(json);
        return payParamsData;
    }

    private static string GetYingYongHuiPayData(Dictionary<string, object> json)
    {
        json.Add("waresid", GoodsInfo.GetWareId((string)(json["goodId"])));
        string payParamsData = Json.Serialize(json);
        return payParamsData;
    }

    private static string GetMuZhiWanPayData(Dictionary<string, object> json)
    {
        string payParamsData = Json.Serialize(json);
        return payParamsData;
    }

    private static string GetJinLiPayData(Dictionary<string, object> json)
    {
        string result = Json.Serialize(json);
        return result;
    }

    private static string GetNineOneAndroidPayData(Dictionary<string, object> json)
    {
        string result = Json.Serialize(json);
        return result;
    }

    private static string GetYouKuPayData(Dictionary<string, object> json)
    {
        string result = Json.Serialize(json);
        return result;
    }

    private static string GetHuaWeiPayData(Dictionary<string, object> json)
    {
        string result = Json.Serialize(json);
        return result;
    }

    private static string GetVivoPayData(Dictionary<string, object> json)
    {
        string result = Json.Serialize(json);
        return result;
    }

    private static string GetJiFengPayData(Dictionary<string, object> json)
    {
        string result = Json.Serialize(json);
        return result;
    }

    private static string GetKooHooPayData(Dictionary<string, object> json)
    {
        json.Add("serverId", LoginedServerInfo.serverId);
        string payParamsData = Json.Serialize(json);
        return payParamsData;
    }




    #endregion Get Pay Data func

    #region Static Interface
    public static ThirdPlatformPay GetInstance()
    {
        return Instance;
    }

    //static callPay只在shop界面的点击事情里面可能没有加载loading
    public static void CallPay(string goodId, string msg)
    {
        // goodId is kept on the instance because the order reply arrives later through
        // OnRpcGetOrderCode, which is static and reaches it only via Instance.
        GetInstance().goodId = goodId;
        GetInstance().RpcGetOrderCode(goodId);
    }

    private string goodId;

    /// <summary>
    /// Checks ThirdPlatformLogin.openPayFuncs, not getPayDataFuncs, so a channel can pass this test
    /// and still produce no payload.
    /// </summary>
    public static bool IsCanOpenJunFeiList()
    {
        return ThirdPlatformLogin.openPayFuncs.ContainsKey(Config.chanelId);
    }

    public static string notifyUrl;
    private void OnCallPay(string orderId, string notifyUrl, string platformOrderId, string platformSign, string submitTime)
    {
        Debug.Log("orderId is :\t " + orderId);
        // With no stored good there is nothing to price; nothing is sent, and the caller still
        // hides the loading indicator afterwards.
        if (string.IsNullOrEmpty(goodId))
        {
            return;
        }
        
        #region prepare data
        int junfei = GoodsInfo.GetPrice(goodId);
        if(ConfigDef.ChanelId.JiFeng == Config.chanelId || ConfigDef.ChanelId.HuaWei == Config.chanelId
                || ConfigDef.ChanelId.Vivo == Config.chanelId)
        {
            //机锋，华为，vivo 只能传入元，但是商城显示商品RMB，为了方便只好这么做
            //苹果iap渠道 服务器发放元宝的时候已经除以过 100了 这里传入的是分
            junfei /= 100;
        }
        
        string body = GoodsInfo.GetGoodName(goodId);
        string description = GoodsInfo.GetDesc(goodId);
        #endregion prepare data
          
        Dictionary<string, object> datas = new Dictionary<string, object>();
        datas.Add("money", junfei);//计费点
        datas.Add("subject", body);//计费点名称 游客模式下此参数服务器会做丢弃处理
        datas.Add("desc", description);//计费点描述
        datas.Add("orderId", orderId);//訂單號
        datas.Add("platformOrderId", platformOrderId);
        datas.Add("platformSign", platformSign);
        datas.Add("notifyUrl", notifyUrl);
        datas.Add("goodId", goodId);
        datas.Add("uid", ClientStore.GetUserId());
        datas.Add("nickName", UserData.Instance.Nickname);
        datas.Add("submitTime", submitTime); //金立时间格式不同 默认 为空字符
        
        // A null result means the channel has no builder, so the SDK is not called.
        string data = GetUnityCallPayData(datas);
        if(null != data)
        {
            ThirdPlatformLogin.UnityCallPay(data);
        }      
    }

    public void RpcGetOrderCode(string goodId)
    {
        // Payload order is channel id as int, good id, then a constant 1; the server reply is
        // handled in OnRpcGetOrderCode.
        List<object> data = new List<object>
        {
            (int)Config.chanelId,
            goodId,
            1
        };

        TcpRpc.Call(RpcDispatch.RPC_SERVER_REQ_ORDER_CODE
            , data);
    }

    public static void OnRpcGetOrderCode(object data)
    {
        // The reply is expected as [retCode, orderId, notifyUrl, dictionary]; the casts throw if
        // the server sends other types.
        List<object> list = (List<object>)data;
        int retCode = Convert.ToInt32(list[0]);
        string orderId = (string)list[1];
        string notifyUrl = (string)list[2];
        string platformOrderId = String.Empty;
        string platformSign = String.Empty;
        string submittime = String.Empty;
        Dictionary<string, object> ssCodeResult = (Dictionary<string, object>)list[3];

        //非金立渠道且下订单返回了平台订单数据时，客户端就把数据打包给SDK
        if (Config.chanelId != ConfigDef.ChanelId.JinLi && ssCodeResult.Count >= 2)
        {
            platformOrderId = (string)ssCodeResult["platform_orderid"];
            platformSign = (string)ssCodeResult["sign"];
        }

        if (Config.chanelId == ConfigDef.ChanelId.JinLi)
        {
            // Gionee (JinLi) reads only submit_time and never the platform order fields; other
            // channels keep submittime empty.
            submittime = (string)ssCodeResult["submit_time"];
        }

        // A retCode of 0 is the failure case; orderId then carries the text shown in the error
        // dialog instead of an order number.
        if (retCode == 0)
        {
            AlertDialog.ShowDialog(null, null, "提示", orderId, new string[] { "确定" }, AlertDialog.Style.Error);
            CashShop.ShowOrHideLoading(false);
          
            return;
        }
        
        // The loading indicator is hidden after OnCallPay returns, whether or not a payload was
        // sent.
        Instance.OnCallPay(orderId, notifyUrl, platformOrderId, platformSign, submittime);
        CashShop.ShowOrHideLoading(false);
    }
    #endregion

    void Awake()
    {
        Instance = this;
    }
    /// <summary>
    /// The success, error and back-to-game handlers all do the same thing: hide the shop loading
    /// indicator.
    /// </summary>
    public void OnSdkPaySuccess(string msg)
    {
        Debug.Log("OnSdkPaySuccess=" + msg);
        CashShop.ShowOrHideLoading(false);
    }

    public void OnSdkPayError(string msg)
    {
        Debug.Log("OnSdkPayError=" + msg);
        CashShop.ShowOrHideLoading(false);
    }

    public void OnBackToGame(string msg)
    {
        CashShop.ShowOrHideLoading(false);
    }

    /// <summary>
    /// The KuaiYong variant first returns to the login panel; the NineOne variant below skips that
    /// step.
    /// </summary>
    public void BeforeKYSDKLogin(string msg)
    {
        Login.BackToLoginPanel();
        Login.BeforeSDKLogin();
    }

    public void BeforeNineOneSDKLogin(string msg)
    {
        Login.BeforeSDKLogin();
    }

    public void AutoHideLoadingByTime(int secends)
    {
        // HideShopLoading is scheduled through TimeManager with an empty argument, which it
        // ignores.
        TimeManager.RunAfterTime(secends,HideShopLoading,String.Empty);
    }

    public void HideShopLoading(object args)
    {
        CashShop.ShowOrHideLoading(false);
    }
}
