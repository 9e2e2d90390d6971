/*
 * Base for guide step components. It holds an end callback that EndGuide invokes and a tap check
 * that subclasses read each frame. Its static helpers log small steps to the server, using elapsed
 * seconds as the value.
 */
using UnityEngine;
using System.Text.RegularExpressions;

namespace NewbieGuide
{
	public class NGBase : MonoBehaviour
	{
		public delegate void GuideCallback(object args);

		protected GuideCallback EndCb;
		protected object CbArgs;

		public virtual void SetEndCallback(GuideCallback cb, object args)
		{
			EndCb = cb;
			CbArgs = args;
		}

		public virtual void EndGuide()
		{
			if (EndCb != null)
			{
				EndCb(CbArgs);
			}
		}

		public static void ClearAll()
		{
			// Destroys only the guide components, not the GameObjects they sit on.
			NGBase[] allGuides = (NGBase[])FindObjectsOfType(typeof(NGBase));
			foreach (NGBase guide in allGuides)
			{
				GameObject.Destroy(guide);
			}
		}

		// check is tap finger event
		protected bool HaveTapEvent()
		{
			// Either the first touch ending or the left mouse button being released this frame
			// counts as a tap.
			if (Input.touchCount > 0)
			{
				if (Input.GetTouch(0).phase == TouchPhase.Ended)
				{
					return true;
				}
			}

			if (Input.GetMouseButtonUp(0))
			{
				return true;
			}

			return false;
		}

		public static bool IsSmallStep(string name)
		{
			if (string.IsNullOrEmpty(name)) { return false; }
			// The match is not anchored, so any name that contains a pattern such as s3_12
			// qualifies, including "xs3_12y".
			Match regMatch = Regex.Match(name, @"s[0-9]+_[0-9]+");
			return (regMatch.Success);
		}

		public static int GetStepTime()
		{
			// Whole seconds since app start, truncated toward zero; the guide logs use this as
			// their value.
			return (int)(Time.realtimeSinceStartup);
		}

		/// <summary>
		/// 检查是否需要log
		/// </summary>
		/// <param name="name">Name.</param>
		/// <param name="key">Key.</param>
		public static void CheckLogSmallStep(string name, string key)
		{
			if (!IsSmallStep(name))
			{
				return;
			}

			string logKey = key + "_" + name;
			string logValue = "" + GetStepTime();
			NewbieGuideRpc.SendGuideLog(logKey, logValue);
		}
	}
}
