/*
 * On Start, moves the main camera to toPosition: instantly when duration is zero or less,
 * otherwise with an ease-out move over duration seconds.
 */
using UnityEngine;

namespace NewbieGuide
{
	/// <summary>
	/// ng tween camera::将摄像机拖到指定位置
	/// </summary>
	public class NGTweenCamera : MonoBehaviour
	{
		public Vector3 toPosition = Vector3.zero;
		public float duration = 1.0f;

		void Start()
		{
			if (duration <= 0.0f)
			{
				MainCamera.Instance.transform.localPosition = toPosition;
			}
			else
			{
				MainCamera.Instance.StartEaseOutMove(toPosition, duration);
			}
		}
	}
}
