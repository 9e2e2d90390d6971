using UnityEngine;

/// <summary>
/// Scene paths of the loading panel. It sits under the top UI root, not under UIRoot, so its paths
/// are not found under PATH_STRETCH_PANEL.
/// </summary>
public class UILoading:MonoBehaviour
{	
	/// <summary>
	/// loading panel
	/// </summary>
	public const string NAME_LOADING_PANEL = "LoadingPanel";
	/// <summary>
	/// loading panel 的路径
	/// </summary>
	public const string PATH_LOADING_PANEL =  UIHierarchy.PATH_TOP_STRETCH_PANEL+ UIHierarchy.SEP +NAME_LOADING_PANEL;
	
	/// <summary>
	/// 进度条
	/// </summary>
	public const string NAME_LOADING_PROGRESS = "Progress";
	/// <summary>
	/// 进度条的路径
	/// </summary>
	public const string PATH_LOADING_PROGRESS =  PATH_LOADING_PANEL+ UIHierarchy.SEP +NAME_LOADING_PROGRESS;
	
	
	
	/// <summary>
	/// Circle, Line and Progress are sibling nodes under the loading panel. Each one has its own
	/// "Info" child.
	/// </summary>
	public const string NAME_LOADING_CIRCLE = "Circle";
	public const string PATH_LOADING_CIRCLE =  PATH_LOADING_PANEL+ UIHierarchy.SEP +NAME_LOADING_CIRCLE;
	
	/// <summary>
	/// 线条
	/// </summary>
	public const string NAME_LOADING_LINE = "Line";
	/// <summary>
	/// 线条的路径
	/// </summary>
	public const string PATH_LOADING_LINE =  PATH_LOADING_PANEL+ UIHierarchy.SEP +NAME_LOADING_LINE;
	
	/// <summary>
	/// 进度条插件
	/// </summary>
	public const string NAME_LOADING_PROGRESS_BAR = "ProgressBar";
	/// <summary>
	/// 进度条插件的路径
	/// </summary>
	public const string PATH_LOADING_PROGRESS_BAR =  PATH_LOADING_PROGRESS+ UIHierarchy.SEP +NAME_LOADING_PROGRESS_BAR;
	
	/// <summary>
	/// 版本号
	/// </summary>
    public const string NAME_LOADING_PROGRESS_VERSION = "Version";
	/// <summary>
	/// 版本号的路径
	/// </summary>
	public const string PATH_LOADING_PROGRESS_VERSION = PATH_LOADING_PROGRESS + UIHierarchy.SEP + NAME_LOADING_PROGRESS_VERSION;
	
	/// <summary>
	/// 圆圈加载提示信息
	/// </summary>
	public const string NAME_LOADING_CIRCLE_INFO = "Info";
	/// <summary>
	/// 圆圈加载提示信息
	/// </summary>
	public const string PATH_LOADING_CIRCLE_INFO =  PATH_LOADING_CIRCLE+ UIHierarchy.SEP +NAME_LOADING_CIRCLE_INFO;
	
	/// <summary>
	/// 补丁线条加载提示
	/// </summary>
	public const string NAME_LOADING_LINE_INFO = "Info";
	/// <summary>
	/// 补丁线条加载提示的路径
	/// </summary>
	public const string PATH_LOADING_LINE_INFO =  PATH_LOADING_LINE+ UIHierarchy.SEP +NAME_LOADING_LINE_INFO;
	
	/// <summary>
	/// 进度加载提示信息
	/// </summary>
	public const string NAME_LOADING_PROGRESS_INFO = "Info";
	/// <summary>
	/// 进度加载提示信息的路径
	/// </summary>
	public const string PATH_LOADING_PROGRESS_INFO =  PATH_LOADING_PROGRESS+ UIHierarchy.SEP +NAME_LOADING_PROGRESS_INFO;
	
	/// <summary>
	/// 提示
	/// </summary>
	public const string NAME_LOADING_TIP = "Tip";
	/// <summary>
	/// 提示的路径
	/// </summary>
	public const string PATH_LOADING_TIP =  PATH_LOADING_PANEL+ UIHierarchy.SEP +NAME_LOADING_TIP;
	
	
	/// <summary>
	/// 标题
	/// </summary>
	public const string NAME_LOADING_TITLE = "Title";
	/// <summary>
	/// 标题的路径
	/// </summary>
	public const string PATH_LOADING_TITLE =  PATH_LOADING_PANEL+ UIHierarchy.SEP +NAME_LOADING_TITLE;
}
