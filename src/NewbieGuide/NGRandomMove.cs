using UnityEngine;
using System;
using System.Collections;

namespace NewbieGuide
{
	/// <summary>
	/// ng random move.
	/// all of random move must be in Soldier Script
	/// </summary>
	public class NGRandomMove : NGBase
	{
		Vector3 rawPos = Vector3.zero;

		void Start()
		{
			// The anchor is captured once at Start, so the wandering never drifts from it.
			rawPos = transform.localPosition;
		}

		public void NewMove(Soldier soldier)
		{
			float deltaX = UnityEngine.Random.Range(0.0f, 3.0f);
			float deltaZ = UnityEngine.Random.Range(0.0f, 3.0f);

			Vector2 newPos = new Vector2(rawPos.x + deltaX, rawPos.z + deltaZ);
			soldier.GiveMoveOrder(newPos);
		}

		/// <summary>
		/// 延时后开始移动
		/// </summary>
		/// <returns>The move.</returns>
		IEnumerator DelayMove(Soldier soldier)
		{
			float idleTime = UnityEngine.Random.Range(2.0f, 10.0f);
			yield return new WaitForSeconds(idleTime);
			// The soldier may be destroyed during the wait.
			if (soldier != null)
			{
				NewMove(soldier);
			}
		}

		public void OnStopMove(Soldier soldier)
		{
			StartCoroutine(DelayMove(soldier));
		}
	}
}
