/*
 * Controls the shared loading panel through static state, with one MonoBehaviour instance
 * supplying Update. Active finds or creates the panel and caches its child widgets, OnSetShowType
 * chooses which of them are visible, and BeginShow makes the panel visible and fires the begin
 * callback. ShowStage sets a target fraction; Update then moves a running value toward it each
 * frame and writes it through the progress property, which refreshes the slider and fires the
 * change callback. Close fires the stop callback, clears all callbacks, hides every widget and
 * destroys the panel, and a later Active rebuilds it.
 */
using System;
using UnityEngine;

public class Loading : MonoBehaviour
{
	public enum LoadingType 
	{
		None,
		LoginProgress,
		NormalProgress,
		CircleBar,
		LineBar,
		FightProgress,
	}

    /// <summary>
    /// Set in Awake; Close and OnProgressStop deactivate this object, and Clear removes it from the
    /// module list.
    /// </summary>
    private static Loading instance;
    public static float TotalStep = 1.0f;

    public static float NowStep = 1.0f;
    /// <summary>
    /// 下降速度
    /// </summary>
    public static float LoadingSpeed = 1.0f;
    public static string loadInfo = string.Empty;
    public static float mProgress = 1.0f;
    private static float _progress = 0;
	
    private static Transform loadingTr;
    private static Transform progressTr;
    private static Transform circleTr;
    private static Transform lineTr;
    private static Transform titleTr;
    private static Transform tipsTr;
	
    private static UISlider progressSlider;
    private static UILabel versionLabel;
    private static UILabel circleInfoLabel;
    private static UILabel lineInfoLabel;
    private static UILabel progressInfoLabel;
	
    //用于处理时间多寡的问题
    private static LoadingType loadingType=LoadingType.None;

    public delegate void OnBegin();

    public delegate void OnPause();

    public delegate void OnChange();

    public delegate void OnStop();

    public static OnBegin begin;

    public static OnPause pause;

    public static OnChange change;

    public static OnStop stop;	
	
		
    ////进度到到.
    public static float nextProgress = 0.0f;

    public static float nowProgress = 0.0f;

    /// <summary>
    /// Animated value that Update moves from the previous target toward nowProgress.
    /// </summary>
    private static float delta = 0;

    public static LoadingType Type
    {
        get
        {
            return loadingType;
        }
    }

    private void Awake()
    {
        // Active(false) builds and caches the panel hidden when the component wakes, so later
        // static calls find their widgets.
        instance = this;
        Active(false);
        OnSetShowType(LoadingType.None);
    }
	
    public static Loading getInstance()
    {
        return instance;
    }

    public static void BeginShow(LoadingType type)
    {
        if (getInstance() != null)
        {
            getInstance().gameObject.SetActive(true);
        }

        //浮现一切.
        Active(true);
        // Chosen after Active so the cached child transforms exist when visibility is set.
        OnSetShowType(type);
        OnProgressBegin();
        Transform tip = UIManager.GetUITransformForAnyRoot("/TopUIRoot/Camera/Stretch/StretchPanel/LoadingPanel/Tip");
        tip.GetComponent<UILabel>().text = TipsInfo.RandomTip();
    }
	
    public static void BeginShow(LoadingType type, float time)
    {
        BeginShow(type);
        // EndShow is scheduled to run after the given time, closing the panel whatever progress
        // has been reached.
        TimeManager.RunAfterTime(time, OnTimeEnd, null);
    }
	
    public static void OnTimeEnd(object args)
    {
        EndShow();
    }

