/*
 * Reads goods fields from AndroidGoodsData by good id and field name, and turns each cell into an
 * int or a string.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GoodsInfo  {

	private static object GetCellValue(string id,string key){
		return AndroidGoodsData.GetValueByKey(id,key);
	}

	public  static List<string> GetGoodIds(){
		// Copies the keys into a new list, so callers can change the list without changing the
		// table; a key that is not a string makes the loop throw.
		List<string> ids = new List<string>();
		foreach(string id in AndroidGoodsData.GetData().Keys){
			ids.Add(id);
		}
		return ids;
	}

	/// <summary>
	/// If the cell comes back null, Convert.ToInt32 returns 0 rather than throwing.
	/// </summary>
	public static int GetPrice(string id){
		return Convert.ToInt32(GetCellValue(id,"price"));
	}
	public static int GetGoodNum(string id){
		return System.Convert.ToInt32(GetCellValue(id,"gold"));
	}
	public static string GetGoodIconName(string id){
		return (string)GetCellValue(id,"good_icon");
	}

	public static string GetDesc(string id){
		return (string)GetCellValue(id,"desc");
	}
	public static int GetGoodIconWidth(string id){
		return Convert.ToInt32(GetCellValue(id,"icon_width"));
	}
	public static int GetGoodIconHeight(string id){
		return Convert.ToInt32(GetCellValue(id,"icon_height"));
	}
	public static int GetGoodGift(string id){
		return Convert.ToInt32(GetCellValue(id,"gift"));
	}
	public static string GetGoodName(string id){
		// Uses the same gold field as GetGoodNum, so gold 600 gives 600军费.
		return Convert.ToInt32(GetCellValue(id,"gold"))+"军费";
	}
	public static int GetWareId(string id){
		return Convert.ToInt32(GetCellValue(id,"waresid"));
	}
}
