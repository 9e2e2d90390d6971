/*
 * Copies the ArmyCategoryData ids into a new list; a non-string key would throw
 * InvalidCastException.
 */
using UnityEngine;
using System.Collections.Generic;

public class ArmyCategoryInfo {

	public static List<string> GetArmyCategory() {
		List<string> keys = new List<string>();
		foreach (object key in ArmyCategoryData.GetData().Keys) {
			keys.Add((string)key);
		}
		return keys;
	}
}
