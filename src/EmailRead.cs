/*
 * Shows one mail in a read view. Show hides the mail list panel, switches Email to read mode,
 * activates this object and fills the title, elapsed time and body from a message dictionary.
 * Unread mails (status 0) are reported to the server through CallReadEmail. Clear hides the view
 * and returns Email to list mode, while DisableEmailRead only hides and resets. The static
 * instance is set in Awake, so Show does nothing until Awake has run.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class EmailRead : MonoBehaviour {
	public UILabel titleL;					// 邮件标题
	public UILabel beforTimeL;				// 邮件过去的时间
	public UITextList contentL;				// 邮件的内容
	
	private string mailKey;                  //key
	private int status;
	
	private Transform emailRead;
	private static EmailRead instance;

	public static void Show(Dictionary<string, object> message)
	{
		if (GetInstance() == null)
		{
			return;
		}

		Email.SetEmailPanelStatus(false);
		Email.emailType = Email.EmailType.ReadEmail;
		GetInstance().Active(true);
		GetInstance ().setValue (message);
	}

	public void Active(bool active)
	{
		gameObject.SetActive(active);
	}

	public void setValue(Dictionary<string, object> message)
	{
		mailKey = message ["mailKey"] as string;
		int createTime = Convert.ToInt32 (message ["create_time"]);
		int expireTime = Convert.ToInt32 (message ["expire_time"]);
		status = Convert.ToInt32 (message ["status"]);
		if (status == 0)
		{
			// Must run after mailKey is assigned above, because CallReadEmail reads the key
			// through the static instance.
			CallReadEmail();
		}
		//将他替换掉
		if (message.ContainsKey ("status"))
		{
			message.Remove("status");
		}
		// The caller's dictionary gets status 1 in place of 0 through the pre-increment. Other
		// values are written back unchanged.
		message.Add("status", status == 0 ? ++status : status);

		int type  = Convert.ToInt32 (message ["type"]);

		//邮件时间
		string lefttime = UtilMath.getLeftTime(UtilMath.UnixTimeStempNow() - createTime);
		beforTimeL.text = lefttime;
		//邮件内容
		Dictionary<string, object> details = message["details"] as Dictionary<string, object>;
		titleL.text = Email.getTitle (type);
		if (type == 0)
		{
			string content = details["content"].ToString();
			// UITextList.Add appends, so lines from an earlier mail stay until Clear or
			// DisableEmailRead empties the list.
			contentL.Add (content);
		}
		else if (type == 1)
		{
			string answer = details["answer"].ToString();
			string question = details["question"].ToString();
			// NGUI color tags show the question in green and the answer in red, and "[-]" ends
			// each color.
			answer = "[ff0000]" + answer + "[-]";
			question = "[00ff00]" + question + "[-]";
			contentL.Add(question);
			contentL.Add (answer);
		}
	}
	//请求服务器设置此邮件为已读状态
	public static void CallReadEmail() {
		if (string.IsNullOrEmpty (instance.mailKey)) {
			return;
		}
		
		List<object> param;
		List<object> temp = new List<object> ();
		temp.Add (instance.mailKey);
		param = temp;
		TcpRpc.Call (1020, param);
		
		Email.OnReadEmail ();
	}
	
	void Awake() {
		instance = this;
		
		Active(false);
	}
	
	public static EmailRead GetInstance()
	{
		return instance;
	}
	
	public static void OnBackClick(UIEventSender sender) {
		EmailRead.GetInstance().Clear();
	}
	
	public void Clear() {
		Clear(false);
	}
	
	public void Clear(bool isActive) {
		Active(isActive);

		mailKey = null;
		status = 0;
		titleL.text = string.Empty;
		beforTimeL.text = string.Empty;
		contentL.Clear();
		
		Email.emailType = Email.EmailType.Email;
		Email.SetEmailPanelStatus(true);
	}

	public void DisableEmailRead() {
		Active (false);
		mailKey = null;
		status = 0;
		titleL.text = string.Empty;
		beforTimeL.text = string.Empty;
		contentL.Clear();
	}
	
	public static bool IsActive()
	{
		// Checks the object at this fixed UI path rather than the instance.
		Transform email = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/Email/CenterPanel/EmailRead");
		return email.gameObject.activeSelf;
	}
}
