/*
 * Drives a static universe-map panel. Open only sends a request. The reply arrives in S2CSSInfo as
 * a list of a permission flag and base x and y. A flag of 1 activates the panel, converts the base
 * to a client offset, places the search node and requests the visible area. Active finds or
 * creates the panel once and caches it, and each activation reapplies showType through
 * setShowType. Coordinates come in three forms: server units, map units (server times MapScale)
 * and the search node's local offset, which equals MapSize/2 minus the map-unit center.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class StarSystem : MonoBehaviour
{
    public enum StarsShowType
    {
        Citys,
        Stars,
        None
    }

    /// <summary>
    /// Cached panel root. Active checks it for null to choose between reusing the cached panel and
    /// the find-or-create path.
    /// </summary>
    public static Transform starSysTr = null;
    //控制宇宙显示的方式
    public static StarsShowType showType = StarsShowType.Stars;

    //我的基地坐标
    public static Vector2 myClientPos = Vector2.zero;
    //地图十分之一实际大小
    public static Vector2 MapSize = new Vector2(50000, 50000);
    //IOS5s的屏幕分辨率
    public static Vector2 IOS5sScreenSize = new Vector2(1136, 640);
    //地图实际缩小的的比例是
    public static int MapScale = 10;//获取到的服务端数据 扩大了10倍
    //屏幕中心位置
    public static Transform mapSeacher;

    /// <summary>
    /// 进入宇宙界面
    /// </summary>
    public static void Open()
    {
        TcpRpc.ReqUniverseInfo();
    }

    /// <summary>
    /// 是否可以打开宇宙功能
    /// </summary>
    /// <returns></returns>
    private static bool IsCanOpen()
    {
        int nowLv = ExpInfo.GetLevelByExp(UserData.Instance.Exp);
        if (nowLv <= 2)//大本为2级的时候锁定宇宙系统
        {
            return false;
        }
        else
        {
            return true;
        }
    }

    /// <summary>
    /// 显示宇宙界面
    /// </summary>
    /// <param name="active"></param>
    public static void Active(bool active)
    {
        if (starSysTr != null)
        {
            // The cached panel is only toggled, and the display mode is reapplied.
            starSysTr.gameObject.SetActive(active);
            setShowType();
        }
        else
        {
            // First looks for a panel already in the scene. If none is found, it is created from
            // the prefab UI/Panels/StarSystem/StarSystem under the parent path.
            starSysTr = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/StarSystem");
            if (starSysTr == null)
            {
                string childName = UtilString.GetChildName("/UIRoot/Camera/Stretch/StretchPanel/StarSystem");
                starSysTr = UIManager.GetOrCreateUI(UtilString.GetParentPath("/UIRoot/Camera/Stretch/StretchPanel/StarSystem"),
                    childName, GetStarSystemPrefabPath(childName));
            }

            if (starSysTr != null)
            {
                // The scale is reset to one when the panel is first created or found.
                starSysTr.localScale = new Vector3(1, 1, 1);
                starSysTr.gameObject.SetActive(active);
                mapSeacher = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/StarSystem/Map/Seacher");//获取到搜索节点
                setShowType();
            }
            else
            {
                UtilLog.LogError("can't find BattleResultPanel");
            }
        }
    }

    /// <summary>
    /// 打开宇宙界面
    /// </summary>
    /// <param name="args"></param>
    public static void S2CSSInfo(object args)
    {
        // args must be a List<object> holding [flag, x, y]. Any flag other than 1 shows a dialog
        // and returns before the position is touched.
        List<object> list = (List<object>)args;
        int pmlv = Convert.ToInt32(list[0]);

        if (pmlv == 1)
        {
            Active(true);
        }
        else
        {
            AlertDialog.ShowDialog(null, null, "提示", "等级不足", new string[] { "确定" }, AlertDialog.Style.Error);
            return;
        }
        int x = Convert.ToInt32(list[1]);
        int y = Convert.ToInt32(list[2]);
        myClientPos = GetClientMapPos(new Vector2(x, y));
        setSeacherPos();
    }

    /// <summary>
    /// 搜索方式
    /// </summary>
    public static void SeachArea()
    {
        // Builds a box one 1136×640 screen around the clamped center and converts it to server
        // units. Each sum is cast to int, then integer-divided by 10. For example, a center of
        // (25000,25000) gives 2443, 2468, 2556 and 2532.
        Vector2 nowPosVec2 = getNowScreenCenterPos();
        int minx = (int)(nowPosVec2.x - IOS5sScreenSize.x / 2) / 10;
        int miny = (int)(nowPosVec2.y - IOS5sScreenSize.y / 2) / 10;
        int maxx = (int)(nowPosVec2.x + IOS5sScreenSize.x / 2) / 10;
        int maxy = (int)(nowPosVec2.y + IOS5sScreenSize.y / 2) / 10;
        Vector4 ReqSeachPos = new Vector4(minx, miny, maxx, maxy);
        //请求探索数据
        TcpRpc.ExploreUniverse(minx, miny, maxx, maxy);
    }

    /// <summary>
    /// 加载一个新的星区预制体节点 以path为路径的预制节点
    /// </summary>
    /// <param name="path"></param>
    /// <returns></returns>
    public static GameObject LoadStarSSPrefab(string path)
    {
        string childName = UtilString.GetChildName(path);
        // Instantiates the prefab named after the last path segment, at the given path.
        Transform tr = UIManager.InstantiateGirdItem(path, GetStarSystemPrefabPath(childName));
        return tr.gameObject;
    }

    public static string GetStarSystemPrefabPath(string panelName)
    {
        return string.Format("UI/Panels/StarSystem/{0}", panelName);
    }

    /// <summary>
    /// 打开关闭
    /// </summary>
    /// <param name="sender"></param>
    public static void OnCloseBtOnClick(UIEventSender sender)
    {
        Active(false);
    }
    /// <summary>
    /// 打开宇宙
    /// </summary>
    /// <param name="sender"></param>
    public static void OnStarsBtOnClick(UIEventSender sender)
    {
        UtilLog.LogNormal("打开宇宙界面");
        showType = StarsShowType.Stars;
        setShowType();
    }


    public static void OnStarsBackBtOnClick(UIEventSender sender)
    {
        Close();
    }

    public static void OnCity1Click(UIEventSender sender)
    {
        UtilLog.LogNormal("城市1");
        AlertDialog.ShowDialog(null, null, "提示", "暂时没有购买！", new string[] { "确定" }, AlertDialog.Style.Error);
    }

    public static void OnCity2Click(UIEventSender sender)
    {
        UtilLog.LogNormal("城市1");
        showType = StarsShowType.Citys;

        setShowType();
        AlertDialog.ShowDialog(null, null, "提示", "暂时没有购买！", new string[] { "确定" }, AlertDialog.Style.Error);
    }
    public static void OnCity3Click(UIEventSender sender)
    {
        UtilLog.LogNormal("城市1");
        showType = StarsShowType.Citys;

        setShowType();
        AlertDialog.ShowDialog(null, null, "提示", "暂时没有购买！", new string[] { "确定" }, AlertDialog.Style.Error);
    }
    public static void OnCity4Click(UIEventSender sender)
    {
        UtilLog.LogNormal("城市1");
        showType = StarsShowType.Citys;

        setShowType();
        AlertDialog.ShowDialog(null, null, "提示", "暂时没有购买！", new string[] { "确定" }, AlertDialog.Style.Error);
    }

    public static void OnSeachClick(UIEventSender sender)
    {
        UtilLog.LogNormal("OnSeachClick");
    }

    public static void Close()
    {
        Active(false);
    }

    public static void Clear()
    {
        // After destruction, starSysTr compares equal to null under Unity's overloaded ==, so the
        // next Active takes the find-or-create branch.
        if (starSysTr)
        {
            GameObject.Destroy(starSysTr.gameObject);
        }
        StarUserInfo.Clear();

    }

    /// <summary>
    /// 设置界面显示方式
    /// </summary>
    public static void setShowType()
    {
        // Citys shows the city node and closes the map. Stars hides the cities and opens the map.
        // None hides both.
        if (showType == StarsShowType.Citys)
        {

            GetCitysNode().gameObject.SetActive(true);
            StarSystemMap.Close();
        }
        else if (showType == StarsShowType.Stars)
        {
            GetCitysNode().gameObject.SetActive(false);
            StarSystemMap.Open();

        }
        else
        {
            GetCitysNode().gameObject.SetActive(false);
            StarSystemMap.Close();

        }
    }

    /// <summary>
    /// 返回 城市界面 节点
    /// </summary>
    /// <returns></returns>
    public static Transform GetCitysNode()
    {
        // Looked up fresh on each call rather than cached.
        Transform tsCitys = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/StarSystem/Citys");
        return tsCitys;
    }

    /// <summary>
    /// 返回搜索节点
    /// </summary>
    /// <returns></returns>
    public static Transform GetSeacherNode()
    {
        Transform tr = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/StarSystem/Map/Seacher");
        return tr;
    }

    /// <summary>
    /// 设置搜索节点的位置
    /// </summary>
    public static void setSeacherPos()
    {
        Transform tr = GetSeacherNode();
        if (tr)
        {
            // Moves the search node to the base offset, then immediately requests the area around
            // it.
            tr.localPosition = new Vector3(myClientPos.x, myClientPos.y, 0);
            SeachArea();
        }

    }

    /// <summary>
    /// 获取目前屏幕选择点的坐标
    /// </summary>
    /// <returns></returns>
    public static Vector2 getNowScreenCenterPos()
    {
        Vector3 pos = GetSeacherNode().localPosition;
        Vector2 pos2 = new Vector2(pos.x, pos.y);
        // Inverts the node offset back to map units and clamps the result. For example, a node at
        // (0,0) gives a center of (25000,25000).
        pos2 = MapSize / 2 - pos2;
        return AjustNowScreenPos(pos2);

    }

    /// <summary>
    /// 校正搜索范围
    /// </summary>
    /// <param name="nowPos"></param>
    /// <returns></returns>
    public static Vector2 AjustNowScreenPos(Vector2 nowPos)
    {
        // Keeps the center at least half a screen from every edge, so x stays in [568, 49432] and
        // y stays in [320, 49680].
        float posx = nowPos.x;
        float posy = nowPos.y;
        if (posx < IOS5sScreenSize.x / 2)
        {
            posx = IOS5sScreenSize.x / 2;
        }
        if (posx > MapSize.x - IOS5sScreenSize.x / 2)
        {
            posx = MapSize.x - IOS5sScreenSize.x / 2;
        }

        if (posy < IOS5sScreenSize.y / 2)
        {
            posy = IOS5sScreenSize.y / 2;
        }
        if (posy > MapSize.y - IOS5sScreenSize.y / 2)
        {
            posy = MapSize.y - IOS5sScreenSize.y / 2;
        }
        return new Vector2(posx, posy);
    }

    /// <summary>
    /// 从服务端的坐标获取客户端的坐标
    /// </summary>
    /// <param name="serverPos"></param>
    /// <returns></returns>
    public static Vector2 GetClientMapPos(Vector2 serverPos)
    {
        // Server (100,200) becomes (1000,2000), which stays within the clamp, and then
        // (24000,23000). Clamping before the flip lets getNowScreenCenterPos recover (1000,2000).
        Vector2 Pos2 = serverPos * MapScale;
        Pos2 = AjustNowScreenPos(Pos2);
        Pos2 = MapSize / 2 - Pos2;
        return Pos2;
    }

    /// <summary>
    /// 从查看到的区域列表获取到客户端的实际坐标
    /// </summary>
    /// <param name="serverPos"></param>
    /// <returns></returns>
    public static Vector2 GetClientItemPos(Vector2 serverPos)
    {
        // Item positions are only scaled, with no clamp or origin flip.
        Vector2 retPos = serverPos * MapScale;
        return retPos;
    }
}
