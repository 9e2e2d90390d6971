/*
 * Runs the newbie guide as a step machine. Server updates arrive through UpdateGuide, which either
 * ends the guide or starts the next step by sending OnStartStep_N to this object's components.
 * FinishStep sends OnStopStep_N and reports the step back to the server. Step components reach the
 * single stored instance through static methods, and SendCommand turns names such as
 * OnCmdPauseFight into calls here. All state is static, so Clear resets it for a later run.
 */
using UnityEngine;
using System.Collections.Generic;

namespace NewbieGuide
{
	/// <summary>
	/// 新手引导总控制器
	/// </summary>
	public class NewbieGuideCtrl : MonoBehaviour
	{
		/// <summary>
		/// None before setup or after Clear; Init from Awake until the first update; Run while
		/// steps play; Finished once an update reports the end.
		/// </summary>
		public enum GuideState
		{
			None,
			Init,
			Run,
			Finished,
		}

		static NewbieGuideCtrl mInstance;
		/// <summary>
		/// -1 means no step has started, so any incoming update passes the staleness check in
		/// OnUpdateGuide.
		/// </summary>
		static int guideStep = -1;
		static GuideState guideState = GuideState.None;
		/// <summary>
		/// Static so that DelGuideHand can remove the hand from any caller.
		/// </summary>
		static GameObject guideIcon;

		void Awake()
		{
			// Init marks that guide data was requested but no update has arrived yet;
			// HaveInitedNewbieGuide treats this state as an error.
			mInstance = this;
			guideState = GuideState.Init;
			NewbieGuideRpc.RefreshNewbieGuide();
		}

		void StartStep(int step)
		{
			UtilLog.LogNormal("start newbie guide step:" + step);
			guideStep = step;
			string msg = "OnStartStep_" + step;
			// SendMessage calls the method with this name on the components of this GameObject;
			// for step 2 that is OnStartStep_2.
			SendMessage(msg);
		}

		void StopStep(int step)
		{
			UtilLog.LogNormal("stop newbie guide step:" + step);
			// 打完第三场结束
			if (step >= 4)
			{
				// Steps 4 and above report the finish and skip the stop message.
				NewbieGuideRpc.SendFinish(step);
				return;
			}
			string msg = "OnStopStep_" + step;
			SendMessage(msg);
		}

		// 从服务器获取到的数据更新
		// 主要是计算下一步
		void OnUpdateGuide(int step, Dictionary<string, System.Object> dataMap)
		{
			// Older updates are dropped. With guideStep 2, step 1 is ignored, while step 2 starts
			// step 3.
			if (step < guideStep)
			{
				return;
			}

			int finishTime = 0;
			if (dataMap.ContainsKey("finishTime"))
			{
				// The value is unboxed as long before narrowing, because unboxing a boxed long
				// directly as int throws.
				finishTime = (int)((long)dataMap["finishTime"]);
			}

			// A nonzero finishTime or a step of 4 or more ends the guide; for example, step 3
			// without finishTime starts step 4.
			bool guideFinished = ((finishTime > 0) || (step >= 4));
			// 打完第3场
			if (guideFinished)
			{
				// If the guide was not running, user data is cleared and the main scene is
				// rebuilt. If it ends mid-run, the seven days module is added instead when it is
				// absent.
				if (guideState != GuideState.Run)
				{
					// Clear destroys this controller's own GameObject and resets step and state,
					// so a new Init is needed for any further guide.
					Clear();
					// state
					guideState = GuideState.Finished;
					// reinit right
					Main.ClearUserData();
					Main.InitSceneMain();
					return;
				}
				else
				{
					Clear();
					// state
					guideState = GuideState.Finished;
					// add seven days, keep on going
					if(SevenDaysEvent.Instance == null)
					{
						Main.AddModule(typeof(SevenDaysEvent), "Seven Days Event");
					}

					return;
				}
			}

			// start
			guideState = GuideState.Run;

			// 关掉 Loading
			Loading.EndShow();
			// tijiao退出登录会调入这里，导致Table出错,所以清理一次
			Login.Clear();
			// go to next step
			StartStep(step + 1);
		}

