using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// The mail panel: inbox, battle reports and the GM contact page share one panel built from the
/// Email prefab. The mails themselves are kept here, so EmailInbox, EmailBattleReport and EmailRead
/// build their views from them whenever the reply arrives.
/// </summary>
public class Email
{
	/// <summary>
	/// Which page the panel shows; ReadEmail is the single mail view of EmailRead.
	/// </summary>
	public enum EmailType
	{
		Email,
		Report,
		ReadEmail,
		Contact
	}

	/// <summary>
	/// Mail type 2 is a battle report; 0 (system) and 1 (GM reply) go to the inbox.
	/// </summary>
	public const int MAIL_TYPE_SYSTEM = 0;
	public const int MAIL_TYPE_GM = 1;
	public const int MAIL_TYPE_BATTLE = 2;

	private const string PATH_NO_ITEM_INFO = UIEmail.PATH_CONTENT_NODE + "/NoItemInfo";
	private const string PATH_LOADING = UIEmail.PATH_CONTENT_CAMERA + "/Loading";

	public static EmailType emailType = EmailType.Email;

	/// <summary>
	/// Mails by mailKey, as the last 1005 reply sent them.
	/// </summary>
	public static Dictionary<string, Dictionary<string, object>> EmailsSystem = new Dictionary<string, Dictionary<string, object>>();
	public static Dictionary<string, Dictionary<string, object>> EmailsBattle = new Dictionary<string, Dictionary<string, object>>();

	/// <summary>
	/// Total mail count from the unread-count reply (EmailInbox.S2CNewNum).
	/// </summary>
	public static int totalEmailCount = 0;

	private static Transform rootTr = null;

	public static void ShowEmail(EmailType type)
	{
		if (!rootTr)
		{
			Init();
			if (!rootTr)
			{
				return;
			}
		}
		MainInfo.JustUnActive();
		BuildingMenu.Hide();
		rootTr.gameObject.SetActive(true);
		ChangeTab(type);
		// The lists come back through OnReceiveMessage, which fills the page shown by then.
		EmailInbox.CallServerInfo();
	}

	private static void Init()
	{
		rootTr = UIManager.GetOrCreateUI(UIEmail.ROOT_EMAIL_PATH, UIEmail.NAME_EMAIL_PANEL, GetEmailPrefabPath(UIEmail.NAME_EMAIL_PANEL));
		if (!rootTr)
		{
			UtilLog.LogError("no email panel:" + UIEmail.PATH_EMAIL_PANEL);
		}
	}

	public static void Close()
	{
		if (!rootTr)
		{
			return;
		}
		rootTr.gameObject.SetActive(false);
		ClearUI();
		BuildingMenu.Show();
		MainInfo.JustActive();
	}

	/// <summary>
	/// Drops the panel and the kept mails; the next ShowEmail asks the server again.
	/// </summary>
	public static void Clear()
	{
		ClearUI();
		EmailsSystem.Clear();
		EmailsBattle.Clear();
		totalEmailCount = 0;
	}

	private static void ClearUI()
	{
		emailType = EmailType.Email;
		EmailFeedback.Clear();
		if (rootTr)
		{
			UIManager.DestoryUI(rootTr);
			rootTr = null;
		}
	}

	private static void ChangeTab(EmailType type)
	{
		emailType = type;
		if (EmailRead.GetInstance() != null)
		{
			EmailRead.GetInstance().DisableEmailRead();
		}
		bool isList = type != EmailType.Contact;
		SetActive(UIEmail.PATH_EMAIL_FEEDBACK, !isList);
		SetEmailPanelStatus(isList);
		SetTabBtnState(UIEmail.PATH_EMAIL_INBOX_BT, type == EmailType.Email);
		SetTabBtnState(UIEmail.PATH_EMAIL_REPORT_BT, type == EmailType.Report);
		SetTabBtnState(UIEmail.PATH_EMAIL_CONTACT_BT, type == EmailType.Contact);
		if (type == EmailType.Email)
		{
			EmailInbox.InitInbox();
		}
		else if (type == EmailType.Report)
		{
			EmailBattleReport.InitList();
		}
		else
		{
			ClearList();
			SetNoItemInfo(string.Empty, false);
			SetShowLoading(false);
		}
	}

	private static void SetTabBtnState(string btnPath, bool active)
	{
		Transform btnTr = UIManager.GetUITransform(btnPath);
		if (!btnTr || !btnTr.Find("Bg0"))
		{
			return;
		}
		btnTr.Find("Bg0").GetComponent<UISprite>().spriteName = active ? "btn4" : "bt3";
	}

	private static void SetActive(string path, bool active)
	{
		Transform tr = UIManager.GetUITransform(path);
		if (tr)
		{
			tr.gameObject.SetActive(active);
		}
	}

