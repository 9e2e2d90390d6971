/*
 * Builds a random nickname from NickNameData, whose row 0 stores entry counts and whose later rows
 * store names; one surname and one given name, taken from the ming1 or ming2 column at even odds,
 * are joined with a middle dot.
 */
using UnityEngine;
using System.Collections.Generic;
public class NickNameInfo
{
	public static string RandomNickName()
	{
		Dictionary<object,object> data = NickNameData.GetData();
		Dictionary<object,object> first = (Dictionary<object,object>)data[0];
		string xing =(string)first["xing"];
		string ming1 =(string)first["ming1"];
		string ming2 =(string)first["ming2"];
		int xingLength = UtilMath.ToInt(xing);
		int ming1Length = UtilMath.ToInt(ming1);
		int ming2Length = UtilMath.ToInt(ming2);
		//姓
		int xingIndex = Random.Range(1,xingLength+1);
		Dictionary<object,object> xingData = (Dictionary<object,object>)data[xingIndex];
		string xing1 =(string)xingData["xing"];
		//名
		bool isMing1 = Random.Range( 0, 100) >=50 ? true : false;
		int mingIndex = (isMing1) ? ming1Length : ming2Length;
		int mingRandom = Random.Range(1,mingIndex+1);
		Dictionary<object,object> mingData = (Dictionary<object,object>)data[mingRandom];
		string ming;
		if(isMing1)
		{
			ming = (string)mingData["ming1"];
		}
		else
		{
			ming = (string)mingData["ming2"];
		}
		return xing1+"·"+ming;
	}
}