		/// <summary>
		/// Static entry for guide data; when no controller exists, it logs the update and drops it.
		/// </summary>
		public static void UpdateGuide(int step, Dictionary<string, System.Object> dataMap)
		{
			if (mInstance == null)
			{
				UtilLog.LogNormal("no instance when update newbie guide");
				return;
			}
			mInstance.OnUpdateGuide(step, dataMap);
		}

		#region init,clear

		/// <summary>
		/// Gets or creates the guide panel and adds the controller and the step component to it.
		/// When the panel is active, the controller's Awake runs as it is added.
		/// </summary>
		public static void Init()
		{
			Transform transform = UIManager.GetOrCreateUI("/UIRoot/Camera/Stretch/StretchPanel", "NewbieGuide", @"UI/Panels/NewbieGuide/NewbieGuidePanel");
			transform.gameObject.AddComponent<NewbieGuideCtrl>();
			transform.gameObject.AddComponent<NewbieGuideStep>();
		}

		/// <summary>
		/// Removes the gesture registrations under key 1, destroys the controller, resets the
		/// statics and removes the frame on the mission button. Afterwards HaveInitedNewbieGuide
		/// and IsRunningGuide both return false.
		/// </summary>
		public static void Clear()
		{
			FingerManager.UnregisterEvent(FingerManager.GestureType.Tap, 1);
			FingerManager.UnregisterEvent(FingerManager.GestureType.DragBegin, 1);
			FingerManager.UnregisterEvent(FingerManager.GestureType.DragMove, 1);
			FingerManager.UnregisterEvent(FingerManager.GestureType.DragEnd, 1);

			if (mInstance != null)
			{
				Destroy(mInstance.gameObject);
			}
			guideStep = -1;
			guideState = GuideState.None;
			// delete mission frame
			Transform missionButton = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel" + @"/InfoPanel/RenwuBtn");
			if (missionButton != null)
			{
				Transform frame = missionButton.Find("NewbieGuideFrame");
				if (frame != null)
				{
					Destroy(frame.gameObject);
				}
			}
		}

		/// <summary>
		/// 返回
		/// </summary>
		/// <returns><c>true</c> if this instance is run guide ed; otherwise, <c>false</c>.</returns>
		public static bool HaveInitedNewbieGuide()
		{
			// Finished and Run return true. Init, meaning Awake ran but no update followed, is
			// logged as an exception and returns false.
			if (guideState == GuideState.None)
			{
				return false;
			}
			if (guideState == GuideState.Init)
			{
				UtilLog.LogException("HaveInitedNewbieGuide exception");
				return false;
			}

			return true;
		}

		#endregion

		/// <summary>
		/// 只是运行新手引导
		/// </summary>
		/// <returns>The guide running.</returns>
		public static bool IsRunningGuide()
		{
			return (guideState == GuideState.Run);
		}

		public static NewbieGuideCtrl Instance
		{
			get
			{
				return mInstance;
			}
		}

		/// <summary>
		/// Sends the stop message for the current step, then reports it. Step 4 or higher goes to
		/// SendFinish; lower steps are stored through SetNewbieGuideInfo.
		/// </summary>
		public static void FinishStep(System.Object args)
		{
			if (mInstance == null)
			{
				return;
			}
			mInstance.StopStep(guideStep);
			if (guideStep >= 4)
			{
				NewbieGuideRpc.SendFinish(guideStep);
				return;
			}

			NewbieGuideRpc.SetNewbieGuideInfo(guideStep, null);
		}

		/// <summary>
		/// 不同的queue中，优先级比较，比queue值大，越先响应事件
		/// 相同queue中，谁在上面，谁优先响应
		/// </summary>
		/// <returns>The event order.</returns>
		/// <param name="orderQueue">Order queue.</param>
		public static int GetEventOrder(int orderQueue)
		{
			// A higher queue gives a smaller order value: queue 10 gives 990, and queue 100 gives
			// 900.
			return (1000 - orderQueue);
		}

		//=====fsm
		/// <summary>
		/// 发送消息给主控制器
		/// </summary>
		/// <param name="funcName">Func name.</param>
		public static void SendCommand(string funcName)
		{
			if (mInstance == null)
			{
				return;
			}
			// Invokes the named method on this GameObject's components, so the OnCmd methods below
			// act as commands.
			mInstance.SendMessage(funcName);
		}

