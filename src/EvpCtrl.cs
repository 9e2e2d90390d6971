/*
 * Drives the space fortress screen through static fields that all of its callbacks share. Entering
 * checks the home level and fight eligibility, then sends server requests. The matching Client
 * handlers parse each reply, store chapter progress and counters, and build the window with the
 * callbacks defined here. The window appears only when the info reply arrives, not when the
 * request is sent. The player's buildings and soldiers are also packed into nested dictionaries
 * and lists, and that snapshot is cached so its soldier list can be refreshed later.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class EvpCtrl : MonoBehaviour {

    /// <summary>
    /// An empty list makes IntoEvpWnd request the ranking again.
    /// </summary>
    private static List<object> ranking = new List<object>();   //排行榜

    public static object defensedata = null;                    //己方防守队伍数据(Cache)

    /// <summary>
    /// A value of -1 in these counters means no info reply has arrived since start or since
    /// ClearUserData.
    /// </summary>
    private static int now_chapter = -1;            //该玩家现在副本的进度
    private static int max_chapter = -1;            //该玩家最大副本的进度
    private static int reset_cnt = -1;              //该玩家已重置次数
	public static int buy_fix_cnt = -1;		      //该玩家已经维修装甲次数
    /// <summary>
    /// Set true only when an info reply builds the window. Set false when entry is refused, the
    /// window is closed or the data is cleared.
    /// </summary>
    private static bool hasinevpfight = false;       //此时该玩家是否在攻击界面

	void Start () {
	}

    void Update()
    {
    }

    /// <summary>
    /// 初始化进入太空堡垒战斗
    /// </summary>
    public static void IntoEvpWnd()
    {

        int level = CityBuildingCtrl.GetHomeLevel();
        // Entry needs a home level of at least 3; below that, a dialog explains why and nothing is
        // requested.
        if (level < 3)
        {
            AlertDialog.ShowDialog(null, null, "提示", string.Format("指挥官主城等级未到[FF0000]三[-]级，不能进入太空堡垒！"), new string[] { "确定" }, AlertDialog.Style.UnEnough);
            hasinevpfight = false;
            return;
        }
        if (!StarUserInfo.IsCanFight())
        {
            hasinevpfight = false;
            return;
        }

        // The ranking is fetched only while the cache is empty. Later entries reuse the stored
        // list.
        if (ranking.Count == 0)
        {
            ServerGetEvpRanking();
        }
        ServerGetEvpInfo();
		GetDefenseData ();
    }


    /// <summary>
    /// 战斗按钮回调
    /// </summary>
    /// <param name="args"></param>
    public static void EvpWndPlayBtnCallback(object args)
    {
        // -1 means no info reply yet. A value equal to the chapter count is treated as all
        // chapters cleared.
        if (now_chapter == -1)
        {
            TinyTip.Instance().SetTip("太空堡垒数据未刷新!");
            return;
        }

        if (now_chapter == EvpBaseInfo.GetCount())
        {
            TinyTip.Instance().SetTip("太空堡垒所有副本已通关!");
            return;
        }

        // The next chapter is requested: with now_chapter 2, the request is for chapter 3.
        TcpRpc.ReqStartEVP(now_chapter+1);
    }

    /// <summary>
    /// 显示太空堡垒说明按钮回调
    /// </summary>
    /// <param name="args"></param>
    public static void EvpWndDirectionsBtnCallback(object args)
    {
        EvpFightUI.EvpWndShowDirection(true);
    }

    /// <summary>
    /// 隐藏太空堡垒说明按钮回调
    /// </summary>
    /// <param name="args"></param>
    public static void EvpWndDirectionsBgCallback(object args)
    {
        EvpFightUI.EvpWndShowDirection(false);
    }

    /// <summary>
    /// 隐藏太空堡垒界面按钮
    /// </summary>
    /// <param name="args"></param>
    public static void EvpWndCloseBtnCallback(object args)
    {
        EvpFightUI.DestroyEvpWnd();
        MainInfo.JustActive();
        hasinevpfight = false;
    }

    public static void EvpWndResetBtnCallback(object args)
    {
        ServerResetEvp();
    }


    #region Server请求
    public static void ServerGetEvpInfo()
    {
        List<object> sendlist = new List<object>();
        TcpRpc.Call(1052, sendlist);
    }

    public static void ServerGetEvpRanking()
    {
        List<object> sendlist = new List<object>();
        TcpRpc.Call(1053, sendlist);
    }

    public static void ServerResetEvp()
    {
        // The cost grows by 200 for each reset already made: reset_cnt 0 asks 200, and reset_cnt 2
        // asks 600. The request is sent only from OnReSetBtn, after the player confirms.
        AlertDialog.ShowDialog(
            new AlertDialog.Control(OnReSetBtn), null,
            "提示", string.Format("指挥官是否花费[00FF00]{0}[-]军费重置太空堡垒？", (reset_cnt + 1) * 200),
            new string[] { "确定", "取消" },
            AlertDialog.Style.Pay
        );
    }
    #endregion
    #region client返回
    public static void ClientGetEvpInfo(object json)
    {
        List<object> param = (List<object>)json;
        // The reply's first element must be a dictionary holding every key read below, or the cast
        // or lookup throws.
        Dictionary<string, object> dic = (Dictionary<string, object>)param[0];

        now_chapter = System.Convert.ToInt32(dic["now_chapter"]);
        max_chapter = System.Convert.ToInt32(dic["max_chapter"]);
        reset_cnt = System.Convert.ToInt32(dic["reset_cnt"]);
		buy_fix_cnt = System.Convert.ToInt32 (dic ["buy_fix_cnt"]);

        // The window gets the cached ranking list, which is still empty if the ranking reply has
        // not arrived. ClientGetEvpRanking pushes it to the window on its own.
        EvpFightUI.InitEvpWndById(
            EvpWndPlayBtnCallback, EvpWndDirectionsBtnCallback, EvpWndDirectionsBgCallback,
            EvpWndCloseBtnCallback, EvpWndResetBtnCallback,ranking, now_chapter,
            EvpBaseInfo.GetCount(),max_chapter
        );

        MainInfo.JustUnActive();
        hasinevpfight = true;
    }

    public static void ClientGetEvpRanking(object json)
    {
        List<object> param = (List<object>)json;
        List<object> list = (List<object>)param[0];

        // The reply list replaces the cache by reference, so ClearUserData later empties this same
        // list object.
        ranking = list;
        EvpFightUI.EvpWndSetRanking(list);
    }
    #endregion


    public static void ClearUserData()
    {
        ranking.Clear();
        now_chapter = -1;
        max_chapter = -1;
        reset_cnt = -1;
		buy_fix_cnt = -1;
	    defensedata = null;
        hasinevpfight = false;
    }

	#region 数据统计
	/// <summary>
	/// (缓存)获取防守数据.
	/// </summary>
	public static void GetDefenseData(){
		defensedata = GetEvpDefenseData ();
	}

	/// <summary>
	/// (已缓存的部分再拼接一次)获取防守数据.
	/// </summary>
	/// <returns>The evp defense data.</returns>
	public static object GetEvpDefenseData(){
		Dictionary<string,object> defenseData = new Dictionary<string, object> ();
		defenseData ["name"] = UserData.Instance.Nickname;
		// Resource totals are always written as zero.
		defenseData ["maxCash"] = 0L; 
		defenseData ["cash"] = 0L; 
		defenseData ["maxMine"] = 0L; 
		defenseData ["mine"] = 0L; 

		List<object> buildingList = new List<object>();
		foreach(string buildingName in CityBuildingCtrl.Instance.TypedBuildings.Keys){
			List<BuildingBase> buildings = CityBuildingCtrl.Instance.TypedBuildings[buildingName];
			if(buildings.Count > 0)
			{
				foreach(BuildingBase building in buildings){
					Dictionary<string,object> builcingData = new Dictionary<string, object>();
					builcingData["level"] = (long)building.Level;
					builcingData["type"] = building.Type;
					List<object> posList = new List<object>();
					posList.Add((long)building.Coordinate.x);
					posList.Add((long)building.Coordinate.y);
					builcingData["pos"] = posList;
					builcingData["id"] = building.Uid;
					buildingList.Add(builcingData);
				}
			}
		}
		defenseData["buildingList"] = buildingList;

		List<object> soldierList = new List<object> ();
		foreach (int sid in SoldierUtil.soldierMap.Keys) {
			Soldier soldier = SoldierUtil.soldierMap [sid];
			Dictionary<string,object> soldierData = new Dictionary<string, object>();
			soldierData["level"] = (long)soldier.Level;
			soldierData["hp"] = (long)soldier.Hp;
			soldierData["type"] = soldier.Type;
			soldierData["state"] = (long)(int)soldier.commandState;
			List<object> posList = new List<object>();
			// Positions are scaled by 10 and truncated to long, so an x of 3.27 is stored as 32.
			posList.Add((long)(soldier.GetV2Pos().x*10));
			posList.Add((long)(soldier.GetV2Pos().y*10));
			soldierData["pos"] = posList;
			soldierData["id"] = soldier.ServerId;
			soldierList.Add(soldierData);
		}
		defenseData ["soldierList"] = soldierList;
		return defenseData;
	}

	/// <summary>
	/// 更新防守阵容...事实上禁用了更新太空堡垒的格子.
	/// </summary>
	public static void UpdateEvpDefenseData(){
		// Nothing is updated unless GetDefenseData has already cached a snapshot.
		if(defensedata == null){
			return;
		}

        // Only the soldier list is rebuilt. The name, resources and buildings stay as the last
        // GetDefenseData captured them.
        List<object> soldierList = new List<object>();
		foreach (int sid in SoldierUtil.soldierMap.Keys) {
			// Soldiers whose ServerId starts with "evp" are skipped. Each ServerId needs at least
			// three characters, or Substring throws.
			Soldier soldier = SoldierUtil.soldierMap [sid];
            //太空堡垒采用临时存放机制(put_temp,会添加'evp'字段),在任务结束后会更新数据,所以此时数据需要需要剔除.
            if (soldier.ServerId.Substring(0, 3).Equals("evp"))
            {
                continue;
            }
            Dictionary<string, object> soldierData = new Dictionary<string, object>();
			soldierData["level"] = (long)soldier.Level;
			soldierData["hp"] = (long)soldier.Hp;
			soldierData["type"] = soldier.Type;
			soldierData["state"] = (long)(int)soldier.commandState;
			List<object> posList = new List<object>();
			posList.Add((long)(soldier.GetV2Pos().x*10));
			posList.Add((long)(soldier.GetV2Pos().y*10));
			soldierData["pos"] = posList;
			soldierData["id"] = soldier.ServerId;
			soldierList.Add(soldierData);
		}
		((Dictionary<string,object>)defensedata) ["soldierList"] = soldierList;
	}
	#endregion

    #region 重置

    private static void OnReSetBtn(bool isSure, object args)
    {
        // Cancelling the dialog sends nothing.
        if (isSure)
        {
            List<object> sendlist = new List<object>();
            TcpRpc.Call(1054, sendlist);
        }
    }

    #endregion

    public static void Init(){
        // If the flag shows the window was open, info is requested again, and its reply rebuilds
        // the window.
        if (EvpCtrl.hasinevpfight) {
              EvpCtrl.ServerGetEvpInfo();
        }
    }
}