	/// <summary>
	/// Shows or hides the list page (the mail list and the head of the page shown); EmailRead hides
	/// it while one mail is read.
	/// </summary>
	public static void SetEmailPanelStatus(bool show)
	{
		SetActive(UIEmail.PATH_CONTENT_NODE, show);
		SetActive(UIEmail.PATH_EMAIL_HEAD, show && emailType != EmailType.Report);
		SetActive(UIEmail.PATH_EMAIL_REPORT_HEAD, show && emailType == EmailType.Report);
	}

	public static void SetNoItemInfo(string info, bool show)
	{
		Transform tr = UIManager.GetUITransform(PATH_NO_ITEM_INFO);
		if (!tr)
		{
			return;
		}
		tr.gameObject.SetActive(show);
		tr.GetComponent<UILabel>().text = info;
	}

	public static void SetShowLoading(bool show)
	{
		SetActive(PATH_LOADING, show);
	}

	/// <summary>
	/// Destroys the items at once, so items added in the same frame take the freed grid slots.
	/// </summary>
	public static void ClearList()
	{
		Transform parent = getScrollParent();
		if (!parent)
		{
			return;
		}
		for (int i = parent.childCount - 1; i >= 0; i--)
		{
			UnityEngine.Object.DestroyImmediate(parent.GetChild(i).gameObject);
		}
	}

	public static Transform getScrollParent()
	{
		return UIManager.GetUITransform(UIEmail.PATH_CONTENT_SCROLL_PARENT);
	}

	public static Camera getUICamera()
	{
		Transform cameraTr = UIManager.GetUITransform(UIHierarchy.PATH_UICAMERA);
		return cameraTr ? cameraTr.GetComponent<Camera>() : null;
	}

	public static string GetEmailPrefabPath(string panelName)
	{
		return string.Format("UI/Panels/Email/{0}", panelName);
	}

	public static string getTitle(int type)
	{
		switch (type)
		{
		case MAIL_TYPE_SYSTEM:
			return "系统邮件";
		case MAIL_TYPE_GM:
			return "客服回复";
		case MAIL_TYPE_BATTLE:
			return "战斗报告";
		}
		return "邮件";
	}

	/// <summary>
	/// The newest mail first.
	/// </summary>
	public static List<Dictionary<string, object>> GetSortMailList(Dictionary<string, Dictionary<string, object>> mails)
	{
		List<Dictionary<string, object>> list = new List<Dictionary<string, object>>(mails.Values);
		list.Sort((a, b) => Convert.ToInt32(b["create_time"]).CompareTo(Convert.ToInt32(a["create_time"])));
		return list;
	}

	public static bool IsCanUpdateEmailUI()
	{
		return rootTr && rootTr.gameObject.activeSelf;
	}

	/// <summary>
	/// EmailRead has told the server that an unread mail is read: one fewer on the badges.
	/// </summary>
	public static void OnReadEmail()
	{
		int unread = NewMessageCount.GetAmountType(NewMessageCount.NewsCountType.Email);
		if (unread > 0)
		{
			NewMessageCount.SetCount(unread - 1, NewMessageCount.NewsCountType.Email);
		}
	}

	#region 通讯协议
	/// <summary>
	/// The server sends the whole mail list: system and GM mails go to the inbox, type 2 to the
	/// battle reports. The page shown is rebuilt from it.
	/// </summary>
	public static void OnReceiveMessage(object json)
	{
		List<object> list = (List<object>)json;
		EmailsSystem.Clear();
		EmailsBattle.Clear();
		int unreadReports = 0;
		foreach (object item in list)
		{
			Dictionary<string, object> mail = (Dictionary<string, object>)item;
			string mailKey = (string)mail["mailKey"];
			if (Convert.ToInt32(mail["type"]) == MAIL_TYPE_BATTLE)
			{
				EmailsBattle[mailKey] = mail;
				if (Convert.ToInt32(mail["status"]) == 0)
				{
					unreadReports++;
				}
			}
			else
			{
				EmailsSystem[mailKey] = mail;
			}
		}
		EmailBattleReport.UnreadCount = unreadReports;

		if (emailType == EmailType.Email)
		{
			EmailInbox.InitInbox();
		}
		else if (emailType == EmailType.Report)
		{
			EmailBattleReport.InitList();
		}
	}
	#endregion

	#region 按钮
	public static void OnCloseBtOnClick(UIEventSender sender)
	{
		AudioManager.PlaySecondLevelBtnAudio();
		Close();
	}

	public static void OnClickInboxBt(UIEventSender sender)
	{
		AudioManager.PlaySecondLevelBtnAudio();
		ChangeTab(EmailType.Email);
	}

	public static void OnClickReportBt(UIEventSender sender)
	{
		AudioManager.PlaySecondLevelBtnAudio();
		ChangeTab(EmailType.Report);
	}

	public static void OnClickContactBt(UIEventSender sender)
	{
		AudioManager.PlaySecondLevelBtnAudio();
		ChangeTab(EmailType.Contact);
	}
	#endregion
}
