/*
 * Shows one pending join request with name, level and Jungong, and holds approve and reject
 * buttons. Each button sends its rpc with the request id and removes the request from
 * AllianceDataStore straight away, without waiting for a reply. InitComponents must run before
 * ApplyData.
 */
using System.Collections.Generic;

using UnityEngine;

public class AllianceRequestItem : MonoBehaviour
{
	public AllianceRequest Request;

	private UILabel nameLabel;
	private UILabel levelLabel;
	private UILabel jungongLabel;
	private Transform approveBtnTr;
	private Transform rejectBtnTr;

	public void InitComponents()
	{
		nameLabel = transform.Find("Name").GetComponent<UILabel>();
		levelLabel = transform.Find("Level").GetComponent<UILabel>();
		jungongLabel = transform.Find("Jungong").GetComponent<UILabel>();
		approveBtnTr = transform.Find("ApproveBtn");
		rejectBtnTr = transform.Find("RejectBtn");

		UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(approveBtnTr), ApproveRequest);
		UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(rejectBtnTr), RejectRequest);
	}

	/// <summary>
	/// Sends rpc 2018, then drops the request locally.
	/// </summary>
	private void RejectRequest(object args)
	{
		const int rpcId = 2018;
		var args2 = new List<object>();
		args2.Add(Request.Id);
		TcpRpc.Call(rpcId, args2);

		AllianceDataStore.DeleteRequest(Request.Id);
	}

	/// <summary>
	/// Sends rpc 2017, then drops the request locally, the same as reject apart from the rpc id.
	/// </summary>
	private void ApproveRequest(object args)
	{
		const int rpcId = 2017;
		var args2 = new List<object>();
		args2.Add(Request.Id);
		TcpRpc.Call(rpcId, args2);

		AllianceDataStore.DeleteRequest(Request.Id);
	}

	public void ApplyData(AllianceRequest am)
	{
		Request = am;

		nameLabel.text = Request.Name;
		levelLabel.text = Request.Level.ToString();
		jungongLabel.text = Request.Jungong.ToString();
	}
}
