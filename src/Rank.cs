/*
 * Manages a rank panel and a separate rank list panel, both created together by Instance() and
 * destroyed together by Clear(). The static myui and myuilist hold the two panels, so all Rank
 * calls share one pair. Awake finds the panel's child labels and registers its clicks.
 * SetVisible(true) fills labels from RankInfo and the user's current value. SetVisible(false)
 * plays the hide effects and clears both panels after a delay. The info click swaps to the list,
 * and the list's close or background click tears everything down and reactivates MainInfo.
 */
using UnityEngine;
using System.Collections;

public class Rank : MonoBehaviour {
	
	#region Packages
	static GameObject myui;

	public static void Clear()
	{
		// instance is reset only together with myui, so the next Instance() call rebuilds both
		// panels from their prefabs.
		if(myui)
		{
			GameObject.Destroy(myui);
			instance = null;
			myui = null;
		}
		if(myuilist)
		{
			GameObject.Destroy(myuilist);
			myuilist = null;
		}
	}
	#endregion
	
	#region UI
	#endregion
	
	#region Compoments
	GameObject currank;
	GameObject background;
	GameObject bg2;
	GameObject rankvalue;
	GameObject nextrank;
	GameObject nextrankvalue;
	GameObject info;
	#endregion

	#region ListUI
	private static string MAIN_UI_PATH = "UI/Panels/Rank";
	#endregion
	
	#region ListCompoments
	#endregion

	// Use this for initialization--------------------------------------------------------
	void Awake () {
		// Awake reads the static myui, so myui must already be assigned when the component is
		// added; Instance() assigns it just before AddComponent.
		currank = myui.transform.Find ("bg2/currank").gameObject;
		background = myui.transform.Find ("background").gameObject;
		bg2 = myui.transform.Find ("bg2").gameObject;
		nextrank = myui.transform.Find ("bg2/nextrank").gameObject;
		nextrankvalue = myui.transform.Find ("bg2/nextrankvalue").gameObject;
		rankvalue = myui.transform.Find ("bg2/rankvalue").gameObject;
		info = myui.transform.Find ("bg2/info").gameObject;
		Registration ();
		myui.SetActive (false);
	}
	void Registration ()
	{
		if (background)
		{
			// Click handlers are keyed by the object's full hierarchy path from
			// UtilUnity.GetFullPath.
			UIEventManager.RegisterClickEvent (UtilUnity.GetFullPath (background.transform), new UIEventManager.UIEventCallback (background_callback));
		}
		if (info)
		{
			UIEventManager.RegisterClickEvent (UtilUnity.GetFullPath (info.transform), new UIEventManager.UIEventCallback (info_callback));
		}
	}
	void RegistrationList ()
	{
		if (myuilist.transform.Find ("background"))
		{
			UIEventManager.RegisterClickEvent (UtilUnity.GetFullPath (myuilist.transform.Find ("background")), new UIEventManager.UIEventCallback (background2_callback));
		}
		if (myuilist.transform.Find ("close"))
		{
			UIEventManager.RegisterClickEvent (UtilUnity.GetFullPath (myuilist.transform.Find ("close")), new UIEventManager.UIEventCallback (close_callback));
		}
		// The list's scroll viewport renders through the camera of the scene object named Camera.
		myuilist.transform.Find ("ScrollViewCamera").gameObject.GetComponent<UIViewport> ().sourceCamera = GameObject.Find ("Camera").camera;
	}
	#region Events
	#endregion
	
	void background_callback (object args)
	{
		// Background clicks are ignored while the panel's TweenPosition is enabled.
		if (myui.GetComponent<TweenPosition> ().enabled != true)
		{
			SetVisible (false);
		}
		return;
	}
	void background2_callback (object args)
	{
		MainInfo.JustActive();
		Clear();
		return;
	}
	void info_callback (object args)
	{
		myuilist.SetActive (true);
		myui.SetActive (false);
		MainInfo.JustUnActive();
		return;
	}
	void close_callback (object args)
	{
		Clear ();
		MainInfo.JustActive();
		return;
	}

