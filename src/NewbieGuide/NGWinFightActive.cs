/*
 * Polls every half second until the newbie fight exists, is not paused, has a recorded attacker
 * death and has no defense-side soldiers left. It then turns one object on and another off and
 * stops.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace NewbieGuide
{
	/// <summary>
	/// ng win fight active.
	/// </summary>
	public class NGWinFightActive : NGBase
	{
		public GameObject toActive;
		public GameObject toUnactive;
		Dictionary<string, int> checkDieTable = new Dictionary<string, int>
		{
			{"s101",	2},
		};

		void Start()
		{
			StartCoroutine(CheckWin());
		}

		IEnumerator CheckWin()
		{
			while (true)
			{
				if (NewbieFight.Instance == null)
				{
					yield return new WaitForSeconds(0.5f);
					continue;
				}

				// A paused fight keeps the loop polling, so the swap cannot happen until the fight
				// resumes.
				if (NewbieFight.Instance.IsPaused())
				{
					yield return new WaitForSeconds(0.5f);
					continue;
				}

				if (!NewbieFight.Instance.HaveAttDead())
				{
					yield return new WaitForSeconds(0.5f);
					continue;
				}

				// all of troop, eg.s101
				List<Soldier> soldiers = SoldierUtil.GetSoldiersBySide(Side.defenseSide);
				if (soldiers.Count > 0)
				{
					yield return new WaitForSeconds(0.5f);
					continue;
				}

				UtilUnity.ActiveObject(toActive, true);
				UtilUnity.ActiveObject(toUnactive, false);
				break;
			}
		}
	}
}
