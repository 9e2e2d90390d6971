/*
 * Returns the hit effect id for a type as a string, or null when HitData has none.
 */
using System;

using UnityEngine;
public class HitDataInfo : MonoBehaviour {
	
	public static string GetHitEffectId(string type){
		
		object id = HitData.GetValueByKey(type,"ArmyEffect");
		if(id == null){
			return null;
		}
		return Convert.ToString(id);
	}
}