	IEnumerator YieldClear(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
		Clear();
	}
	public void SetVisible(bool visible)
	{
		if(visible)
		{
			// An open request is ignored when the panel is already active and has a TweenPosition,
			// which avoids re-running InitUI and the show effects.
			if(myui.GetComponent<TweenPosition>()!=null)
			{
				if(myui.activeSelf == true)
				{
					return;
				}
			}
			myui.SetActive(true);
			background.GetComponent<BoxCollider>().enabled = true;
			InitUI();
		}
		else
		{
			// The 0.5-second wait equals the duration set below on each FightChooseEffect. The
			// collider is disabled immediately so the background takes no more clicks during the
			// hide.
			StartCoroutine(YieldClear(0.5f));
			background.GetComponent<BoxCollider>().enabled = false;
		}
		FightChooseEffect[] fces = myui.GetComponentsInChildren<FightChooseEffect>();
		foreach(var fce in fces)
		{
			if(visible == true)
			{
				fce.duration = 0.5f;
				fce.mMethod = UITweener.Method.EaseInOut;
			}
			else
			{
				fce.duration = 0.5f;
				fce.mMethod = UITweener.Method.EaseOut;
			}
			
			fce.Show(visible);
		}
	}
	void InitUI ()
	{
		int max = 0;
		max = RankInfo.GetMax ();
		// The list prefab needs a child rank/rankN for every N from 1 to RankInfo.GetMax(), each
		// holding rankname and rankvalue labels.
		for (int i = 1; i <= max; i++)
		{
			myuilist.transform.Find ("rank/rank" + i.ToString () + "/rankname").gameObject.GetComponent<UILabel> ().text = RankInfo.GetName (i);
			myuilist.transform.Find ("rank/rank" + i.ToString () + "/rankvalue").gameObject.GetComponent<UILabel> ().text = RankInfo.GetJunGong (i).ToString ();
		}
		int id = UtilMath.GetCurrentJungongId();
		currank.GetComponent<UILabel> ().text = UtilMath.GetCurrentJungongName();
		rankvalue.GetComponent<UILabel> ().text = UserData.Instance.Jungong.ToString ();
		// At the top rank the next-rank labels are blanked; for example, with max 10 and id 10
		// both are empty, while with id 3 they show rank 4's name and value.
		if (id >= RankInfo.GetMax())
		{
			nextrank.GetComponent<UILabel> ().text = string.Empty;
			nextrankvalue.GetComponent<UILabel> ().text = string.Empty;
		}
		else
		{
			nextrank.GetComponent<UILabel> ().text = RankInfo.GetName (id+1);
			nextrankvalue.GetComponent<UILabel> ().text = RankInfo.GetJunGong (id+1).ToString ();
		}
	}
	#region List
	protected Rank () {
	}
	static Rank instance; 
	
	private static string MAIN_UILIST_PATH = "UI/Panels/RankList";
	
	/// <summary>
	/// The order matters here: myui first so Awake can use it, then the component, then myuilist
	/// before RegistrationList reads it.
	/// </summary>
	public static Rank Instance() {
		if (instance == null)
		{
			myui = UIManager.InstantiateToParent (MAIN_UI_PATH, "/UIRoot/Camera/Stretch/StretchPanel", "Rank").gameObject;
			if(!myui.GetComponent<Rank>())
			{
				instance = myui.AddComponent<Rank> ();
			}

			myuilist = UIManager.InstantiateToParent (MAIN_UILIST_PATH, "/UIRoot/Camera/Stretch/StretchPanel", "RankList").gameObject;
			
			instance.RegistrationList ();
			myuilist.SetActive (false);
		}
		return instance;
	}
	
	
	static GameObject myuilist;
	#endregion
}
