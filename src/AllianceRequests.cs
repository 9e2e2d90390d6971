/*
 * Builds and keeps the scrolling list of join requests, one AllianceRequestItem per data entry,
 * kept in the order of the data list. The first build happens either in InitView when the panel is
 * active, or on the next OnEnable once data has arrived. isViewInited prevents it from running
 * twice. Later additions and deletions change the row count by one and then refill every row from
 * requestsDataSource. This depends on there being at least as many rows as data entries.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

public class AllianceRequests : MonoBehaviour
{
	private UIDraggableCamera draggableCam;

	private Transform loading;
	private bool isLoading = true;
	private bool isDataReady;
	private bool isViewInited;

	private List<AllianceRequest> requestsDataSource = new List<AllianceRequest>();

	private List<AllianceRequestItem> requestsUiItems = new List<AllianceRequestItem>();

	private void Awake()
	{
		draggableCam = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/AllianceMainPanel/MidPart/Request List/List/DraggableCam").GetComponent<UIDraggableCamera>();
		loading = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/AllianceMainPanel/MidPart/Request List/List/Loading");

		draggableCam.GetComponent<UIViewport>().sourceCamera =  UIManager.GetUITransform("/UIRoot/Camera").GetComponent<Camera>();
	}

	/// <summary>
	/// Unlike the member list, there is no selection to reset. It only builds the view once,
	/// showing the loading indicator until data is ready.
	/// </summary>
	private void OnEnable()
	{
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

		SpwanAllianceRequestItems();
		isLoading = false;
		loading.gameObject.SetActive(false);
	}

	/// <summary>
	/// Binds rows to requests by index, with no sorting.
	/// </summary>
	private void ApplyData()
	{
		for (int i = 0; i < requestsDataSource.Count; i++)
		{
			var request = requestsDataSource[i];
			var item = requestsUiItems[i];

			item.ApplyData(request);
		}
	}

	private void SpwanAllianceRequestItems()
	{
		for (int i = 0; i < requestsDataSource.Count; i++)
		{
			AddRequestItem();
		}

		ApplyData();
		EnableDrag();

		isViewInited = true;
	}

	public void AddRequestItem()
	{
		var tr = UIManager.InstantiateToParent("UI/Alliance/AllianceRequestItem", "/UIRoot/Camera/Stretch/StretchPanel/AllianceMainPanel/MidPart/Request List/List", string.Format("Alliance Request Item {0}", requestsUiItems.Count));

		tr.GetComponent<UIDragCamera>().draggableCamera = draggableCam;
		// Rows are spaced 65 units apart downward, the same as the member list.
		tr.localPosition = new Vector3(0, -65 * requestsUiItems.Count);

		var item = tr.gameObject.AddComponent<AllianceRequestItem>();
		item.InitComponents();
		requestsUiItems.Add(item);
	}

	private void EnableDrag()
	{
		foreach (var item in requestsUiItems)
		{
			// Dragging turns on only above 5 requests; with 5 or fewer the list stays fixed.
			item.GetComponent<UIDragCamera>().draggableCamera = requestsDataSource.Count > 5 ? draggableCam : null;
		}
	}

	/// <summary>
	/// Keeps the caller's list, so entries removed from it are reflected in the next ApplyData.
	/// </summary>
	public void InitView(List<AllianceRequest> requests)
	{
		requestsDataSource = requests;
		isDataReady = true;

		if (!gameObject.activeInHierarchy)
		{
			return;
		}

		SpwanAllianceRequestItems();
		isLoading = false;
		loading.gameObject.SetActive(false);
	}

	/// <summary>
	/// Destroys the last row and refills the remaining ones from requestsDataSource in order.
	/// </summary>
	public void DeleteRequest(int id)
	{
		var item = requestsUiItems[requestsUiItems.Count - 1];
		Destroy(item.gameObject);
		requestsUiItems.RemoveAt(requestsUiItems.Count - 1);

		ApplyData();
		EnableDrag();
	}

	/// <summary>
	/// Ignored until the first build. After that it appends one row and rebinds all of them.
	/// </summary>
	public void AddRequest(AllianceRequest request)
	{
		if (!isViewInited)
		{
			return;
		}

		AddRequestItem();

		ApplyData();
		EnableDrag();
	}
}
