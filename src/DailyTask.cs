/*
 * Drives the daily-task panel. On enable it requests the task list (RPC 2030) once the stored
 * refresh time has passed, and the update button sends a refresh request (2034), after a pay-style
 * confirmation if the free manual refresh is used up. Replies come back through OnTaskRefresh and
 * OnTaskItemUpdate, which store a DailyTaskEntity and push it into five rows that SpwanTaskItems
 * builds once. isDataReady and isViewInited handle both orders: data arriving before the panel is
 * shown, or the panel shown before data arrives. Rows whose reward was claimed wait in hiddenItems
 * and are reused for tasks the server adds later.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DailyTask : MonoBehaviour
{
	/// <summary>
	/// Set in Awake to the last panel that woke; DailyTaskItem reaches this panel only through
	/// Instance.
	/// </summary>
	private static DailyTask instance;
	public static DailyTask Instance { get { return instance; } }

	private string prefabPath 					= "UI/Task/DailyTaskItem";

	private UIDraggableCamera draggableCam;
	private Transform loading;

	private UILabel remains;	//每日还能完成任务次数 x/5
	private UILabel countDown;	//任务刷新倒计时
	private Transform updateBtn;//更新按钮

	private Transform listParent;
	private string listParentPath;
	private bool isLoading                      = true;

	private List<Transform> items 				= new List<Transform> ();

	/// <summary>
	/// isDataReady means a refresh reply arrived before the rows existed; isViewInited means the
	/// five rows have been built.
	/// </summary>
	private bool isDataReady;
	private bool isViewInited;

	private DailyTaskEntity taskSources			= new DailyTaskEntity();

	private int finished;
	public int Finished { get { return finished; } }

	/// <summary>
	/// Server time at which the list expires; it starts at 0, so the first OnEnable requests the
	/// list for any non-negative server time.
	/// </summary>
	public int refreshTime;
	/// <summary>
	/// Once true, further refresh clicks show a pay-style confirmation dialog before the request is
	/// sent.
	/// </summary>
	private bool isManualRefreshed;

	private List<DailyTaskItem> hiddenItems = new List<DailyTaskItem>();

	void Awake()
	{
		instance = this;

		listParent = transform.Find("DetailContent/ScrollParent");
		listParentPath = UtilUnity.GetFullPath(listParent);

		draggableCam = transform.Find("DetailContent/ScrollCamera").GetComponent<UIDraggableCamera>();
		loading = transform.Find("DetailContent/Loading");

		//Add source camera ref
		draggableCam.GetComponent<UIViewport>().sourceCamera = UIManager.GetUITransform("/UIRoot/Camera").GetComponent<Camera>();

		remains = transform.Find("Head/Remains").GetComponent<UILabel>();
		countDown = transform.Find("Head/Countdown").GetComponent<UILabel>();
		updateBtn = transform.Find("Head/UpdateBtn");

		UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(updateBtn), OnRefreshTaskClick);
	}

	private void OnRefreshTaskClick(System.Object args)
	{
		// A repeated manual refresh sends the same request only from OnPayGoldForRefreshing, and
		// only if the user confirms.
		if(isManualRefreshed)
		{
			AlertDialog.ShowDialog(OnPayGoldForRefreshing, null,
			                       "提示", "是否花费[00FF00]8军费[-]完成刷新",
			                       new string[]{"确定", "取消"}, AlertDialog.Style.Pay);
			return;
		}

		// The loading overlay stays up until OnTaskRefresh hides it when the reply arrives.
		TcpRpc.Call(2034, null);
		isLoading = true;
		loading.gameObject.SetActive(true);
	}

	private void OnPayGoldForRefreshing(bool issure, object args)
	{
		if(issure == false) return;
		TcpRpc.Call(2034, null);
		isLoading = true;
		loading.gameObject.SetActive(true);
	}
	
	void OnEnable()
	{
		// Runs on every enable, not just the first, so an expired list is re-requested each time
		// the panel opens.
		if(TimeManager.GetServerTime() >= refreshTime) {
			TcpRpc.Call(2030, null);
			isLoading = true;
			loading.gameObject.SetActive(true);
		}
		StartCoroutine(CountDown());

		if(draggableCam != null && draggableCam.transform != null)
		{
			draggableCam.transform.localPosition = new Vector3(3006.448f, -50.34022f, 0);
		}

		// Once the rows exist, only the request check and scroll reset above repeat; later data
		// goes straight through OnTaskRefresh.
		if(isViewInited) return;

		isLoading = true;
		loading.gameObject.SetActive(true);

		// Without data the overlay stays on; OnTaskRefresh builds the rows when the reply arrives
		// while the panel is active.
		if(!isDataReady) return;
		SpwanTaskItems();

		if(draggableCam != null && draggableCam.transform != null)
		{
			draggableCam.transform.localPosition = new Vector3(3006.448f, -50.34022f, 0);
		}
		isLoading = false;
		loading.gameObject.SetActive(false);
	}

	void OnDisable()
	{
		StopCoroutine("CountDown");
	}

	/// <summary>
	/// Builds five rows 163 units apart (row 3 at y = -326), adds a DailyTaskItem to each, links
	/// its drag to the scroll camera, then fills them.
	/// </summary>
	private void SpwanTaskItems()
	{
		//实例化五条
		for(int i=0; i<5; i++)
		{
			Transform item = UIManager.InstantiateToParent(prefabPath,
			                                               listParentPath,
			                                               string.Format("Daily Task Item {0}", i+1));
			item.localPosition = new Vector3(0, -163*i, 0);
			item.gameObject.AddComponent<DailyTaskItem>();

			item.GetComponent<UIDragCamera>().draggableCamera = draggableCam;

			items.Add(item);
		}

		ApplyData();
		
		isViewInited = true;
	}

	private void ApplyData()
	{
		// Remaining count is clamped at zero: finished = 2 shows 3/5, finished = 7 shows 0/5.
		finished = taskSources.Finished;
		refreshTime = taskSources.RefreshTime;
		isManualRefreshed = taskSources.IsManuallyRefreshed;

		remains.text = string.Format("今天还可以完成[00FF00]{0}/5[-]次日常任务",
		                             (5-finished < 0 ? 0 : 5-finished));

		// All rows are hidden first, then only the first Tasks.Count rows are filled and shown.
		foreach(Transform item in items)
		{
			item.gameObject.SetActive(false);
		}

		for(int i=0; i<taskSources.Tasks.Count; i++)
		{
			items[i].GetComponent<DailyTaskItem>().ApplyData(taskSources.Tasks[i]);
			items[i].gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Called when a row's reward is claimed: the row is parked, its MissionId is blanked so
	/// OnTaskItemUpdate no longer matches it, and its task leaves the entity.
	/// </summary>
	public void AddHiddenItem(DailyTaskItem item)
	{
		hiddenItems.Add(item);
		item.GetComponent<DailyTaskItem>().task.MissionId = string.Empty;
		taskSources.Tasks.Remove(item.task);
	}
	
	/**
	 * 任务reflash
	 * @param	Task[] 
	 * @param	refreshTime
	 * @param	isManuallyRefreshed
	 */
	public void OnTaskRefresh(DailyTaskEntity tasks)
	{
		// Replaces the whole entity; if rows exist, parked rows scale back in (each waits for its
		// shrink to finish) and every row is refilled.
		taskSources = tasks;

		if(isViewInited)
		{
			foreach(DailyTaskItem hidden in hiddenItems)
			{
				hidden.Revert();
			}
			hiddenItems.Clear();
			ApplyData();
			
			isLoading = false;
			loading.gameObject.SetActive(false);
			return;
		}

		// If the panel is inactive, OnEnable builds the rows later because isDataReady is now set.
		instance.isDataReady = true;

		if(!gameObject.activeInHierarchy)
		{
			return;
		}

		SpwanTaskItems();
		isLoading = false;
		loading.gameObject.SetActive(false);

	}

	/**
	 * 任务条 reflash
	 * @param	any
	 */
	public void OnTaskItemUpdate(DailyTaskEntityItem item)
	{
		// Updates the row whose task has the same MissionId; parked rows never match because their
		// MissionId was blanked.
		foreach(Transform tf in items)
		{
			if(tf.GetComponent<DailyTaskItem>().task != null && tf.GetComponent<DailyTaskItem>().task.MissionId == item.MissionId)
			{
				tf.GetComponent<DailyTaskItem>().ApplyData(item);
				
				return;
			}
		}

		// An unmatched item is a new task: it joins the entity and the oldest parked row takes it
		// and scales back in; with no parked row it waits for the next ApplyData.
		taskSources.Tasks.Add(item);

		if(hiddenItems.Count <= 0) return;

		DailyTaskItem resumeItem = hiddenItems[0];
		resumeItem.ApplyData(item);
		resumeItem.Revert();
		hiddenItems.Remove(resumeItem);
	}

	/// <summary>
	/// Counts a completion locally and redraws the remaining text with the same clamping as
	/// ApplyData.
	/// </summary>
	public void OnTaskFinished()
	{
		taskSources.Finished ++;
		finished = taskSources.Finished;
		remains.text = string.Format("今天还可以完成[00FF00]{0}/5[-]次日常任务",
		                             (5-finished < 0 ? 0 : 5-finished));
	}

	/// <summary>
	/// Redraws the time left once per second while the coroutine runs; formatting of the seconds is
	/// left to UtilMath.FormatCdTime.
	/// </summary>
	IEnumerator CountDown()
	{
		for(;;)
		{
			countDown.text = string.Format("下次刷新倒计时：[FF0000]{0}", UtilMath.FormatCdTime(refreshTime - TimeManager.GetServerTime()));
			yield return new WaitForSeconds(1.0f);
		}
	}
}
