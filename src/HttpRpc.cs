/*
 * Static helpers that run HTTP calls as coroutines on the Net instance, plus readers that turn a
 * finished WWW into JSON, text or zlib-inflated text, returning null on error. ClientInvoke posts
 * an [rpcId, rpcData] JSON pair with the login token to clientInvokeURL, and OnClientInvoke
 * unpacks the compressed reply into entries, updating server time and dispatching each.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using MiniJSON;

public class HttpRpc: MonoBehaviour {

  /// <summary>
  /// Starts empty; ClientInvoke posts to whatever URL it holds at call time.
  /// </summary>
  public static string clientInvokeURL = string.Empty;

  /// <summary>
  /// Same as HttpRequest but returns silently when Net is not available.
  /// </summary>
  public static void HttpRequestWithoutLog(string url, Hashtable headers, WWWForm form, WWWCallback callback) {
    Net inst = Net.GetInstance ();
    if (null == inst) {
      return;
    }

    inst.StartCoroutine (inst.HttpSend (url, headers, form, callback));
  }

  public static void HttpRequest(string url, Hashtable headers, WWWForm form, WWWCallback callback) {
    Net inst = Net.GetInstance();
    if (null == inst) {
      UtilLog.LogError("net not inited when http request:" + url);
      return;
    }

    inst.StartCoroutine(inst.HttpSend(url, headers, form, callback));
  }

  /// <summary>
  /// Returns null both for a transport error and for text that fails to parse.
  /// </summary>
  public static object GetJsonResult(WWW www) {
    if (www.error != null) {
      UtilLog.LogError("get json result error:" + www.error);
      return null;
    }

    try {
      object json = Json.Deserialize (www.text);
      return json;
    } catch(Exception) {
      UtilLog.LogError("parse http json error:" + www.error);
      return null;
    }
  }

  public static string GetStringResult(WWW www) {
    if (www.error != null) {
      UtilLog.LogError("get string result error:" + www.error);
      return null;
    }

    return www.text;
  }

  public static string GetCompressedStringResult(WWW www) {
    if (www.error != null) {
      UtilLog.LogError("get compressed string result error:" + www.error);
      return null;
    }

    byte[] resultData = UtilCompress.zlibDecompress(www.bytes);
    string resultStr = UtilString.BytesToString(resultData);
    return resultStr;
  }

  public static void OnClientInvoke(WWW www) {
    string respData = HttpRpc.GetCompressedStringResult(www);
    if (respData == null || respData.Length == 0) {
      return;
    }

    UtilLog.LogNormal(string.Format("OnClientInvoke respData:{0}", respData));
    // The reply is an array of entries [results, rpcId, data, serverTime]; MiniJSON yields
    // integers as Int64, hence the double casts.
    List<object> rpcs = (List<object>)Json.Deserialize(respData);
    foreach (object rpc in rpcs) {
      List<object> rpcList = (List<object>)rpc;
      List<object> rpcResults = (List<object>)rpcList[0];
      int rpcId = (int)(Int64)rpcList[1];
      object rpcData = rpcList[2];
      int serverTime = (int)(Int64)rpcList[3];
      // Server time is updated before each dispatch, entry by entry.
      TimeManager.SetServerTime(serverTime);
      RpcDispatch.Dispatch(rpcId, rpcData);
    }
  }

  public static void ClientInvoke(int rpcId, object rpcData) {
    List<object> rpc = new List <object>();
    rpc.Add(rpcId);
    rpc.Add(rpcData);
    string rpcStr = MiniJSON.Json.Serialize (rpc);
    WWWForm form = new WWWForm();
    form.AddField("tokenKey", Login.tokenKey);
    form.AddField("params", rpcStr);
    HttpRequest(clientInvokeURL, null, form, OnClientInvoke);
  }
}
