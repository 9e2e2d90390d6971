/*
 * Manages the star system map panel and its user markers. Active finds the map root once and then
 * toggles it; S2CMapArea parses a server reply into ItemBean records, converts grid positions to
 * client positions through StarSystem, and creates one marker per user. userDict and userObj share
 * uid keys and are kept in step, so a uid that appears again has its old marker destroyed before
 * the new one is added.
 */
using System;
using System.Collections.Generic;
using UnityEngine;



public class StarSystemMap:MonoBehaviour {

	/** 地图预置的root根;父节点 */
	public static Transform starSysMap;

	/** 客户端缓存用户数据 **/
	public static Dictionary<int,ItemBean> userDict=new Dictionary<int, ItemBean>();
	/** 已经实例化的用户对象 **/
	public static Dictionary<int,GameObject> userObj=new Dictionary<int, GameObject>();

	/** 用来作为地图上的每一个item用户 */
	 public class ItemBean {
		 public int uid;

		 public string name;

		 public Vector2 pos;
	}

	/**
	 * 由星系脸上那边转过来的Open
	 */
	public static void Open() {
		//隐藏其他的面板
	 	Active(true);
	}

	/** 是否激活 */
	public static void Active(bool active){
		// The lookup repeats only until a root is found; a failed lookup leaves starSysMap null
		// and is retried next call.
		if (starSysMap != null) {
			starSysMap.gameObject.SetActive(active);
			return;
		} 
		//初始化
		starSysMap = UIManager.GetUITransform ("/UIRoot/Camera/Stretch/StretchPanel/StarSystem/Map");
		if (starSysMap != null) {
			starSysMap.gameObject.SetActive(active);
		}
	}

	private static string GetStarSystemPrefabPath(string panelName){
		return string.Format("UI/Panels/StarSystem/{0}", panelName);			
	}
	

	/**
	 * 当关闭的时候执行
	 */
	public static void Close() {
		Active (false);
	}
	
	/** 获取左上角的position坐标  处于marginTop那段位置Item */
	public static void S2CMapArea(System.Object json) {
		// Element 0 is map info, not read further here; element 1 is a list of [uid, name, x, y]
		// entries.
		List<object> jarray = (List<object>)json;
		List<object> mapInfoj = (List<object>)jarray [0];
		List<object> mapList = (List<object>)jarray [1]; //出非空检查.没有用户情报,那么就不会显示非部分元素
		// An empty list leaves existing markers untouched.
		if (mapList.Count == 0) {
			return;
		}
		//清空地图上已有数据,moveArea方法自己去检查
		ClearArea();
		int size = mapList.Count;
		//解析
		for (int i = 0; i < size; i++) {
			List<object> oneItem = (List<object>)mapList [i];
			int uid = Convert.ToInt32 (oneItem [0]);
			string userName = oneItem [1].ToString ();
			int posX = Convert.ToInt32 (oneItem [2]);
			int posY = Convert.ToInt32 (oneItem [3]);
			ItemBean oneItemBean = new ItemBean ();			
			oneItemBean.uid = uid;
			oneItemBean.name = userName;
			//获取显示坐标. uid.up.startPos.x+dx*定点间隔差距
			oneItemBean.pos = StarSystem.GetClientItemPos(new Vector2(posX, posY));
			if (userDict.ContainsKey(uid)) {
				userDict.Remove(uid);
				GameObject.Destroy(userObj[uid]);
				userObj.Remove(uid);
			}
			userDict.Add(uid,oneItemBean);
			userObj.Add(uid,loadItem(oneItemBean));
		}
	}
	
	/** 清空地图 */
	public static void ClearArea(){
		// Markers are cleared only when more than 20 exist: after replies totalling 25 distinct
		// users, the next non-empty reply removes all 25 before adding its own.
		if (userObj.Count > 20) {
			foreach (int key in userObj.Keys) {
				GameObject.Destroy(userObj[key]);
			}
			userDict.Clear();
			userObj.Clear();
		}
	}
	
	/** 解析Jo,添加数据 */
	public static GameObject  loadItem(ItemBean itemBean) {
				// Each marker is instantiated as a grid item under the Seacher node, then placed
				// by setValue.
				string childName = UtilString.GetChildName ("/UIRoot/Camera/Stretch/StretchPanel/StarSystem/Map/Seacher/StarSystemItem");
				Transform childTransform = UIManager.InstantiateGirdItem("/UIRoot/Camera/Stretch/StretchPanel/StarSystem/Map/Seacher/StarSystemItem", StarSystem.GetStarSystemPrefabPath(childName));
				StarSystemItem childItem = childTransform.GetComponent<StarSystemItem>();
				childItem.setValue(itemBean);
				return childTransform.gameObject;

	}
	

}
