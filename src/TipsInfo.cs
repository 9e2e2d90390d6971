/*
 * Picks a random tip string by drawing a number from 1 to the TipsData entry count and formatting
 * it as a tip id.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 获取游戏提示的随机提示内容
/// </summary>
public class TipsInfo : MonoBehaviour
{
	public static string RandomTip(){
        Dictionary<object, object> data = TipsData.GetData();
        // Range's int overload excludes its upper bound, hence the +1: with 18 tips it draws 1 to
        // 18.
        int randomNumbers = UnityEngine.Random.Range(1, data.Count + 1);
        // For example, 7 becomes "t007".
        string tipId = string.Format("t{0:000}", randomNumbers);
        Dictionary<object, object> dicElement = (Dictionary<object, object>)data[tipId];
		return (string)dicElement["tips"];
	}
}
