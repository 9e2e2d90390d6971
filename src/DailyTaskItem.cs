/*
 * Controls one daily-task row: ApplyData fills its labels, progress bar, stars and buttons from a
 * DailyTaskEntityItem, and its buttons start a guide for the task or claim its reward. Claiming
 * sends RPC 2032 with the mission id, shrinks the row with a tween and hands it to DailyTask as a
 * parked row. Revert later waits for that shrink to finish before scaling the row back to full
 * size.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DailyTaskItem : MonoBehaviour
{
	public DailyTaskEntityItem task;

	private UILabel nameLabel;
	private UILabel descLabel;
	private Transform star;
	private UILabel armyFeeLabel;
	private UILabel expLabel;
	private UILabel mineralLabel;
	private UILabel gasLabel;

	private UISlider progress;
	private UILabel progressLabel;

	private Transform armyFeeIcon;
	private Transform guideBtn;
	private Transform pickBtn;

	private List<Transform> stars;

	/// <summary>
	/// Set by the tween's finish callback; RevertAnim waits on it so the grow tween never starts
	/// while the shrink is still running.
	/// </summary>
	private bool isHideDone;
	private TweenScale ts;

	void Awake()
	{
		nameLabel = transform.Find("Name").GetComponent<UILabel>();
		descLabel = transform.Find("Desc").GetComponent<UILabel>();
		star = transform.Find("Stars");

		armyFeeLabel = transform.Find("Prize/ArmyFee").GetComponent<UILabel>();
		expLabel = transform.Find("Prize/Exp").GetComponent<UILabel>();
		mineralLabel = transform.Find("Prize/Mineral").GetComponent<UILabel>();
		gasLabel = transform.Find("Prize/Gas").GetComponent<UILabel>();

		progress = transform.Find("Progress").GetComponent<UISlider>();
		progressLabel = transform.Find("Progress/Label").GetComponent<UILabel>();
		transform.Find("Progress").gameObject.SetActive(false);

		guideBtn = transform.Find("GuideBtn");
		pickBtn = transform.Find("PickBtn");

		UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(guideBtn), OnGuideBtnClick);
		UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(pickBtn), OnPickBtnClick);

		stars = new List<Transform>();

		// GetComponentsInChildren also returns the Stars node and deeper descendants; only nodes
		// named Star are kept, in hierarchy order, which ApplyData uses for the star count.
		foreach(Transform tf in star.GetComponentsInChildren<Transform>())
		{
			if(tf.name == "Star")
			{
				stars.Add(tf);
			}
		}
	}

	private void OnPickBtnClick(System.Object args)
	{
		// After five completions, claiming asks for a pay-style confirmation first.
		if(DailyTask.Instance.Finished >= 5)
		{
			AlertDialog.ShowDialog(OnPayGoldForFinishing, null,
			                       "提示", "是否花费[00FF00]8军费[-]完成额外任务",
			                       new string[]{"确定", "取消"}, AlertDialog.Style.Pay);
			return;
		}

		PickReward();
	}

	private void OnPayGoldForFinishing(bool issure, object args)
	{
		if(issure == false) return;
		PickReward();
	}

	private void PickReward()
	{
		int type = 2032;
		List<object> param = new List<object>();
		param.Add(task.MissionId);
		TcpRpc.Call(type, param);

		// Scales to 0.01 over half a second; when done the tween calls OnHideDone by name on this
		// object.
		ts = TweenScale.Begin(gameObject, 0.5f, new Vector3(0.01f, 0.01f, 0.01f));
		ts.method = UITweener.Method.EaseInOut;
		ts.eventReceiver = gameObject;
		ts.callWhenFinished = "OnHideDone";

		DailyTask.Instance.AddHiddenItem(this);
	}

	private void OnHideDone()
	{
		isHideDone = true;
	}

	private void OnGuideBtnClick(System.Object args)
	{
		// The panel closes first and the guide starts after the frame ends, once the close has
		// taken effect.
		TaskCtrl.OnCloseBtnClicked(null);
		StartCoroutine(StartGuideAtEndOfFrame());
	}

	IEnumerator StartGuideAtEndOfFrame()
	{
		yield return new WaitForEndOfFrame();
		BaseMissionGuide.StartDailyGuide(task.MissionId);
	}

	public void ApplyData(DailyTaskEntityItem t)
	{
		task = t;

		nameLabel.text = task.Name;
		descLabel.text = task.Desc;

		armyFeeLabel.text = task.Gold.ToString();
		expLabel.text = task.Exp.ToString();
		mineralLabel.text = task.Mineral.ToString();
		gasLabel.text = task.Gas.ToString();

		// Float division: 3 of 4 gives 0.75; a TotalAmount of 0 yields NaN or infinity rather than
		// an exception.
		progress.value = (task.CurrentAmount*1.0f)/task.TotalAmount;

		progressLabel.text = string.Format("{0}/{1}", task.CurrentAmount, task.TotalAmount);

		// Guide shows only for Unfinish and pick only for Finished; any other state hides both.
		guideBtn.gameObject.SetActive(task.State == TaskEntity.MissionState.Unfinish);
		pickBtn.gameObject.SetActive(task.State == TaskEntity.MissionState.Finished);

		// Star i shows when i < task.Star, so Star = 2 shows the first two stars.
		for(int i=0; i<stars.Count; i++)
		{
			stars[i].gameObject.SetActive(i < task.Star);
		}
	}

	public void Revert()
	{
		StartCoroutine(RevertAnim());
	}

	/// <summary>
	/// If the row was never shrunk, this waits until a later hide finishes.
	/// </summary>
	public IEnumerator RevertAnim()
	{
		while(!isHideDone)
			yield return null;

		isHideDone = false;

		ts = TweenScale.Begin(gameObject, 0.5f, new Vector3(1, 1, 1));
		ts.method = UITweener.Method.EaseInOut;
	}
}
