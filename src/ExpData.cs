/*
 * Holds the experience table for levels 1 through 60 as a static nested dictionary and hands it to
 * ExpInfo, which reads thresholds from it and searches it to turn an experience total into a
 * level. Each outer key is a boxed int level, and each inner dictionary has a single "exp" entry
 * holding the boxed int total experience needed to reach that level.
 */
using UnityEngine;
using System.Collections.Generic;

public class ExpData : ScriptableObject {
	
	/// <summary>
	/// Thresholds are cumulative and strictly increasing, starting at 0 for level 1: reaching level
	/// 3 takes 150 in total, which is 100 more than level 2's 50. ExpInfo's binary search and
	/// progress math depend on this order and on keys running from 1 to 60 without gaps, since the
	/// search runs up to Count - 1 and reads neighbouring levels by key. Keys and values must stay
	/// int, because lookups box an int key and results are unboxed with an (int) cast, which fails
	/// on a long or short.
	/// </summary>
	private static Dictionary<object, object> data = new Dictionary<object, object>{
		{ 1, new Dictionary<object, object>{ { "exp",0} } },
		{ 2, new Dictionary<object, object>{ { "exp",50} } },
		{ 3, new Dictionary<object, object>{ { "exp",150} } },
		{ 4, new Dictionary<object, object>{ { "exp",350} } },
		{ 5, new Dictionary<object, object>{ { "exp",650} } },
		{ 6, new Dictionary<object, object>{ { "exp",1050} } },
		{ 7, new Dictionary<object, object>{ { "exp",1850} } },
		{ 8, new Dictionary<object, object>{ { "exp",3150} } },
		{ 9, new Dictionary<object, object>{ { "exp",5150} } },
		{ 10, new Dictionary<object, object>{ { "exp",7950} } },
		{ 11, new Dictionary<object, object>{ { "exp",11650} } },
		{ 12, new Dictionary<object, object>{ { "exp",17150} } },
		{ 13, new Dictionary<object, object>{ { "exp",24650} } },
		{ 14, new Dictionary<object, object>{ { "exp",34650} } },
		{ 15, new Dictionary<object, object>{ { "exp",48650} } },
		{ 16, new Dictionary<object, object>{ { "exp",66650} } },
		{ 17, new Dictionary<object, object>{ { "exp",88650} } },
		{ 18, new Dictionary<object, object>{ { "exp",114650} } },
		{ 19, new Dictionary<object, object>{ { "exp",144650} } },
		{ 20, new Dictionary<object, object>{ { "exp",178650} } },
		{ 21, new Dictionary<object, object>{ { "exp",216650} } },
		{ 22, new Dictionary<object, object>{ { "exp",276650} } },
		{ 23, new Dictionary<object, object>{ { "exp",366650} } },
		{ 24, new Dictionary<object, object>{ { "exp",486650} } },
		{ 25, new Dictionary<object, object>{ { "exp",646650} } },
		{ 26, new Dictionary<object, object>{ { "exp",846650} } },
		{ 27, new Dictionary<object, object>{ { "exp",1066650} } },
		{ 28, new Dictionary<object, object>{ { "exp",1306650} } },
		{ 29, new Dictionary<object, object>{ { "exp",1566650} } },
		{ 30, new Dictionary<object, object>{ { "exp",1846650} } },
		{ 31, new Dictionary<object, object>{ { "exp",2146650} } },
		{ 32, new Dictionary<object, object>{ { "exp",2466650} } },
		{ 33, new Dictionary<object, object>{ { "exp",2806650} } },
		{ 34, new Dictionary<object, object>{ { "exp",3166650} } },
		{ 35, new Dictionary<object, object>{ { "exp",3546650} } },
		{ 36, new Dictionary<object, object>{ { "exp",3946650} } },
		{ 37, new Dictionary<object, object>{ { "exp",4366650} } },
		{ 38, new Dictionary<object, object>{ { "exp",4806650} } },
		{ 39, new Dictionary<object, object>{ { "exp",5266650} } },
		{ 40, new Dictionary<object, object>{ { "exp",5746650} } },
		{ 41, new Dictionary<object, object>{ { "exp",6246650} } },
		{ 42, new Dictionary<object, object>{ { "exp",6796650} } },
		{ 43, new Dictionary<object, object>{ { "exp",7396650} } },
		{ 44, new Dictionary<object, object>{ { "exp",8046650} } },
		{ 45, new Dictionary<object, object>{ { "exp",8746650} } },
		{ 46, new Dictionary<object, object>{ { "exp",9496650} } },
		{ 47, new Dictionary<object, object>{ { "exp",10296650} } },
		{ 48, new Dictionary<object, object>{ { "exp",11146650} } },
		{ 49, new Dictionary<object, object>{ { "exp",12046650} } },
		{ 50, new Dictionary<object, object>{ { "exp",12996650} } },
		{ 51, new Dictionary<object, object>{ { "exp",13996650} } },
		{ 52, new Dictionary<object, object>{ { "exp",15146650} } },
		{ 53, new Dictionary<object, object>{ { "exp",16446650} } },
		{ 54, new Dictionary<object, object>{ { "exp",17896650} } },
		{ 55, new Dictionary<object, object>{ { "exp",19496650} } },
		{ 56, new Dictionary<object, object>{ { "exp",21246650} } },
		{ 57, new Dictionary<object, object>{ { "exp",23346650} } },
		{ 58, new Dictionary<object, object>{ { "exp",25796650} } },
		{ 59, new Dictionary<object, object>{ { "exp",28596650} } },
		{ 60, new Dictionary<object, object>{ { "exp",31746650} } },
	};
	
	/// <summary>
	/// Returns the live static dictionary, not a copy, so ExpInfo keeps this same object and any
	/// change made through it is seen by every later lookup.
	/// </summary>
	public static Dictionary<object, object> GetData()
	{
		return data;
	}
}
