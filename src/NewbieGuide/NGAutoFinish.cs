/*
 * On Start, logs the current step number with the elapsed seconds, then finishes that step through
 * the guide controller.
 */
using UnityEngine;

namespace NewbieGuide
{
	/// <summary>
	/// 自动结束
	/// </summary>
	public class NGAutoFinish : MonoBehaviour
	{
		void Start()
		{
			// log
			string autoKey = "auto_fin_" + NewbieGuideCtrl.GetCurGuideStep();
			string autoValue = "" + NGBase.GetStepTime();
			NewbieGuideRpc.SendGuideLog(autoKey, autoValue);
			NewbieGuideCtrl.FinishStep(null);
		}
	}
}
