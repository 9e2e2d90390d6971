using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The announcement panel. The notices are asked for at login (GetNoticeData) and kept, so the
/// panel can be opened at any time; a reply while it is open refreshes it.
/// </summary>
public class Notice
{
	public class NoticeInfo
	{
		public string title;
		public string content;

		public NoticeInfo(object data)
		{
			Dictionary<string, object> dic = (Dictionary<string, object>)data;
			title = UtilMath.GetJsonString(dic["title"]);
			content = UtilMath.GetJsonString(dic["content"]);
		}
	}

	public static List<NoticeInfo> notices = new List<NoticeInfo>();

	private static Transform rootTr = null;

	public static void GetNoticeData()
	{
		TcpRpc.Call(RpcDispatch.RPC_SERVER_GET_NOTICE_INFO, new List<object>());
	}

	/// <summary>
	/// [{title, content}, ...]: the notices to show, in order.
	/// </summary>
	public static void InitNoticeData(object json)
	{
		notices.Clear();
		foreach (object item in (List<object>)json)
		{
			notices.Add(new NoticeInfo(item));
		}
		if (rootTr)
		{
			UpdateUI();
		}
	}

	public static void Open()
	{
		if (!rootTr)
		{
			rootTr = UIManager.GetOrCreateUIForAnyParent(UINotice.ROOT_NOTICE_PATH, UINotice.NAME_NOTICE_PANEL, "UI/Panels/" + UINotice.NAME_NOTICE_PANEL);
			if (!rootTr)
			{
				UtilLog.LogError("no notice panel:" + UINotice.PATH_NOTICE_PANEL);
				return;
			}
		}
		rootTr.gameObject.SetActive(true);
		UpdateUI();
	}

	public static void Close()
	{
		if (rootTr)
		{
			UIManager.DestoryUI(rootTr);
			rootTr = null;
		}
	}

	private static void UpdateUI()
	{
		UITextList textList = rootTr.Find(UINotice.NAME_NOTICE_CONTENT).GetComponent<UITextList>();
		textList.Clear();
		foreach (NoticeInfo notice in notices)
		{
			textList.Add(UtilString.FormatGreen(notice.title));
			textList.Add(notice.content);
		}
	}

	public static void OnCloseBtnClicked(UIEventSender evtSender)
	{
		AudioManager.PlaySecondLevelBtnAudio();
		Close();
	}
}
