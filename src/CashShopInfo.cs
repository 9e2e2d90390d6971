/*
 * Reads cash-shop goods from AndroidCashShopData through typed getters, each looking up one field
 * of a good id. Getters that use Convert.ToInt32 turn a missing field into 0. Direct int or string
 * casts need the field present and stored as exactly that type. GetGoodIdsByTypeKey scans every
 * good and depends on each one having an int good_type_key.
 */
using System;
using System.Collections.Generic;

public class CashShopInfo
{
	public CashShopInfo()
	{

	}

	public static object GetCellValue(string id, string key)
	{
		// Passes straight through to the table lookup, which yields null for an unknown good or
		// field.
		return AndroidCashShopData.GetValueByKey(id, key);
	}
	
	public static List<string> GetGoodIdsByTypeKey(int goodTypeKey)
	{
		List<string> list = new List<string>();
		// The foreach casts each key to string and follows the dictionary's enumeration order. A
		// good whose good_type_key is missing or not a boxed int throws out of the whole call
		// rather than being skipped.
		foreach (string key in AndroidCashShopData.GetData().Keys) {
			if (goodTypeKey == CashShopInfo.GetGoodTypeKey(key)) {
				list.Add(key);
			}
		}
		return list;
	}
	
	public static int GetGoodTypeKey(string goodId)
	{
		return (int)CashShopInfo.GetCellValue(goodId, "good_type_key");
	}
	

	public static string GetGoodName(string goodId)
	{
		return (string)CashShopInfo.GetCellValue(goodId, "good_name");
	}
	
	public static int GetCostType(string goodId)
	{
		return (int)CashShopInfo.GetCellValue(goodId, "cost_type");
	}

	public static int GetGoodPrice(string goodId)
	{
		// Returns the first positive entry, so {0, 50, 100} gives 50, while an empty array or one
		// with no positive entry gives 0. A missing price field makes objArray null, and the
		// foreach throws.
		object[] objArray = (object[])CashShopInfo.GetCellValue(goodId, "price");
	
		foreach (object o in objArray) {
			int price = Convert.ToInt32(o);
			if (price > 0) {
				return price;
			}
		}
		return 0;
	}
	
	public static string GetGoodIconName(string goodId)
	{
		return (string)CashShopInfo.GetCellValue(goodId, "good_icon");
	}
	
	public static int GetIconHeight(string goodId)
	{
		return Convert.ToInt32(CashShopInfo.GetCellValue(goodId, "icon_height"));
	}
	
	public static int GetIconWidth(string goodId)
	{
		return Convert.ToInt32(CashShopInfo.GetCellValue(goodId, "icon_width"));
	}
	
	public static string GetResIcon(string goodId)
	{
		return (string)CashShopInfo.GetCellValue(goodId, "res_icon");
	}
	
	public static string GetGoodDesc(string goodId)
	{
		return (string)CashShopInfo.GetCellValue(goodId, "desc");
	}
	
	public static int GetGoodKey(string goodId)
	{
		return Convert.ToInt32(CashShopInfo.GetCellValue(goodId, "good_key")); ;
	}
	
	public static int GetGoodNum(string goodId)
	{
		return Convert.ToInt32(CashShopInfo.GetCellValue(goodId, "good_num")); ;
	}
	
	public static int GetBuyResType(string goodId)
	{
		return Convert.ToInt32(CashShopInfo.GetCellValue(goodId, "buy_res_type"));
	}
	
	public static int GetBuyResPercent(string goodId)
	{
		return Convert.ToInt32(CashShopInfo.GetCellValue(goodId, "buy_res_percent"));
	}


	public static string GetStartTime(string goodId)
	{
		// The time fields are returned as stored, with no parsing or format check.
		return (string)CashShopInfo.GetCellValue(goodId, "startTime");
	}

	public static string GetEndTime(string goodId)
	{
		return (string)CashShopInfo.GetCellValue(goodId, "endTime");
	}

	public static string GetShowStartTime(string goodId)
	{
		return (string)CashShopInfo.GetCellValue(goodId, "showStartTime");
	}
	
	public static string GetShowEndTime(string goodId)
	{
		return (string)CashShopInfo.GetCellValue(goodId, "showEndTime");
	}
	
	public static int GetSaleOff(string goodId)
	{
		return Convert.ToInt32(CashShopInfo.GetCellValue(goodId, "saleOff"));
	}

	public static int GetVipLevelLimit(string goodId)
	{
		return Convert.ToInt32(CashShopInfo.GetCellValue(goodId, "vipLevelLimit"));
	}

	public static int GetMainBuildLevelLimit(string goodId)
	{
		return Convert.ToInt32(CashShopInfo.GetCellValue(goodId, "mainBuildLevelLimit"));
	}
	

	public static int GetMilitaryRankLevelLimit(string goodId)
	{
		return Convert.ToInt32(CashShopInfo.GetCellValue(goodId, "militaryrankLevelLimit"));
	}



}
