/*
 * Opens and closes the strategy panel: Open instantiates it on first use and points its scroll
 * viewport at the UI camera, and Close hides and then destroys it, so each Open after a Close
 * builds a new instance.
 */
using UnityEngine;

public class Strategy {
	private static Transform scrollCamerTr;

	private static Transform rootTr = null;

	//加载攻略面板
	public static void Open() {
		if(!rootTr){
			Init();
		}else{
			rootTr.gameObject.SetActive(true);
		}
	}

	public static void Close() {
		rootTr.gameObject.SetActive(false);
		Clear();
	}

	public static void Clear(){
		scrollCamerTr = null;

		if(rootTr){
			UIManager.DestoryUI(rootTr);
			rootTr = null;
		}
	}

	private static void Init(){
		string bodyGuideShowName = UIStrategy.NAME_STRATEGY_PANEL;
		string path              = "UI/Panels/StrategyPanel";
		rootTr = UIManager.InstantiateToParent (path, "/UIRoot/Camera/Stretch/StretchPanel", bodyGuideShowName);

		// The viewport takes the UI camera as its source so the scroll area renders against it.
		scrollCamerTr = rootTr.Find ("ScrollCamera");

		var viewPort = scrollCamerTr.GetComponent<UIViewport> ();
		viewPort.sourceCamera = UIManager.GetUITransform ("/UIRoot/Camera").GetComponent<Camera> ();
	}

	public static void OnCloseBtnClicked(UIEventSender evt)
	{
		//播放声音
		AudioManager.PlaySecondLevelBtnAudio();
		//销毁界面
		Close();
	}
}
