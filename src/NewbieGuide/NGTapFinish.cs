using UnityEngine;

namespace NewbieGuide
{
	/// <summary>
	/// ng tap finish.
	/// auto finish current step then go to next
	/// </summary>
	public class NGTapFinish : NGBase
	{
		void Update()
		{
			if (HaveTapEvent())
			{
				NewbieGuideCtrl.FinishStep(null);
				// The step read here is whatever remains after FinishStep.
				string logKey = "tap_fin_" + NewbieGuideCtrl.GetCurGuideStep();
				string logValue = "" + GetStepTime();
				NewbieGuideRpc.SendGuideLog(logKey, logValue);
				Destroy(this);
			}
		}
	}
}