    public static void OnSetShowType(LoadingType type)
    {
        if (loadingTr == null)
        {
            return;
        }
		
        // When the panel is missing, the method returns before this line, so the stored type keeps
        // its earlier value.
        loadingType = type;

        if (type == LoadingType.FightProgress)
        {
            circleTr.gameObject.SetActive(true);

            lineTr.gameObject.SetActive(false);

            progressTr.gameObject.SetActive(false);
            versionLabel.gameObject.SetActive(false);
            tipsTr.gameObject.SetActive(false);
            titleTr.gameObject.SetActive(false);
        }
        else if (type == LoadingType.CircleBar)
        {
            // The CircleBar, LineBar, LoginProgress and NormalProgress branches only switch
            // widgets on; they rely on a previous None (as set in Awake and Close) to have hidden
            // the others.
            circleTr.gameObject.SetActive(true);
            tipsTr.gameObject.SetActive(true);
            titleTr.gameObject.SetActive(true);
        }
        else if (type == LoadingType.LineBar)
        {
            lineTr.gameObject.SetActive(true);
            tipsTr.gameObject.SetActive(true);
            titleTr.gameObject.SetActive(true);
        }
        else if (type == LoadingType.LoginProgress)
        {
			progressTr.gameObject.SetActive(true);
			versionLabel.gameObject.SetActive(true);
            tipsTr.gameObject.SetActive(true);
            titleTr.gameObject.SetActive(true);
        }
        else if(type == LoadingType.NormalProgress)
        {
            progressTr.gameObject.SetActive(true);
            versionLabel.gameObject.SetActive(false);
            tipsTr.gameObject.SetActive(true);
            titleTr.gameObject.SetActive(true);
        }
		
		else
		{
			circleTr.gameObject.SetActive(false);
			lineTr.gameObject.SetActive(false);
            progressTr.gameObject.SetActive(false);
            versionLabel.gameObject.SetActive(false);
            tipsTr.gameObject.SetActive(false);
            titleTr.gameObject.SetActive(false);	
		}
    }

    /// <summary>
    /// 初始化Loadning.
    /// 通过代码设置模点.
    /// </summary>
    public static void InitLoading()
    {
        Main.AddModule(typeof(Loading), "Loading");
	}

    public static void Active(bool isActive)
    {
		// With a cached panel this only toggles it. Unity's == treats a destroyed object as null,
		// so once DelLoading's destroy has taken effect the panel is searched for or created again
		// below.
		if(loadingTr != null) { loadingTr.gameObject.SetActive(isActive); return;}
		
        loadingTr = UIManager.GetUITransformForAnyRoot("/TopUIRoot/Camera/Stretch/StretchPanel/LoadingPanel");
 		
		if (loadingTr == null)
        {
            /// 需要内置Loading界面, 由于需要资源加载完后在加载Loading面板, 用户体验不好
            string childName = UtilString.GetChildName("/TopUIRoot/Camera/Stretch/StretchPanel/LoadingPanel");
            // The prefab path is built by GetLoadingPrefabPath from the child name of the panel
            // path.
            loadingTr = UIManager.GetOrCreateUIForAnyParent(UtilString.GetParentPath("/TopUIRoot/Camera/Stretch/StretchPanel/LoadingPanel"), childName, GetLoadingPrefabPath(childName));
        }
		
		if (loadingTr != null)
        {
            loadingTr.gameObject.SetActive(isActive);
            loadingTr.localScale = new Vector3(1f, 1f, 1f);
            // Each lookup expects the named child to exist in the panel; the GetComponent calls
            // are made directly on the lookup results.
            circleTr = UIManager.GetUITransformForAnyRoot("/TopUIRoot/Camera/Stretch/StretchPanel/LoadingPanel/Circle");
            lineTr = UIManager.GetUITransformForAnyRoot("/TopUIRoot/Camera/Stretch/StretchPanel/LoadingPanel/Line");
            progressTr = UIManager.GetUITransformForAnyRoot("/TopUIRoot/Camera/Stretch/StretchPanel/LoadingPanel/Progress");
            progressSlider = UIManager.GetUITransformForAnyRoot("/TopUIRoot/Camera/Stretch/StretchPanel/LoadingPanel/Progress/ProgressBar").GetComponent<UISlider>();
            versionLabel = UIManager.GetUITransformForAnyRoot("/TopUIRoot/Camera/Stretch/StretchPanel/LoadingPanel/Progress/Version").GetComponent<UILabel>();
            circleInfoLabel = UIManager.GetUITransformForAnyRoot("/TopUIRoot/Camera/Stretch/StretchPanel/LoadingPanel/Circle/Info").GetComponent<UILabel>();
            lineInfoLabel = UIManager.GetUITransformForAnyRoot("/TopUIRoot/Camera/Stretch/StretchPanel/LoadingPanel/Line/Info").GetComponent<UILabel>();
            progressInfoLabel = UIManager.GetUITransformForAnyRoot("/TopUIRoot/Camera/Stretch/StretchPanel/LoadingPanel/Progress/Info").GetComponent<UILabel>();
            tipsTr = UIManager.GetUITransformForAnyRoot("/TopUIRoot/Camera/Stretch/StretchPanel/LoadingPanel/Tip");
            titleTr = UIManager.GetUITransformForAnyRoot("/TopUIRoot/Camera/Stretch/StretchPanel/LoadingPanel/Title");
            versionLabel.text = "版本 " +Config.version;
        }
        else
        {
            UtilLog.LogError("Error can't find Loading PanelTr");
        }
    }

