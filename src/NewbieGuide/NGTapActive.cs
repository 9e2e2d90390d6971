using UnityEngine;
using System;

namespace NewbieGuide
{
	/// <summary>
	/// ng tap active.(if tap any place then will do active)
	/// </summary>
	public class NGTapActive : NGBase
	{
		public UnityEngine.Object toActive;
		public UnityEngine.Object toUnactive;

		void Update()
		{
			if (HaveTapEvent())
			{
				UtilUnity.ActiveObject(toActive, true);
				UtilUnity.ActiveObject(toUnactive, false);
				// log
				if (toActive != null)
				{
					NGBase.CheckLogSmallStep(toActive.name, "tap_act_sub");
				}
			}
		}
	}
}
