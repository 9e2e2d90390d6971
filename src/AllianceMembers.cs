/*
 * Builds and keeps the scrolling list of alliance member rows, one AllianceMemberItem per entry of
 * the data source. Rows are built either when InitView delivers data while the panel is active, or
 * on the next OnEnable after data has arrived; isViewInited stops a second build. Every change
 * re-sorts the data and refills all rows in order. This only works if memberUiItems holds at least
 * as many rows as memberDataSource. The selected row is tracked in SelectedItem and reset each
 * time the panel is enabled.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

public class AllianceMembers: MonoBehaviour
{
	private UIDraggableCamera draggableCam;

	private Transform loading;
	private bool isLoading = true;
	private bool isDataReady;
	private bool isViewInited;

	private List<AllianceMember> memberDataSource = new List<AllianceMember>();

	private List<AllianceMemberItem> memberUiItems = new List<AllianceMemberItem>();

	public AllianceMemberItem SelectedItem;

	private void Awake()
	{
		// The drag camera and loading indicator are found by absolute scene paths, so they depend
		// on that hierarchy staying as it is.
		draggableCam = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/AllianceMainPanel/MidPart/Member List/List/DraggableCam").GetComponent<UIDraggableCamera>();
		loading = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/AllianceMainPanel/MidPart/Member List/List/Loading");

		draggableCam.GetComponent<UIViewport>().sourceCamera = UIManager.GetUITransform("/UIRoot/Camera").GetComponent<Camera>();
	}

	/// <summary>
	/// Clears any selection whenever the panel reappears. It shows the loading indicator until
	/// InitView has supplied data.
	/// </summary>
	private void OnEnable()
	{
		if (SelectedItem != null)
		{
			SelectedItem.Deselect();
		}

		if (isViewInited)
		{
			return;
		}

		isLoading = true;
		loading.gameObject.SetActive(true);

		if (!isDataReady)
		{
			return;
		}

		SpwanAllianceMemberItems();
		isLoading = false;
		loading.gameObject.SetActive(false);
	}

	private void SpwanAllianceMemberItems()
	{
		for (int i = 0; i < memberDataSource.Count; i++)
		{
			AddMemberItem();
		}

		ApplyData();
		EnableDrag();

		isViewInited = true;
	}

	private void EnableDrag()
	{
		foreach (var item in memberUiItems)
		{
			// Dragging is enabled only when there are more than 5 members. With exactly 5 the rows
			// get a null camera and stay fixed.
			item.GetComponent<UIDragCamera>().draggableCamera = memberDataSource.Count > 5 ? draggableCam : null;
		}
	}

	private void ApplyData()
	{
		// Online members (OfflineTime 0) come before offline ones, by ascending OfflineTime.
		// Within the online group and within the offline group, a higher Title enum value comes
		// first, and ties go to the lower Rank.
		memberDataSource.Sort((m1, m2) =>
		{
			if ((m1.OfflineTime > 0 && m2.OfflineTime > 0) || (m1.OfflineTime ==0 && m2.OfflineTime == 0))
			{
				return m1.Title == m2.Title ? m1.Rank.CompareTo(m2.Rank) : m2.Title.CompareTo(m1.Title);
			}
			else
			{
				return m1.OfflineTime.CompareTo(m2.OfflineTime);
			}
		});

		// Indexes rows by data position, so each sort rebinds every row to possibly different
		// members.
		for (int i = 0; i < memberDataSource.Count; i++)
		{
			var member = memberDataSource[i];
			var item = memberUiItems[i];

			item.ApplyData(member);
		}
	}

	public void AddMemberItem()
	{
		var tr = UIManager.InstantiateToParent("UI/Alliance/AllianceMemberItem", "/UIRoot/Camera/Stretch/StretchPanel/AllianceMainPanel/MidPart/Member List/List", string.Format("Alliance Member Item {0}", memberUiItems.Count));

		tr.GetComponent<UIDragCamera>().draggableCamera = draggableCam;
		// Rows are stacked 65 units apart downward, so the fourth row (index 3) sits at y=-195.
		tr.localPosition = new Vector3(0, -65 * memberUiItems.Count);

		var item = tr.gameObject.AddComponent<AllianceMemberItem>();
		item.InitComponents(this);
		memberUiItems.Add(item);
	}

	public void InitView(List<AllianceMember> members)
	{
		// Keeps the caller's list itself, so later changes to that list show up in the next
		// ApplyData.
		memberDataSource = members;
		isDataReady = true;

		if (!gameObject.activeInHierarchy)
		{
			return;
		}

		SpwanAllianceMemberItems();
		isLoading = false;
		loading.gameObject.SetActive(false);
	}

	/// <summary>
	/// Does nothing before the first build. After that it adds one row and refills all rows from
	/// memberDataSource.
	/// </summary>
	public void AddMember(AllianceMember member)
	{
		if (!isViewInited)
		{
			return;
		}

		AddMemberItem();

		ApplyData();
		EnableDrag();
	}

	public void DeleteMember(int id)
	{
		// Removes the last row, then re-sorts and refills the rest, so the rows match the now
		// shorter data source.
		var item = memberUiItems[memberUiItems.Count - 1];
		Destroy(item.gameObject);
		memberUiItems.RemoveAt(memberUiItems.Count - 1);

		ApplyData();
		EnableDrag();
	}

	public void RefreshMembers()
	{
		ApplyData();
		EnableDrag();
	}

	/// <summary>
	/// The previous row is deselected first, which puts its depth back to 1. Depth 2 then draws the
	/// new selection above its neighbors.
	/// </summary>
	public void SetSelectedItem(AllianceMemberItem item)
	{
		if (SelectedItem != null)
		{
			SelectedItem.Deselect();
		}

		SelectedItem = item;
		SelectedItem.GetComponent<UIPanel>().depth = 2;
	}
}
