using UnityEngine;

/// <summary>
/// 游戏中UI相关的路径, 分为3个UI RootPanel
/// 在原有层级不够的情况下添加 TopUI层级(用于报名界面) 和 NoticeUI层级(用于顶部提示)
/// 新添加RootPanel需要光线投射时是n个顶级游戏对象，要求名字将 最后一个RootPanel 中的后缀数字增加1
/// e.g. UIRoot 后缀是1，增加的 TopUIRoot 后缀数字是2
/// /UIRoot: 
///     /UIRoot/Camera
///     /UIRoot/Camera/Stretch
///     /UIRoot/Camera/Stretch/StretchPanel
/// /TopUIRoot
///     /TopUIRoot/Camera
///     /TopUIRoot/Camera/Stretch
///     /TopUIRoot/Camera/Stretch/StretchPanel
/// </summary>
public class UIHierarchy:MonoBehaviour
{
	/// <summary>
	/// PATH的分隔符，注意：不能使用系统分隔符’/‘，否则在手机上无法正确处理
	/// </summary>
	public const string SEP = "/"; 
	/// <summary>
	/// 注意： 分隔符”/“的长度
	/// </summary>
	public const int SEP_LEN = 1; 
	/// <summary>
	/// UIRoot 的名字
	/// </summary>
	public const string NAME_ROOT = "UIRoot";
	/// <summary>
	/// UIRoot 的路径
	/// </summary>
	public const string PATH_ROOT = SEP + NAME_ROOT;
	
	/// <summary>
	/// 摄像机的名字
	/// </summary>	
	public const string NAME_UICAMERA = "Camera";
	/// <summary>
	/// 摄像机的路径
	/// </summary>	
	public const string PATH_UICAMERA = PATH_ROOT + SEP + NAME_UICAMERA;
	
	/// <summary>
	/// 根POnel的名字
	/// </summary>	
	public const string NAME_ROOT_PANEL = "Stretch";
	/// <summary>
	/// 根Panel的路径
	/// </summary>	
	public const string PATH_ROOT_PANEL = PATH_UICAMERA + SEP + NAME_ROOT_PANEL;
	
	/// <summary>
	/// 挂载UI的游戏物体的名字
	/// </summary>	
	public const string NAME_STRETCH_PANEL = NAME_ROOT_PANEL + "Panel";
	
	/// <summary>
	/// Resolves to "/UIRoot/Camera/Stretch/StretchPanel". UIEmail and UILogin repeat this value as
	/// a literal, so changing it here does not update them.
	/// </summary>
	public const string PATH_STRETCH_PANEL = PATH_ROOT_PANEL + SEP + NAME_STRETCH_PANEL;
    
    /// <summary>
    /// UIRoot 的名字
    /// </summary>
    public const string NAME_TOP_ROOT = "TopUIRoot";
    /// <summary>
    /// UIRoot 的路径
    /// </summary>
    public const string PATH_TOP_ROOT = SEP + NAME_TOP_ROOT;

    /// <summary>
    /// 摄像机的名字
    /// </summary>	
    public const string NAME_TOP_UICAMERA = "Camera";
    /// <summary>
    /// 摄像机的路径
    /// </summary>	
    public const string PATH_TOP_UICAMERA = PATH_TOP_ROOT + SEP + NAME_TOP_UICAMERA;

    /// <summary>
    /// 根POnel的名字
    /// </summary>	
    public const string NAME_TOP_ROOT_PANEL = "Stretch";
    /// <summary>
    /// 根Panel的路径
    /// </summary>	
    public const string PATH_TOP_ROOT_PANEL = PATH_TOP_UICAMERA + SEP + NAME_TOP_ROOT_PANEL;

    /// <summary>
    /// 挂载UI的游戏物体的名字
    /// </summary>	
    public const string NAME_TOP_STRETCH_PANEL = NAME_ROOT_PANEL + "Panel";

    /// <summary>
    /// Resolves to "/TopUIRoot/Camera/Stretch/StretchPanel". The loading panel lives under this
    /// root.
    /// </summary>
    public const string PATH_TOP_STRETCH_PANEL = PATH_TOP_ROOT_PANEL + SEP + NAME_TOP_STRETCH_PANEL;


    /// <summary>
    /// 公告UIRoot 的名字
    /// </summary>
    public const string NAME_NOTICE_ROOT = "NoticeUIRoot";
    /// <summary>
    /// 公告UIRoot 的路径
    /// </summary>
    public const string PATH_NOTICE_ROOT = SEP + NAME_NOTICE_ROOT;

    /// <summary>
    /// 公告UIRoot摄像机的名字
    /// </summary>	
    public const string NAME_NOTICE_UICAMERA = "Camera";
    /// <summary>
    /// 公告UIRoot摄像机的路径
    /// </summary>	
    public const string PATH_NOTICE_UICAMERA = PATH_NOTICE_ROOT + SEP + NAME_TOP_UICAMERA;

    /// <summary>
    /// 公告UIRoot根POnel的名字
    /// </summary>	
    public const string NAME_NOTICE_ROOT_PANEL = "Stretch";
    /// <summary>
    /// 公告UIRoot根Panel的路径
    /// </summary>	
    public const string PATH_NOTICE_ROOT_PANEL = PATH_NOTICE_UICAMERA + SEP + NAME_TOP_ROOT_PANEL;

    /// <summary>
    /// 挂载公告UI的游戏物体的名字
    /// </summary>	
    public const string NAME_NOTICE_STRETCH_PANEL = NAME_ROOT_PANEL + "Panel";

    /// <summary>
    /// Resolves to "/NoticeUIRoot/Camera/Stretch/StretchPanel", using the TOP_ names for the last
    /// two segments.
    /// </summary>
    public const string PATH_NOTICE_STRETCH_PANEL = PATH_NOTICE_ROOT_PANEL + SEP + NAME_TOP_STRETCH_PANEL;
}