		/// <summary>
		/// 当前引导步号
		/// </summary>
		/// <returns>The cur guide step.</returns>
		public static int GetCurGuideStep()
		{
			return guideStep;
		}

		#region fight
		/// <summary>
		/// Does nothing when no fight or fight logic exists.
		/// </summary>
		void SetFightPause(bool pause)
		{
			if (FightCtrl.instance == null)
			{
				return;
			}
			if (FightCtrl.instance.fightLogic == null)
			{
				return;
			}
			FightCtrl.instance.fightLogic.SetPause(pause);
		}

		public void OnCmdPauseFight()
		{
			SetFightPause(true);
		}

		/// <summary>
		/// 继续战斗
		/// </summary>
		public void OnCmdResumeFight()
		{
			NewbieFight.Instance.ClearAttDieTable();
			SetFightPause(false);
		}

		public void OnCmdStopRandomMove()
		{
			// Stops each soldier that has a random-move component and removes that component, so
			// OnSoldierStop no longer schedules new moves for it.
			NGRandomMove[] allDefMove = (NGRandomMove[])FindObjectsOfType(typeof(NGRandomMove));
			foreach (NGRandomMove one in allDefMove)
			{
				Soldier soldier = one.gameObject.GetComponent<Soldier>();
				if (soldier != null)
				{
					soldier.moveHandler.Stop();
				}
				Destroy(one);
			}
		}

		public void OnCmdStartFight()
		{
			FightCtrl.StartNewbieFight();
		}

		public void OnCmdDelPlane()
		{
			// Removes every soldier of type s018, the default type that NGMoveSoldier moves.
			List<Soldier> planes = SoldierUtil.GetSoldiersByType("s018");
			foreach (Soldier p in planes)
			{
				SoldierUtil.DestroySoldier(p);
			}
		}

		public void OnCmdFinishFight()
		{
			NewbieFight.ForceEndFight(null);		// pass args null
		}

		public void OnCmdShowGuideHand()
		{
			GameObject obj = (GameObject)AssetManager.GetAsset("UI/Army/GuideIcon.prefab");
			// Each call creates a new hand and overwrites guideIcon, so DelGuideHand removes only
			// the most recent one.
			guideIcon = (GameObject)Instantiate(obj);
			guideIcon.transform.parent = BuildingUtil.UIPanel3d;
			guideIcon.name = "GuideIcon";
			guideIcon.transform.localPosition = new Vector3(32.0f, 3.0f, 1.0f);
		}

		public static void OnEndNewbieFight()
		{
			if (mInstance == null)
			{
				return;
			}
			// Finishes the current step when a newbie fight ends, the same way a tap-finish step
			// does.
			FinishStep(null);
		}
		#endregion

		#region ui
		// on mission button clicked
		public static void OnRenwuBtnClicked(UIEventSender evt)
		{
			Transform frame = evt.transform.Find("NewbieGuideFrame");
			if (frame != null)
			{
				Destroy(frame.gameObject);
			}
			// bug 新手引导完成后退出到主界面，如果点击任务按钮会引发Bug（任务引导阶段）
			// finish task guide
			if (IsRunningGuide())
			{
				// Sends the current step as finished, but only while the guide is in the Run
				// state.
				NewbieGuideRpc.SendFinish(guideStep);
			}
		}

		public static void OnSoldierStop(Soldier soldier)
		{
			// Each stop schedules a new delayed random move, so such soldiers keep wandering until
			// OnCmdStopRandomMove removes the component.
			NGRandomMove randMove = soldier.gameObject.GetComponent<NGRandomMove>();
			if (randMove != null)
			{
				randMove.OnStopMove(soldier);
			}
		}

		public static void DelGuideHand()
		{
			// Also called when a soldier is selected, through OnSelectSoldier.
			if (guideIcon != null)
			{
				Destroy(guideIcon);
			}
		}

		public static void OnSelectSoldier()
		{
			DelGuideHand();
		}
		#endregion
	}
}
