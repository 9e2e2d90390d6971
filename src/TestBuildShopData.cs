/*
 * Returns the fixed id "s1003" whatever mission id is passed.
 */
using UnityEngine;

public class TestBuildShopData {
	public TestBuildShopData () {
	}
	
	public static string GetBuildGoodId(string missionId){
		return "s1003";
	}
}
