/*
 * After delayTime seconds (default 1) from Start, sends functionName to the guide controller. The
 * controller calls the matching method by SendMessage, for example OnCmdPauseFight.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace NewbieGuide
{
	/// <summary>
	/// ng ctrl command.
	/// control guide gameobject's activity
	/// </summary>
	public class NGCtrlCommand : MonoBehaviour
	{
		public string functionName = string.Empty;
		public float delayTime = 1.0f;

		void Start()
		{
			StartCoroutine(WaitCommand());
		}

		IEnumerator WaitCommand()
		{
			yield return new WaitForSeconds(delayTime);
			NewbieGuideCtrl.SendCommand(functionName);
		}
	}
}
