/*
 * Drives one slot of the training queue: UpdateUI and HideIcon show or empty it, and pressing the
 * slot removes queued soldiers. A press shorter than START_CONTINUOUS_CLICK_DELAY removes one
 * soldier. Holding longer removes one more each CLICK_INTERVAL, up to the count held at press
 * time. Each removal updates the panel locally, and the removals are sent to the server as one
 * batched call, with TrainArmyCtrl refresh requests stopped until then.
 */
using System.Collections.Generic;
using UnityEngine;
using System;


public class UnDoTrainItem : MonoBehaviour {
	
	public string buildKey = string.Empty;
	public string sType = string.Empty;
	public int sMount;
	
	UILabel numLabel;
	UILabel nameLabel;
	GameObject Bg1;
	UISprite iconSprite;
	BoxCollider boxC;	

	float pressDownTime;
	float pressUpTime;
	float nextClickTime;
	
	bool curIsDown;
	/// <summary>
	/// Soldiers removed locally during the current press and not yet sent.
	/// </summary>
	int minusedNum;
	/// <summary>
	/// Limit for removals in this press, taken from sMount at press down and reset to 0 after the
	/// batch is sent.
	/// </summary>
	int curMaxMount;
	
	void Awake()
	{
		if(transform.Find("Name") && transform.Find("Name").GetComponent<UILabel>())
		{ nameLabel = transform.Find("Name").GetComponent<UILabel>(); }
		
		numLabel = transform.Find("Num").GetComponent<UILabel>();
		iconSprite = transform.Find("SoldierIcon").GetComponent<UISprite>();
		Bg1 = transform.Find("Bg1").gameObject;
		boxC = GetComponent<BoxCollider>();
	}
	
	public void UpdateUI(string st, int mount, string bldKey)
	{
		sType = st;
		sMount = mount;
		buildKey = bldKey;
		numLabel.text = "[b]X [FF0000]" + mount.ToString();
		iconSprite.spriteName = sType;
		Bg1.SetActive(false);
		if(nameLabel)
			nameLabel.text = "[00FF00]正在制造:[FF0000]" + ArmyNatureInfo.GetName(UtilString.GetIdFromTypeLevel(sType, 1));
		boxC.enabled = true;
	}
	
	public void HideIcon()
	{
		if(nameLabel)
			nameLabel.text = string.Empty;
		
		numLabel.text = string.Empty;
		iconSprite.spriteName = "None";
		Bg1.SetActive(true);
		boxC.enabled = false;
	}
	
	void OnPress(bool isDown)
	{
		// A drag clears curIsDown, so a release after dragging is not counted as a short click.
		bool wasDown = curIsDown;
		curIsDown = isDown;
		if(isDown)
		{
			pressDownTime = Time.realtimeSinceStartup;
			//停止interval sync
			TrainArmyCtrl.SetCanSyncTrainInfo(false);
			curMaxMount = sMount;
		}
		else	//press up
		{
			pressUpTime = Time.realtimeSinceStartup;
			//短时间弹起
			if(wasDown && (pressUpTime - pressDownTime) < TrainArmyCtrl.START_CONTINUOUS_CLICK_DELAY)
			{
				DoMinusSoldier();
			}
			// Sends all removals of this press in one call, even after a drag.
			if(minusedNum > 0)
			{
				UnTrainSoldier(minusedNum);
				minusedNum = 0;
			}
			//恢复interval sync
			TrainArmyCtrl.SetCanSyncTrainInfo(true);
			curMaxMount = 0;
		}
	}
	
	void OnDrag(Vector2 delta)
	{
		if(curIsDown)
		{
			curIsDown = false;
		}
	}
	
	void Update()
	{
		DoClickContinuously();
	}
	
	void DoClickContinuously()
	{
		if(!curIsDown)
		{ return; }
		
		float curTime = Time.realtimeSinceStartup;
		//持续按下n秒后开始连续按
		if(((curTime - pressDownTime) >= TrainArmyCtrl.START_CONTINUOUS_CLICK_DELAY) && curTime >= nextClickTime)
		{
			nextClickTime = curTime + TrainArmyCtrl.CLICK_INTERVAL;
			DoMinusSoldier();
		}
	}
	
	void UnTrainSoldier(int num)
	{
		List<System.Object> parameters = new List<object>{buildKey, sType, num};
		TcpRpc.Call(1013, parameters);
	}
	
	void DoMinusSoldier()
	{
		// During a mission guide, presses the guide does not accept remove nothing.
		if(!BaseMissionGuide.ShouldClickResponse(transform))
		return;
		if(minusedNum < curMaxMount)
		{
			TrainArmyCtrl.MinusSoldierInfo(new SoldierInfo(sType, 1));
			++minusedNum;
		}
		else
		{
			// At the limit, sends what is pending at once and restores syncing, so later ticks of
			// the same hold do nothing.
			if(minusedNum > 0)
			{
				UnTrainSoldier(minusedNum);
				minusedNum = 0;
			}
			//恢复interval sync
			TrainArmyCtrl.SetCanSyncTrainInfo(true);
			curMaxMount = 0;
		}
	}
}
