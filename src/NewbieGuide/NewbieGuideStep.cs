/*
 * Runs per-step coroutines for the newbie guide, each of which builds that step's panel and sets
 * up the scene. The start and stop handlers for steps 1 to 4 share the canInitScene flag. Steps 3
 * and 4 read that flag to decide whether to clear user data and rebuild the main scene before
 * showing their panel.
 */
using UnityEngine;
using System.Collections;
using NewbieGuide;

namespace NewbieGuide
{
	public class NewbieGuideStep : MonoBehaviour {
		NewbieGuideStep mInstance;
		Transform stepTransform;
		bool canInitScene = true;
		/// <summary>
		/// For step 3 this gives the prefab path UI/Panels/NewbieGuide/NewbieGuideStep_3, and
		/// GetStepUIName gives the object name Step_3.
		/// </summary>
		string GetStepUIPath(int step)
		{
			return "UI/Panels/NewbieGuide/NewbieGuideStep_" + step.ToString();
		}
		string GetStepUIName(int step)
		{
			return "Step_" + step.ToString();
		}
		
		void CreateStepUI(int step)
		{
			// The earlier step's panel is destroyed first, so stepTransform only ever tracks the
			// most recently created one.
			if(stepTransform != null)
			{
				Destroy(stepTransform.gameObject);
			}
			string path = GetStepUIPath(step);
			string name = GetStepUIName(step);
			
			stepTransform = UIManager.InstantiateToParent(path,"/UIRoot/Camera/Stretch/StretchPanel/NewbieGuide",name);
		}
		
		IEnumerator OnStartStep_1 ()
		{
			canInitScene = false;
			CreateStepUI(1);
			yield break;
		}
		
		IEnumerator OnStopStep_1()
		{
			canInitScene = false;
			yield break;
		}
		IEnumerator OnStartStep_2 ()
		{
			canInitScene = false;
			CreateStepUI(2);
			yield break;
		}
		
		IEnumerator OnStopStep_2()
		{
			canInitScene = true;
			yield break;
		}
		IEnumerator OnStartStep_3 ()
		{
			NewbieGuideCtrl.DelGuideHand();
			// The flag starts true and only stopping step 2 sets it back to true; stopping steps
			// 1, 3 and 4, or starting steps 1 and 2, clears it.
			if (canInitScene)
			{
				Main.ClearUserData();
				Main.InitSceneMain();
			}
			CreateStepUI(3);
			MainInfo.Close();
			yield break;
		}
		
		IEnumerator OnStopStep_3()
		{
			canInitScene = false;
			yield break;
		}
		
		IEnumerator OnStartStep_4 ()
		{
			if (canInitScene)
			{
				Main.ClearUserData();
				Main.InitSceneMain();
			}
			Login.InitLoginGameData();
			MainInfo.Open();
			CreateStepUI(4);
			// Waits one frame per pass for as long as the RenwuBtn transform is missing, and shows
			// the mission guide frame only once it exists.
			while(true)
			{
				Transform renwuBtnTr = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/InfoPanel/RenwuBtn");
				if (renwuBtnTr == null)
				{
					yield return 0;
				}
				else
				{
					break;
				}
			}		
			BaseMissionGuide.ShowNewbieGuideFrame();
		}
		
		IEnumerator OnStopStep_4()
		{
			canInitScene = false;
			yield break;
		}
	}
}
