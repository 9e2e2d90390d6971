/*
 * Converts a soldier type's audio ids from SoldierAudioData into a new list of strings, logging
 * and returning an empty list when the type has no entry.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SoldierAudioInfo
{
	public SoldierAudioInfo ()
	{
	}

	public static object GetCellValue (string id, string key)
	{
		return SoldierAudioData.GetValueByKey (id, key);
	}

	public static List<string> GetSoldierOrderAudio (string soldierType)
	{
		Array audio_list = (Array)GetCellValue (soldierType, "audio_list");
		List<string> result = new List<string>();
		if (audio_list == null) {
			UtilLog.LogNormal("no soldier audio data:"+soldierType);
			return result;
		}
		foreach (var i in audio_list) {
			result.Add(i.ToString());
		}
		return result;
	}

}
