using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// A single battle-report row: who attacked, the result, the resources and merit it cost or
/// brought, with a replay button and, while the attacker is on the revenge list, a revenge button.
/// </summary>
public class BattleReportItem : MonoBehaviour
{
	public UILabel nameL;
	public UILabel beforTimeL;
	public UILabel resultL;
	public UILabel percentL;
	public UILabel jungongL;
	public UILabel resourceL;
	public UILabel statusL;
	public Transform replayBtn;
	public Transform revengeBtn;

	private Dictionary<string, object> message;

	/// <summary>
	/// The report is a type 2 mail: details {uid, name, win, percent, jungong, replay} and resource
	/// {dark, cash, gold, mine}. An unread report is marked read as soon as it is shown.
	/// </summary>
	public void SetData(Dictionary<string, object> message)
	{
		this.message = message;
		Dictionary<string, object> details = (Dictionary<string, object>)message["details"];
		Dictionary<string, object> resource = (Dictionary<string, object>)message["resource"];
		int createTime = Convert.ToInt32(message["create_time"]);
		bool isWin = Convert.ToInt32(details["win"]) == 1;
		string uid = Convert.ToString(details["uid"]);

		nameL.text = Convert.ToString(details["name"]);
		beforTimeL.text = UtilMath.getLeftTime(UtilMath.UnixTimeStempNow() - createTime);
		resultL.text = isWin ? UtilString.FormatGreen("防守成功") : UtilString.FormatRed("防守失败");
		percentL.text = Convert.ToInt32(details["percent"]) + "%";
		jungongL.text = Convert.ToInt32(details["jungong"]).ToString();
		resourceL.text = string.Format("水晶:{0} 燃料:{1} 暗物质:{2}",
			UtilMath.FormatDouHao(Convert.ToInt32(resource["cash"])),
			UtilMath.FormatDouHao(Convert.ToInt32(resource["mine"])),
			UtilMath.FormatDouHao(Convert.ToInt32(resource["dark"])));

		UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(replayBtn), OnReplayClicked, Convert.ToString(details["replay"]), -1);
		bool canRevange = EmailBattleReport.IsCanRevange(uid);
		revengeBtn.gameObject.SetActive(canRevange);
		if (canRevange)
		{
			UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(revengeBtn), OnRevengeClicked, uid, -1);
		}

		bool isUnread = Convert.ToInt32(message["status"]) == 0;
		statusL.gameObject.SetActive(isUnread);
		if (isUnread)
		{
			SetRead();
		}
	}

	private void SetRead()
	{
		message["status"] = 1;
		TcpRpc.Call(RpcDispatch.RPC_SERVER_EMAIL_READ, new List<object>() { message["mailKey"] });
		if (EmailBattleReport.UnreadCount > 0)
		{
			EmailBattleReport.UnreadCount--;
		}
		EmailBattleReport.ReloadReportCount();
	}

	private static void OnReplayClicked(object args)
	{
		AudioManager.PlaySecondLevelBtnAudio();
		Email.Close();
		ReplayManager.StartReplay((string)args);
	}

	private static void OnRevengeClicked(object args)
	{
		AudioManager.PlaySecondLevelBtnAudio();
		if (!StarUserInfo.IsCanFight())
		{
			return;
		}
		Email.Close();
		TcpRpc.ReqStartPVP((string)args);
	}

	/// <summary>
	/// Links the row to the list's scroll camera, as the inbox rows do.
	/// </summary>
	private void Start()
	{
		UIDragCamera dc = transform.GetComponent<UIDragCamera>();
		if (dc != null)
		{
			dc.draggableCamera = UIManager.GetUITransform(UIEmail.PATH_CONTENT_CAMERA).GetComponent<UIDraggableCamera>();
		}
	}
}
