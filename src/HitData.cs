/*
 * Maps skill and unit ids to the effect id shown on the hit army, in a fixed table built once and
 * read through two static lookups. Each row is a small dictionary with a single ArmyEffect entry,
 * the shape GetValueByKey casts to. Several ids share one effect: s010, s013 and s003 all give
 * e008.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class HitData : ScriptableObject {

	private static Dictionary<object,object> data;


	/// <summary>
	/// Runs once before HitData is first used, so data is filled before any lookup; Add throws on a
	/// repeated id, so each id may appear only once.
	/// </summary>
	static HitData()  
	{  
		Dictionary<object,object> hitData = new Dictionary<object,object>();
		//吃剑
		hitData.Add ("s018",new Dictionary<object,object> (){{"ArmyEffect","e053"}});
		//粽子
		hitData.Add ("s019",new Dictionary<object,object> (){{"ArmyEffect","e043"}});
		//black boss
		hitData.Add ("b1019",new Dictionary<object,object> (){{"ArmyEffect","e004"}});
		//五毒
		hitData.Add ("s012",new Dictionary<object,object> (){{"ArmyEffect","e006"}});
		//蝙蝠
		hitData.Add ("s013",new Dictionary<object,object> (){{"ArmyEffect","e008"}});
		//芭蕉扇
		hitData.Add ("s010",new Dictionary<object,object> (){{"ArmyEffect","e008"}});
		//随机破坏
		hitData.Add ("s011",new Dictionary<object,object> (){{"ArmyEffect","e009"}});
		//晒太阳
		hitData.Add ("n002",new Dictionary<object,object> (){{"ArmyEffect","e012"}});
		//破镜
		hitData.Add ("s014",new Dictionary<object,object> (){{"ArmyEffect","e007"}});
		//甩锋
		hitData.Add ("s015",new Dictionary<object,object> (){{"ArmyEffect","e048"}});
		//也叫甩锋
		hitData.Add ("s005",new Dictionary<object,object> (){{"ArmyEffect","e048"}});
		//两杯水
		hitData.Add ("s007",new Dictionary<object,object> (){{"ArmyEffect","e051"}});
		//大魔王
		hitData.Add ("s006",new Dictionary<object,object> (){{"ArmyEffect","e037"}});
		//五毒技能
		hitData.Add ("s001",new Dictionary<object,object> (){{"ArmyEffect","e006"}});
		//蝙蝠技能
		hitData.Add ("s003",new Dictionary<object,object> (){{"ArmyEffect","e008"}});
		//blackBoss
		hitData.Add ("b1018",new Dictionary<object,object> (){{"ArmyEffect","e004"}});
		//铁扇
		hitData.Add ("b1016",new Dictionary<object,object> (){{"ArmyEffect","e004"}});
		//太乙真人
		hitData.Add ("s016",new Dictionary<object,object> (){{"ArmyEffect","e052"}});
		//干扰
		hitData.Add ("s009",new Dictionary<object,object> (){{"ArmyEffect","e009"}});
		//金乌
		hitData.Add ("s008",new Dictionary<object,object> (){{"ArmyEffect","e011"}});

		data = hitData;
	}

	public static Dictionary<object,object> GetData(){
		return data;
	}
	public static object GetValueByKey (object id, object key) {
		try{
			// An unknown id, a missing key or a row that is not a dictionary all fall into the
			// catch and give null; s018 with ArmyEffect gives e053.
			Dictionary<object,object> _tmp = (Dictionary<object,object>)data[id];
			return _tmp[key];
		}catch(Exception){
			return null;
		}
	}
}
