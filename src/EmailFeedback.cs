/*
 * Sends player feedback text to the server. OnReply reads the input field and the selected
 * category, then asks for confirmation. On confirm, sendMsg clears the field and calls RPC 1021
 * with the text and the category. The input component is cached in a static field that Clear
 * resets.
 */
using UnityEngine;
using System;

public class EmailFeedback : MonoBehaviour
{
    static UIInput msgLabel;
    /// <summary>
    /// Category index counted from 1; stays at 1 until a popup value is read.
    /// </summary>
    static int feedType = 1;
    public static void OnReply(UIEventSender sender)
    {
        AudioManager.PlaySecondLevelBtnAudio();
        string msgContent = getSendMsg();
        if (!string.IsNullOrEmpty(msgContent))
        {
            // The message is passed as the dialog's args and comes back to sendMsg as its second
            // parameter.
            AlertDialog.ShowDialog(new AlertDialog.Control(sendMsg), msgContent, "提示", "确定发送？", new string[] { "确定", "取消" }, AlertDialog.Style.Pay);
        }
    }

    static void sendMsg(bool isSure, object args)
    {
        if (!isSure) return;
        string msg = (string)args;
        // The input is cleared only after confirmation, so cancelling keeps the typed text.
        if (msgLabel != null) msgLabel.value = null;
        UtilLog.LogNormal(msg);
        CallServer(msg);
    }


    #region Email Server Send Method

    /// <summary>
    /// 发送信件给服务器
    /// </summary>
    /// <param name="msg">The message.</param>
    public static void CallServer(string msg)
    {
        System.Collections.Generic.List<object> param = new System.Collections.Generic.List<object>() { 
            msg,feedType
        };
        TcpRpc.Call(1021, param);
    }
    #endregion
    /// <summary>
    /// Gets the send message.
    /// </summary>
    /// <returns></returns>
    private static string getSendMsg()
    {
        // Looked up once and cached; Clear must reset it when the panel is rebuilt, or the field
        // keeps pointing at the old component.
        if (msgLabel == null)
            msgLabel = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/Email/CenterPanel/Feedback/Content").GetComponent<UIInput>();
        UIPopupList pl = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/Email/CenterPanel/Feedback/MailType").GetComponent<UIPopupList>();
        if (pl)
        {
            // The first popup item gives 1; a value missing from the items gives IndexOf -1, so
            // the category becomes 0.
            feedType = pl.items.IndexOf(pl.value) + 1;
        }
        string msg = msgLabel.value;
        if (string.IsNullOrEmpty(msg))
        {
            // Empty input shows an error and returns null, which makes OnReply skip the
            // confirmation.
            AlertDialog.ShowDialog(null, null, "提示", "发送内容不能为空", new string[] { "确定", "取消" }, AlertDialog.Style.Error);
            return null;
        }
        return msg;
    }

    public static void Clear()
    {
        msgLabel = null;
        feedType = 1;
    }


}
