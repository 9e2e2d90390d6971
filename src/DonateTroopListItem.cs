/*
 * Holds the receiver uid and soldier type of one entry in the donation list; a click with either
 * unset returns at once.
 */
using UnityEngine;
using System.Collections;

public class DonateTroopListItem : MonoBehaviour {
	
	public int recvUid;
	
	public string soldierType = string.Empty;
	
	void OnClick () {
		
		if (soldierType == string.Empty || recvUid == 0) {
			return;
		}
		int soldierNum = 0;
		Hashtable myStock = null;
		if (myStock != null && myStock.ContainsKey(soldierType)) {
			soldierNum = (int)myStock[soldierType];
		}
		
		if (soldierNum > 0) {
		}
	}
}
