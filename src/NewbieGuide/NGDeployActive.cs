/*
 * Counts deployed units per type in a static table fed by AddDeploy. Once the count for deployType
 * reaches needAmount, the latest instance turns one object on and another off, then removes
 * itself.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace NewbieGuide
{
	/// <summary>
	/// ng deploy active.
	/// </summary>
	public class NGDeployActive : NGBase
	{
		public static Dictionary<string, int> deployTable;
		public GameObject toActive;
		public GameObject toUnactive;
		public string deployType = "s401";
		public int needAmount = 3;

		private static NGDeployActive mInstance;

		void Awake()
		{
			// Only the most recently awakened instance is checked by AddDeploy.
			mInstance = this;
		}

		void OnEnable()
		{
			// Each enable resets the counts, so deploys made before this step is enabled don't
			// count toward it.
			deployTable = new Dictionary<string, int>();
		}

		/// <summary>
		/// 添加种类的部署个数
		/// </summary>
		/// <param name="type">Type.</param>
		/// <param name="amount">Amount.</param>
		public static void AddDeploy(string type, int amount)
		{
			int existDeploy = 0;
			if (deployTable == null)
			{
				deployTable = new Dictionary<string, int>();
			}
			// TryGetValue leaves 0 for an unseen type, so adding 2 and then 1 for "s401" gives 3,
			// which meets the default needAmount.
			deployTable.TryGetValue(type, out existDeploy);
			existDeploy += amount;
			deployTable[type] = existDeploy;
			if (mInstance != null)
			{
				mInstance.CheckDeploy();
			}
		}

		void CheckDeploy()
		{
			if (deployTable == null)
			{
				return;
			}

			if (!deployTable.ContainsKey(deployType))
			{
				return;
			}

			int count = deployTable[deployType];
			if (count < needAmount)
			{
				return;
			}

			UtilUnity.ActiveObject(toActive, true);
			UtilUnity.ActiveObject(toUnactive, false);
			Destroy(this);
		}
	}
}
