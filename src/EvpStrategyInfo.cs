/*
 * Returns the "strategy" group array for an id from EvpStrategyData; an unknown id throws
 * KeyNotFoundException, and null comes back only when an entry lacks that key.
 */
using UnityEngine;
using System.Collections.Generic;

public class EvpStrategyInfo : ScriptableObject
{
public static object[] GetStrategy(int id) {		
					Dictionary<object, object> data = EvpStrategyData.GetData ();
					Dictionary<object, object> subData = (Dictionary<object, object>)data [id];
					if(!subData.ContainsKey("strategy") ) {
						return null;
					}
					return (object[])subData ["strategy"];			

	}
}