    public static void ShowStage(string loadInfo, float nowStep, float totalStep)
    {
        OnProgressPause();

        TotalStep = totalStep;
        NowStep = nowStep;
        // The animation restarts from the previous target; for example, after a target of 0.3,
        // ShowStage(info, 6, 10) gives delta 0.3 and nowProgress 0.6.
        delta = nowProgress;
        nowProgress = NowStep / TotalStep;

        Loading.loadInfo = loadInfo;
    }

    public static void PauseShow()
    {
        // Snaps the bar to the current target; delta equals the target, so the next Update only
        // sets progress to that value again.
        progress = nowProgress;
        delta = nowProgress;
		
    }

    private static void FinishShow()
    {
        // The first call moves the target just below the end, and the second starts the animation
        // from there: with TotalStep 10, delta becomes 0.999 and nowProgress 1.
        ShowStage(loadInfo, TotalStep - 0.01f, TotalStep);
        ShowStage(loadInfo, TotalStep, TotalStep);
    }

    public static void EndShow()
    {
        if (loadingTr == null)
        {
            return;
        }
        Close();
        // Reset after Close, so the next BeginShow starts the slider at zero.
        progress = 0.0f;
    }

    /// <summary>
    /// 顿开Loaing并且显示加载完成.
    /// </summary>
    public static void CutShow()
    {
        if (loadingTr == null)
        {
            return;
        }
        Close();
        progress = 0.0f;
    }

    private void Update()
    {
        if (loadingTr == null)
        {
            return;
        }

        //循环动画
        if (loadingType == LoadingType.CircleBar)
        {
            setCircleInfo(loadInfo);
            return;
        }
        //经济度.
        if (loadingType == LoadingType.LineBar)
        {
            setLineInfo(loadInfo);
            return;
        }

        // Skips the animation while the panel is hidden but its progress widget is still active.
        if (!(loadingTr.gameObject.activeSelf) && (progressTr.gameObject.activeSelf))
        {
            return;
        }

        // The speed is scaled by TotalStep; with LoadingSpeed 1 and TotalStep 10, delta rises by
        // 0.1 per second, so moving from 0.3 to 0.6 takes about 3 seconds.
        float speed = Time.deltaTime * (LoadingSpeed/TotalStep);
        if (delta <= nowProgress)
        {
            progress = delta;
            setProgressInfo(loadInfo);
            delta += speed;
            if (delta > nowProgress)
            {
                // On the overshooting frame progress is clamped to the target, so the slider never
                // passes nowProgress.
                progress = nowProgress;
            }
        }
        else
        {
            if (delta < nowProgress)
            {
                delta = nowProgress;
            }

            // Reached on the frame after delta passes the target; the pause callback fires at most
            // once because OnProgressPause clears it.
            OnProgressPause();
        }
    }


