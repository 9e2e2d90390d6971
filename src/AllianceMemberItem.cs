/*
 * Drives one row of the alliance member list: it caches its child labels and buttons, shows a
 * member's fields colored by online state, and sends the kick, demote, appoint and visit requests
 * over TcpRpc. The parent AllianceMembers must call InitComponents before any ApplyData, since
 * both read the cached children. Selection flows through AllianceMembers.SetSelectedItem: it calls
 * Deselect on the previous row, and the clicked row then runs RefreshPermission. RefreshPermission
 * decides which action buttons appear from the local user's title and this member's title, then
 * moves the visible buttons into place.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

public class AllianceMemberItem: MonoBehaviour
{
	public AllianceMember Member;

	private AllianceMembers members;
	private UILabel nameLabel;
	private UILabel levelLabel;
	private UILabel titleLabel;
	private UILabel expLabel;
	private UILabel rankLabel;
	private UILabel offlineLabel;
	private Transform assignmentBtnTr;
	private Transform fireBtnTr;
	private Transform kickBtnTr;
	private Transform visitBtnTr;
	private Transform bg;

	/// <summary>
	/// Color-tag templates wrapped around every label's text: gray when the member is offline,
	/// green when online.
	/// </summary>
	private string offlineString = "[666666]{0}[-]";
	private string onlineString = "[00FF00]{0}[-]";

	/// <summary>
	/// Set by ApplyData from OfflineTime &gt; 0. It picks which color template all six labels use.
	/// </summary>
	private bool isOffline;

	/// <summary>
	/// Must run once before ApplyData, Deselect or RefreshPermission, because they all use the
	/// cached children. The mems reference is what lets ApplyData and OnClick reach the list's
	/// selection.
	/// </summary>
	public void InitComponents(AllianceMembers mems)
	{
		members = mems;

		nameLabel = transform.Find("Name").GetComponent<UILabel>();
		levelLabel = transform.Find("Level").GetComponent<UILabel>();
		titleLabel = transform.Find("Title").GetComponent<UILabel>();
		expLabel = transform.Find("Exp").GetComponent<UILabel>();
		rankLabel = transform.Find("Rank").GetComponent<UILabel>();
		offlineLabel = transform.Find("Offline").GetComponent<UILabel>();
		assignmentBtnTr = transform.Find("AssignmentBtn");
		fireBtnTr = transform.Find("FireBtn");
		kickBtnTr = transform.Find("KickBtn");
		visitBtnTr = transform.Find("VisitBtn");
		bg = transform.Find("Bg");

		// Click handlers are keyed by each button's full scene path. Kick and fire open a
		// confirmation dialog first; visit calls the server straight away.
		UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(kickBtnTr), OnKickMember);
		UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(fireBtnTr), OnFireMember);
		UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(visitBtnTr), OnVisitMember);
	}

	private void OnVisitMember(object args)
	{
		VisitCtrl.ServerVisitHome(Member.Id.ToString());
	}

	private void OnFireMember(object args)
	{
		AlertDialog.ShowDialog(OnFireMemberConfirm, null, "提示", "确定卸任该成员吗？", new string[] {"确定", "取消"}, AlertDialog.Style.Pay);
	}

	/// <summary>
	/// Runs only on confirm. It sends the same rpc 2016 as an appointment, but with the plain
	/// Member title, so the member's current office is dropped.
	/// </summary>
	private void OnFireMemberConfirm(bool isSure, object args)
	{
		if (!isSure)
		{
			return;
		}
		const int rpcId = 2016;
		var args2 = new List<object>();
		args2.Add(Member.Id);
		args2.Add(Convert.ToInt32(AllianceConsts.AllianceTitle.Member));
		TcpRpc.Call(rpcId, args2);
	}

	private void OnKickMember(object args)
	{
		AlertDialog.ShowDialog(OnKickMemberConfirm, null, "提示", "确定踢出该成员吗？", new string[] {"确定", "取消"}, AlertDialog.Style.Pay);
	}

	/// <summary>
	/// Runs only on confirm. It sends rpc 2015 with the member id converted to int.
	/// </summary>
	private void OnKickMemberConfirm(bool isSure, object args)
	{
		if (!isSure)
		{
			return;
		}
		const int rpcId = 2015;
		var args2 = new List<object>();
		args2.Add(Convert.ToInt32(Member.Id));
		TcpRpc.Call(rpcId, args2);
	}

	/// <summary>
	/// Started by RefreshPermission after it fills the popup's items. The change handler is
	/// attached at the end of that frame. Assigning a new list replaces earlier handlers, so
	/// reselecting a row does not stack duplicate OnAssignment calls.
	/// </summary>
	private IEnumerator AssignmentBtnCallback()
	{
		yield return new WaitForEndOfFrame();

		var assignmentBtn = assignmentBtnTr.GetComponent<UIPopupList>();
		var rankNames = new List<EventDelegate>();
		rankNames.Add(new EventDelegate(OnAssignment));
		assignmentBtn.onChange = rankNames;
	}

	/// <summary>
	/// Rebinds the row to a new member, which happens each time the list re-sorts. The action
	/// buttons are hidden first. Only the currently selected row has them turned back on through
	/// RefreshPermission, so recycled rows never show stale buttons.
	/// </summary>
	public void ApplyData(AllianceMember am)
	{
		Member = am;

		isOffline = am.OfflineTime > 0;
		var namec = isOffline ? offlineString : onlineString;
		nameLabel.text = string.Format(namec, Member.Name);
		levelLabel.text = string.Format(namec, Member.Level);
		titleLabel.text = string.Format(namec, AllianceConsts.AllianceTitleMap[Member.Title]);
		expLabel.text = string.Format(namec, Member.Exp);
		rankLabel.text = string.Format(namec, Member.Rank);
		offlineLabel.text = string.Format(namec, CalculateOfflineStatue());
		assignmentBtnTr.gameObject.SetActive(false);
		fireBtnTr.gameObject.SetActive(false);
		kickBtnTr.gameObject.SetActive(false);

		// The Unity bool conversion treats a missing or destroyed parent as false, so rows without
		// a live parent skip the permission refresh.
		if (members && members.SelectedItem == this)
		{
			RefreshPermission();
		}

		// The visit button is shown on every row except the local user's own.
		visitBtnTr.gameObject.SetActive(am.Id.ToString() != ClientStore.GetUserId());
	}

	/// <summary>
	/// Buckets OfflineTime into a text. Zero means online. The hour, day, week, month and year
	/// counts use integer division, so they round down. For example, 7200 gives 2 hours, 200000
	/// gives 2 days (200000/86400 is 2.31), 1300000 gives 2 weeks, and 5000000 gives 1 month
	/// (30-day months; years are 360 days).
	/// </summary>
	private string CalculateOfflineStatue()
	{
		if (Member.OfflineTime == 0)
		{
			return "在线";
		}
		else if (Member.OfflineTime < 1800)
		{
			return "离线不足半小时";
		}
		else if (Member.OfflineTime >= 1800 && Member.OfflineTime < 3600)
		{
			return "离线不足一小时";
		}
		else if (Member.OfflineTime >= 3600 && Member.OfflineTime < 86400)
		{
			return string.Format("离线超过{0}小时", (int)Member.OfflineTime / 3600);
		}
		else if (Member.OfflineTime >= 86400 && Member.OfflineTime < 604800)
		{
			return string.Format("离线超过{0}天", (int)Member.OfflineTime / 86400);
		}
		else if (Member.OfflineTime >= 604800 && Member.OfflineTime < 86400 * 30)
		{
			return string.Format("离线超过{0}周", (int)Member.OfflineTime / 604800);
		}
		else if (Member.OfflineTime >= 86400 * 30 && Member.OfflineTime < 86400 * 360)
		{
			return string.Format("离线超过{0}月", (int)Member.OfflineTime / (3600 * 24 * 30));
		}
		else if (Member.OfflineTime >= 86400 * 360)
		{
			return string.Format("离线超过{0}年", (int)Member.OfflineTime / (3600 * 24 * 30 * 12));
		}

		return string.Empty;
	}

	/// <summary>
	/// Handles a change in the assignment popup. The President and VicePresident labels map to
	/// those titles, and any other value maps to Advisor. If some member already holds the chosen
	/// title, a confirmation is shown and the title travels to OnAssignmentConfirm as the dialog
	/// argument. Otherwise rpc 2016 is sent straight away.
	/// </summary>
	private void OnAssignment()
	{
		AllianceConsts.AllianceTitle title;

		if (UIPopupList.current.value == "会长")
		{
			title = AllianceConsts.AllianceTitle.President;
		}
		else if (UIPopupList.current.value == "副会长")
		{
			title = AllianceConsts.AllianceTitle.VicePresident;
		}
		else
		{
			title = AllianceConsts.AllianceTitle.Advisor;
		}

		var titlec = AllianceConsts.AllianceTitleMap[title];

		// Returns after the first member found with the same title, so at most one dialog opens.
		foreach (var member in AllianceDataStore.Alliance.Members)
		{
			if (member.Title == title)
			{
				AlertDialog.ShowDialog(OnAssignmentConfirm, title, "提示", string.Format("任命新的{0}会卸任前任{1}", titlec, titlec), new string[] {"确定", "取消"}, AlertDialog.Style.Pay);

				return;
			}
		}

		const int rpcId = 2016;
		var args = new List<object>();
		args.Add(Member.Id);
		args.Add(Convert.ToInt32(title));
		TcpRpc.Call(rpcId, args);
	}

	/// <summary>
	/// args is the title passed through ShowDialog. It is converted back to int for the same rpc
	/// 2016 that OnAssignment would send directly.
	/// </summary>
	private void OnAssignmentConfirm(bool issure, object args)
	{
		if (!issure)
		{
			return;
		}

		const int rpcId = 2016;
		var args2 = new List<object>();
		args2.Add(Member.Id);
		args2.Add(Convert.ToInt32(args));
		TcpRpc.Call(rpcId, args2);
	}

	/// <summary>
	/// Resets the row to its unselected look: background and action buttons hidden, and the visit
	/// button back at x=275. Panel depth 1 puts it back under the selected row, which
	/// SetSelectedItem raises to depth 2.
	/// </summary>
	public void Deselect()
	{
		bg.gameObject.SetActive(false);
		assignmentBtnTr.gameObject.SetActive(false);
		fireBtnTr.gameObject.SetActive(false);
		kickBtnTr.gameObject.SetActive(false);
		visitBtnTr.transform.localPosition = new Vector3(275, 0, 0);

		GetComponent<UIPanel>().depth = 1;
	}

	/// <summary>
	/// NGUI calls this when the row is clicked. SetSelectedItem deselects the previous row before
	/// this one shows its background and buttons.
	/// </summary>
	private void OnClick()
	{
		members.SetSelectedItem(this);
		bg.gameObject.SetActive(true);

		RefreshPermission();
	}

	/// <summary>
	/// Does nothing on the local user's own row. Rights by local title: a President can appoint
	/// plain Members, demote any titled member and kick anyone. A VicePresident can appoint only
	/// the Advisor title, demote Advisors and kick anyone but the President. An Advisor can only
	/// kick plain Members. Anyone else gets no buttons.
	/// </summary>
	public void RefreshPermission()
	{
		if (Member.Id.ToString() == ClientStore.GetUserId())
		{
			return;
		}

		if (UserData.Instance.Title == AllianceConsts.AllianceTitle.President)
		{
			var assignmentPopup = assignmentBtnTr.GetComponent<UIPopupList>();
			var titleNames = new List<string>();
			titleNames.Add("会长");
			titleNames.Add("副会长");
			titleNames.Add("参谋官");
			assignmentPopup.items = titleNames;

			// Appoint is shown only for plain Members and demote only for titled members, so the
			// two never show together and can share one slot in the layout below.
			assignmentBtnTr.gameObject.SetActive(Member.Title == AllianceConsts.AllianceTitle.Member);
			fireBtnTr.gameObject.SetActive(Member.Title != AllianceConsts.AllianceTitle.Member);
			kickBtnTr.gameObject.SetActive(true);

			if (assignmentBtnTr.gameObject.activeInHierarchy)
			{
				StartCoroutine(AssignmentBtnCallback());
			}
		}
		else if (UserData.Instance.Title == AllianceConsts.AllianceTitle.VicePresident)
		{
			var assignmentPopup = assignmentBtnTr.GetComponent<UIPopupList>();
			var titleNames = new List<string>();
			titleNames.Add("参谋官");
			assignmentPopup.items = titleNames;

			assignmentBtnTr.gameObject.SetActive(Member.Title == AllianceConsts.AllianceTitle.Member);
			fireBtnTr.gameObject.SetActive(Member.Title == AllianceConsts.AllianceTitle.Advisor);
			kickBtnTr.gameObject.SetActive(Member.Title != AllianceConsts.AllianceTitle.President);

			if (assignmentBtnTr.gameObject.activeInHierarchy)
			{
				StartCoroutine(AssignmentBtnCallback());
			}
		}
		else if (UserData.Instance.Title == AllianceConsts.AllianceTitle.Advisor)
		{
			assignmentBtnTr.gameObject.SetActive(false);
			fireBtnTr.gameObject.SetActive(false);
			kickBtnTr.gameObject.SetActive(Member.Title == AllianceConsts.AllianceTitle.Member);
		}
		else
		{
			assignmentBtnTr.gameObject.SetActive(false);
			fireBtnTr.gameObject.SetActive(false);
			kickBtnTr.gameObject.SetActive(false);
		}

		// Layout cases: 1 means only the visit button is shown; 2 means kick is also shown; 3
		// means appoint or demote is shown, with or without kick.
		int map = 1;

		if (assignmentBtnTr.gameObject.activeInHierarchy || fireBtnTr.gameObject.activeInHierarchy)
		{
			map = 3;
		}
		else if (kickBtnTr.gameObject.activeInHierarchy)
		{
			map = 2;
		}

		switch (map)
		{
		case 1:
			visitBtnTr.transform.localPosition = new Vector3(275, 0, 0);
			break;
		case 2:
			visitBtnTr.transform.localPosition = new Vector3(275, 0, 0);
			kickBtnTr.transform.localPosition = new Vector3(365, 0, 0);
			break;
		// Visit at 218.8, appoint or demote at 302.9, and kick at 387.4. Appoint and demote share
		// x because at most one of them is active.
		case 3:
			visitBtnTr.transform.localPosition = new Vector3(218.8f, 0, 0);
			kickBtnTr.transform.localPosition = new Vector3(387.4f, 0, 0);
			assignmentBtnTr.transform.localPosition = new Vector3(302.9f, 0, 0);
			fireBtnTr.transform.localPosition = new Vector3(302.9f, 0, 0);
			break;
		}
	}
}
