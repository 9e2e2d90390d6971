/*
 * When enabled, turns one object on and another off, either at once or after delayTime seconds
 * through a coroutine; only the delayed path sends a small-step log, keyed "act_sub" with the
 * activated object's name.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

namespace NewbieGuide
{
	public class NGActive : NGBase
	{
		public UnityEngine.Object toActive;
		public UnityEngine.Object toUnactive;

		public float delayTime = 0.0f;

		void OnEnable()
		{
			if (delayTime <= 0.0f)
			{
				UtilUnity.ActiveObject(toActive, true);
				UtilUnity.ActiveObject(toUnactive, false);
			}
			else
			{
				StartCoroutine(WaitActive());
			}
		}

		IEnumerator WaitActive()
		{
			yield return new WaitForSeconds(delayTime);
			UtilUnity.ActiveObject(toActive, true);
			UtilUnity.ActiveObject(toUnactive, false);
			// log
			if (toActive != null)
			{
				NGBase.CheckLogSmallStep(toActive.name, "act_sub");
			}
		}
	}
}