    public static float progress
    {
        set
        {
            // Every write, including resets to 0, refreshes the slider and fires the change
            // callback while the panel exists.
            _progress = value;
            OnProgressChange();
        }

        get
        {
            return _progress;
        }
    }

    public static void Close()
    {
        if (loadingTr == null)
        {
            return;
        }
        OnProgressStop();
        setProgressInfo("正在加载...");
        // Unlike the one-shot callbacks, change persists until this point, so it must be set again
        // for each new show.
        change = null;
        stop = null;
        pause = null;
        begin = null;
        OnSetShowType(LoadingType.None);
        // The panel is destroyed but loadingTr is not nulled here; Active depends on Unity's
        // destroyed-object null check to rebuild it.
        DelLoading();
    }

    public static void DelLoading()
    {
        if (loadingTr)
        {
            GameObject.Destroy(loadingTr.gameObject);
        }
    }

    /// <summary>
    /// 训着Loading界面现实读取的信息.
    /// </summary>
    public static void SetInfo(string info)
    {
        if (loadingTr == null)
        {
            return;
        }
        loadInfo = info;
    }

    public static void setProgressInfo(string info)
    {
        if (loadingTr == null)
        {
            return;
        }

        if (progressInfoLabel != null)
        {
            progressInfoLabel.text = info;
        }
    }

    public static void setCircleInfo(string info)
    {
        if (loadingTr == null)
        {
            return;
        }
        if (progressInfoLabel != null)
        {
            circleInfoLabel.text = info;
        }
    }

    public static void setLineInfo(string info)
    {
        if (loadingTr == null)
        {
            return;
        }
        if (progressInfoLabel != null)
        {
            lineInfoLabel.text = info;
        }
    }
    public static void Clear()
    {
        if (loadingTr != null)
        {
            GameObject.Destroy(loadingTr.gameObject);
        }
        // Nulled before progress is reset, so OnProgressChange returns without touching the
        // slider.
        loadingTr = null;
        delta = 0;
        progress = 0.0f;
        nowProgress = 0.0f;
        Main.DelModule(getInstance());
    }

    private static string GetLoadingPrefabPath(string panelName)
    {
        return String.Format("UI/Panels/LoadingPanel/{0}", panelName);
    }

    #region 进度条所调用回调.

    public float GetProgress()
    {
        return progress;
    }

    public void SetProgress(float newProgress)
    {
        progress = newProgress;
    }

    public static void OnProgressBegin()
    {
        UtilLog.LogNormal("OnProgressBegin");
        if (begin != null)
        {
            begin();
        }
        // One-shot: to fire, it must be registered before each BeginShow.
        begin = null;
    }

    public static void OnProgressChange()
    {
        if (loadingTr == null)
        {
            return;
        }
        // progressSlider is set only in Active, so this expects the panel to have been built by
        // it.
        progressSlider.value = progress;

        if (change != null)
        {
            change();
        }
    }

    public static void OnProgressPause()
    {
        if (pause != null)
        {
            UtilLog.LogWarning("OnProgressPause");
            pause();
        }
        pause = null;
    }

    public static void OnProgressStop()
    {
        if (stop != null)
        {
            UtilLog.LogNormal("OnProgressStop");
            stop();
        }
        stop = null;
        // Also hides the Loading component's own GameObject, which BeginShow reactivates.
        if (getInstance() != null)
        {
            getInstance().gameObject.SetActive(false);
        }
    }

    public static void setOnProgressBegin(OnBegin begin)
    {
        Loading.begin = begin;
    }

    public static void setOnProgressPause(OnPause pause)
    {
        Loading.pause = pause;
    }

    public static void setOnProgressChange(OnChange change)
    {
        Loading.change = change;
    }

    public static void setOnProgressStop(OnStop stop)
    {
        Loading.stop = stop;
    }

    #endregion
}
