/*
 * Builds and drives a paged stage-selection screen made of a 2D panel (myui) plus a separate 3D
 * object (geziui), showing ten stage icons per page. Instance() creates both objects and adds this
 * component, whose Awake caches child objects, registers click handlers and draws the page holding
 * the next stage to play. Server data reaches the static fields through RefleshPVEFubenData and is
 * read later by the drawing and click code; ClearUserData resets it to defaults. Tapping an icon
 * selects it, tapping the selected one opens a tip panel with its description, soldier counts and
 * resources, and the attack buttons send a start request. Page changes come from the left/right
 * buttons or horizontal swipes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class JuQingFuBenChooseUI2 : MonoBehaviour
{
	/// <summary>
	/// Per-stage record built from the "resource" entry of the server data: id is the stage number,
	/// jingleft comes from "cash" and gasleft from "mine"; IntoFBMessage shows the two values in
	/// the tip panel.
	/// </summary>
	public struct FBDetailMsg
	{
		public int id;
		public int jingleft;
		public int gasleft;
	}

	private GameObject main;

	private GameObject main_attach;
	private GameObject main_close;
	private GameObject main_left;
	private GameObject main_right;
	private GameObject main_gezi_View;
	private GameObject main_gezi_effect;
	private GameObject main_gezi_View_Camera;
	private GameObject main_content_View;
	private GameObject main_content_View_Camera;
	private GameObject main_fubentip;
	private GameObject tip;
	private GameObject tip_attach;
	private GameObject tip_title;
	private GameObject tip_close;
	private GameObject tip_fbicon;
	private GameObject tip_gasnum;
	private GameObject tip_jinnum;
	private GameObject tip_message_Label;
	private GameObject tip_message_Camera;
	private GameObject tip_soldier_UIGuid;
	private GameObject tip_soldier_Camera;

	/// <summary>
	/// Assigned in Awake to the main attack button's transform, so other code can reach it through
	/// the class without an instance.
	/// </summary>
	public static Transform StartButton { get; private set; }

	/// <summary>
	/// Captured in Awake from the tip cameras and written back each time the tip opens, so its
	/// scroll views start from their prefab positions.
	/// </summary>
	private Vector3 tip_message_Camera_Pos = new Vector3(0f, 0f, 0f);
	private Vector3 tip_soldier_Camera_Pos = new Vector3(0f, 0f, 0f);

	/// <summary>
	/// Replaced wholesale by RefleshDetail; null before the first data and after ClearUserData, in
	/// which case IntoFBMessage leaves the resource labels unchanged.
	/// </summary>
	private static List<FBDetailMsg> mFBDetailMsgs;

	protected JuQingFuBenChooseUI2()
	{
	}

	/// <summary>
	/// Showing reactivates myui and calls Show(true) on every FightChooseEffect under it. Hiding
	/// hides those effects at once and starts YieldSetClear, which destroys both UI objects and
	/// reopens FightChooseUI on a later frame; Unity defers Destroy to the end of the frame, so the
	/// coroutine finishes even though this component lives on myui. Always returns true.
	/// </summary>
	public bool SetVisible( bool visible )
	{
		if( visible ) {
			JuQingFuBenChooseUI2.myui.SetActive( true );
			FightChooseEffect[] toCtrllist = JuQingFuBenChooseUI2.myui.GetComponentsInChildren<FightChooseEffect>();
			foreach( FightChooseEffect ctrlScript in toCtrllist ) {
				ctrlScript.Show( true );
			}
		} else {
			StartCoroutine( YieldSetClear( 0.0f ) );
			FightChooseEffect[] toCtrllist = JuQingFuBenChooseUI2.myui.GetComponentsInChildren<FightChooseEffect>();
			foreach( FightChooseEffect ctrlScript in toCtrllist ) {
				ctrlScript.Show( false );
			}
		}
		return true;
	}

	/// <summary>
	/// Destroys both UI objects and nulls instance so the next Instance() call rebuilds them; the
	/// static stage data is left untouched.
	/// </summary>
	public static void Clear()
	{
		if( myui ) {
			GameObject.Destroy( myui );
			myui = null;
			instance = null;
		}
		if( geziui ) {
			GameObject.Destroy( geziui );
			geziui = null;
		}
	}

	//战役副本 数据

	//第几页
	private static int curye = 1;
	/// <summary>
	/// Pages are 1-based and page n covers stages (n-1)*10+1 to n*10, e.g. page 3 covers stages 21
	/// to 30.
	/// </summary>
	private static int maxye = 1;

	/// <summary>
	/// Expects a dictionary with "max", "cur", "destroyRate", "resource" and "first". Every stage
	/// from 1 to "cur" must have an entry in "resource" under its number as a string, or the
	/// indexer throws KeyNotFoundException. This only updates static data and does not redraw an
	/// open panel.
	/// </summary>
	public static void RefleshPVEFubenData( object json )
	{
		hasdatainit = true;

		Dictionary<string, object> dic = (Dictionary<string, object>)json;

		maxfuben = System.Convert.ToInt32( dic [ "max" ] );
		curfuben = System.Convert.ToInt32( dic [ "cur" ] );

		destroyRate = (Dictionary<string, object>)dic [ "destroyRate" ];

		Dictionary<string, object> FBmsg = (Dictionary<string, object>)dic [ "resource" ];
		int jingleft = 0;
		int gasleft = 0;
		List<FBDetailMsg> list = new List<FBDetailMsg>();
		// For example, cur = 3 reads the keys "1", "2" and "3" and yields three records with ids 1
		// to 3.
		for (int id = 1; id <= curfuben; id++) {
			Dictionary<string, object> curMsg = (Dictionary<string, object>)FBmsg[ id.ToString() ];
			jingleft = System.Convert.ToInt32(curMsg[ "cash" ]);
			gasleft = System.Convert.ToInt32(curMsg[ "mine" ]);
			FBDetailMsg t;
			t.id = id;
			t.jingleft = jingleft;
			t.gasleft = gasleft;
			list.Add(t);
		}
		RefleshDetail(list);

		// Emptied before refilling so that stages missing from the new "first" map no longer count
		// as first entries; a value of 1 means true and any other value means false.
		FubenFirstEnterMap.Clear();
		Dictionary<string, object> fb1st = ( Dictionary< string, object > )dic [ "first" ];
		foreach( KeyValuePair< string, object > item in fb1st ) {
			FubenFirstEnterMap.Add( System.Convert.ToInt32( item.Key ), System.Convert.ToInt32( item.Value ) == 1 );
		}
	}

	private static Dictionary<int, bool> FubenFirstEnterMap = new Dictionary<int, bool>();

	/// <summary>
	/// Keeps the list reference itself, so the caller's list becomes the one that ClearUserData
	/// later empties.
	/// </summary>
	public static void RefleshDetail(List<FBDetailMsg> msg)
	{
		mFBDetailMsgs = msg;
	}

	/// <summary>
	/// Resets every static to its default: page 1, cur 1, max 60. destroyRate ends up null instead
	/// of empty, so the icon, click and tip code, which all index it, needs RefleshPVEFubenData to
	/// run again first.
	/// </summary>
	public static void ClearUserData()
	{
		Clear();

		//第几页
		curye = 1;
		maxye = 1;

		FubenFirstEnterMap.Clear();
		if(mFBDetailMsgs != null) {
			mFBDetailMsgs.Clear();
			mFBDetailMsgs = null;
		}

		curfuben = 1;
		maxfuben = 60;

		destroyRate = null;
		_soldierMap = null;
		hasdatainit = false;
	}

	public static bool HasInitFubenData()
	{
		return hasdatainit;
	}

	/// <summary>
	/// Sends request 2001 with no payload and returns without waiting for any reply.
	/// </summary>
	public static void GetPVEFubenData()
	{
		TcpRpc.Call( 2001, null );
	}

	/// <summary>
	/// True only when the stage has an entry whose value is true; unknown ids and false entries
	/// both give false.
	/// </summary>
	public static bool FirstFight( int id )
	{
		if( FubenFirstEnterMap == null )
			return false;
		if( !FubenFirstEnterMap.ContainsKey( id ) )
			return false;
		if( FubenFirstEnterMap[ id ] )
			return true;
		return false;
	}

	/// <summary>
	/// myui and geziui are created together in Instance and destroyed together in Clear.
	/// </summary>
	private static GameObject myui = null;
	private static string MAIN_UI_PATH = "UI/Panels/JuQingFuBenChoosePanel2";

	private static GameObject geziui = null;
	private static string GEZI_UI_PATH = "UI/Panels/jqgezi";

	private static string ICON_PATH = "UI/Panels/pvefubenicon2";

	private static string atlasmainpath = "Atlas/";

	/// <summary>
	/// The screen treats curfuben - 1 as the number of stages already fought and curfuben as the
	/// next one to play.
	/// </summary>
	private static int curfuben = 1;
	private static int maxfuben = 60;

	/// <summary>
	/// Keyed by stage number as a string. Values are read with Convert.ToInt32 as a percentage (at
	/// least 100 hides the attack button, below 50 triggers FightGuide) or printed as-is.
	/// </summary>
	private static Dictionary<string, object> destroyRate = new Dictionary<string, object>();
	private static Dictionary<string, object> _soldierMap = new Dictionary<string, object>();

	private static bool hasdatainit = false;

	private static JuQingFuBenChooseUI2 instance;

	/// <summary>
	/// Runs inside AddComponent in Instance, after myui and geziui are assigned, so the check
	/// passes there. Every path below has to exist in the prefabs, or Find returns null and
	/// .gameObject throws.
	/// </summary>
	private void Awake()
	{
		if( myui ) {
			main = myui.transform.Find("main").gameObject;
			
			main_attach = myui.transform.Find("main/attach").gameObject;
			StartButton = main_attach.transform;
			main_close = myui.transform.Find("main/close").gameObject;
			main_left = myui.transform.Find("main/left").gameObject;
			main_right = myui.transform.Find("main/right").gameObject;
			main_gezi_View = geziui.transform.Find("View").gameObject;
			main_gezi_View_Camera = geziui.transform.Find("View/Camera").gameObject;
			main_content_View = myui.transform.Find("main/content/View").gameObject;
			main_content_View_Camera = myui.transform.Find("main/content/View/Camera").gameObject;
			main_fubentip = myui.transform.Find("main/fubentip").gameObject;
			main_gezi_effect = geziui.transform.Find("View/effect").gameObject;
			
			tip = myui.transform.Find("tip").gameObject;
			tip_attach = myui.transform.Find("tip/attach").gameObject;
			tip_title = myui.transform.Find("tip/title").gameObject;
			tip_close = myui.transform.Find("tip/close").gameObject;
			tip_fbicon = myui.transform.Find("tip/fbicon").gameObject;
			tip_gasnum = myui.transform.Find("tip/gasnum").gameObject;
			tip_jinnum = myui.transform.Find("tip/jinnum").gameObject;
			tip_message_Label = myui.transform.Find("tip/message/Label/UILabel").gameObject;
			tip_message_Camera = myui.transform.Find("tip/message/TipViewCamera").gameObject;
			tip_soldier_UIGuid = myui.transform.Find("tip/Soldier/UIGrid").gameObject;
			tip_soldier_Camera = myui.transform.Find("tip/Soldier/SoldierListViewCamera").gameObject;
			
			// All four viewports take the scene object named "Camera" as their source camera.
			main_gezi_View_Camera.GetComponent<UIViewport>().sourceCamera = GameObject.Find("Camera").camera;
			main_content_View_Camera.GetComponent<UIViewport>().sourceCamera = GameObject.Find("Camera").camera;
			tip_message_Camera.GetComponent<UIViewport>().sourceCamera = GameObject.Find("Camera").camera;
			tip_message_Camera_Pos = tip_message_Camera.transform.localPosition;
			tip_soldier_Camera.GetComponent<UIViewport>().sourceCamera = GameObject.Find("Camera").camera;
			tip_soldier_Camera_Pos = tip_soldier_Camera.transform.localPosition;
			Registration();
			// Draws the page that contains the next stage, using curfuben - 1 as the count of
			// stages fought.
			RefleshUI( curfuben - 1, maxfuben );

		}
	}

	/// <summary>
	/// Both drag handlers are keyed by 7000 and removed again on disable, so swipes only turn pages
	/// while the panel is active.
	/// </summary>
	private void OnEnable()
	{
		FingerManager.RegisterEvent( FingerManager.GestureType.DragBegin, 7000, new FingerManager.GestureFunc( this.OnDragBegin ) );
		FingerManager.RegisterEvent( FingerManager.GestureType.DragEnd, 7000, new FingerManager.GestureFunc( this.OnDragEnd ) );
	}

	private void OnDisable()
	{
		FingerManager.UnregisterEvent( FingerManager.GestureType.DragBegin, 7000 );
		FingerManager.UnregisterEvent( FingerManager.GestureType.DragEnd, 7000 );
	}

	/// <summary>
	/// Stage number, not slot; 0 until an icon is selected, and SetCurIcon uses it to clear the
	/// previous highlight.
	/// </summary>
	private int curselectedindex;//1~60
	private ArrayList iconlist = new ArrayList();
	/// <summary>
	/// Destroys any existing icons and instantiates ten new ones for the page, so iconlist slot (i
	/// - 1) % 10 always holds stage i. Each icon gets its name, position, atlas, sprite, completion
	/// text and click handler. The icon for stage hasfighted + 1 is highlighted and becomes
	/// curselectedindex, and each icon after the first gets an arrow pointing back to its
	/// predecessor.
	/// </summary>
	private void InitFubenIcon( int hasfighted, int maxfighted )
	{
		Debug.Log("XXXXX1");
		//生成全部关卡图标
		int curstart = ( curye - 1 ) * 10 + 1;
		int curend = curye * 10;
		if( iconlist.Count > 0 ) {
			for( int i = 0, imax = iconlist.Count; i < imax; i++ ) {
				GameObject g = (GameObject)iconlist[ i ];
				GameObject.Destroy( g );
			}
			iconlist.Clear();
		}
		for( int i = curstart; i <= curend; i++ ) {
			string iconname = string.Format( "pveicon{0}", i );

			string fbname = FubenMapInfo.GetFubenName( i );//地图名字
			string cityicon = FubenMapInfo.GetCitySprite( i );//地图背景
			string fighticonpath = FubenMapInfo.GetFubenFightIconAtlas( i );//战斗按钮

			int iconposx = FubenMapInfo.GetFubenBtnPosX( i );
			int iconposy = FubenMapInfo.GetFubenBtnPosY( i );

			GameObject go = null;
			if( iconlist.Count < 10 ) {
				go = UIManager.InstantiateToParent( ICON_PATH, "/UIRoot/Camera/Stretch/StretchPanel/JuQingFuBenChoosePanel2/main/content/View", iconname ).gameObject;
				iconlist.Add( go );
			} else {
				go = (GameObject)iconlist[ ( i - 1 ) % 10 ];
			}
			go.transform.Find( "fubenname" ).GetComponent<UILabel>().text = fbname;

			go.transform.localPosition = new Vector3( iconposx, iconposy, 0f );

			// The atlas prefab is loaded from "Atlas/" plus the name FubenMapInfo returns, plus
			// ".prefab".
			GameObject acGo = (GameObject)AssetManager.GetAsset( atlasmainpath + fighticonpath + ".prefab" );
			UIAtlas curatlas = acGo.GetComponent<UIAtlas>();
			if( curatlas ) {
				go.transform.Find( "icon" ).GetComponent<UISprite>().atlas = curatlas;
			}
			go.transform.Find( "icon" ).GetComponent<UISprite>().spriteName = cityicon;

			// Fought stages show their destroy rate, so destroyRate needs an entry for each of
			// them on this page.
			if( i <= hasfighted ) {
				go.transform.Find( "complete/label" ).gameObject.GetComponent<UILabel>().text = "[b]" + destroyRate[ i.ToString() ].ToString() + "%";
			} else {
				go.transform.Find( "complete/label" ).gameObject.GetComponent<UILabel>().text = "[b]0%";
			}

			// The stage number i is passed back to _IconBtnClickCallBack as its argument.
			UIEventManager.RegisterClickEvent( UtilUnity.GetFullPath( go.transform ), _IconBtnClickCallBack, i );

			// Icons placed higher are drawn smaller; for example, y = 275 gives 1 - 400/3000,
			// about 0.867.
			float scale = 1f - ( iconposy + 125 ) / 3000f;
			go.transform.localScale = new Vector3( scale, scale, 1f );

			if( hasfighted + 1 == i ) {
				go.transform.Find( "scale" ).gameObject.SetActive( true );

				curselectedindex = i;

				main_attach.SetActive( true );
			}
			if( i != curstart ) {
				// Slot (i - 2) % 10 is the previous stage's icon, already filled in by an earlier
				// pass of this loop.
				GameObject lastgo = (GameObject)iconlist[ ( i - 2 ) % 10 ];
				go.transform.Find( "direction" ).gameObject.SetActive( true );
				go.transform.Find( "direction" ).transform.LookAt( lastgo.transform, base.transform.up );

				// The arrow sprite is stretched to the gap between the icons; icons at (0,0) and
				// (300,400) give a height of 500.
				go.transform.Find( "direction/sprite" ).gameObject.GetComponent<UISprite>().height = (int)Vector3.Distance( lastgo.transform.localPosition, go.transform.localPosition );
			}
		}

		Animation[] curAnimaMsg = geziui.GetComponentsInChildren<Animation>();
		foreach( Animation curAnima in curAnimaMsg ) {
			curAnima.Stop();
			curAnima.Play();
		}
	}

	private void Registration()
	{
		UIEventManager.RegisterClickEvent( UtilUnity.GetFullPath( main_attach.transform ), main_attach_click_callback );
		UIEventManager.RegisterClickEvent( UtilUnity.GetFullPath( main_close.transform ), main_close_click_callback );
		UIEventManager.RegisterClickEvent( UtilUnity.GetFullPath( main_left.transform ), main_left_click_callback );
		UIEventManager.RegisterClickEvent( UtilUnity.GetFullPath( main_right.transform ), main_right_click_callback );
		UIEventManager.RegisterClickEvent( UtilUnity.GetFullPath( tip_close.transform ), tip_close_click_callback );
		UIEventManager.RegisterClickEvent( UtilUnity.GetFullPath( tip_attach.transform ), main_attach_click_callback );
	}

	/// <summary>
	/// Recomputes the page from the fought count; hasfighted = 23 gives page 3 (stages 21 to 30),
	/// which holds stage 24. InitFubenIcon has to run before RefleshLock and DoAnimation because it
	/// fills iconlist.
	/// </summary>
	private void RefleshUI( int hasfighted, int maxfighted )
	{
		maxye = curye = hasfighted / 10 + 1;

		InitFubenIcon( hasfighted, maxfighted );
		RefleshLock( hasfighted, maxfighted );
		DoAnimation();
	}

	/// <summary>
	/// Stages from fighted + 2 upward are locked, so the next stage, fighted + 1, stays open. With
	/// fighted = 23, stages 21 to 24 are open and 25 to 30 are locked. The last character of the
	/// icon sprite name is replaced with "2" for locked and "1" for open, so sprite names must not
	/// be empty.
	/// </summary>
	public void RefleshLock( int fighted, int maxfighted )
	{
		//刷新关卡图标
		int curstart = ( curye - 1 ) * 10 + 1;
		int curend = curye * 10;
		for( int i = curstart; i <= curend; i++ ) {
			GameObject go = (GameObject)iconlist[ ( i - 1 ) % 10 ];
			if( i >= fighted + 1 + 1 ) {
				string tempspritename = go.transform.Find( "icon" ).gameObject.GetComponent<UISprite>().spriteName;
				go.transform.Find( "icon" ).gameObject.GetComponent<UISprite>().spriteName = tempspritename.Substring( 0, tempspritename.Length - 1 ) + "2";

				go.transform.Find( "direction/sprite" ).gameObject.GetComponent<UISprite>().spriteName = "g_arrow";
				go.transform.Find( "direction/sprite" ).gameObject.GetComponent<UISpriteAnimation>().enabled = false;

				go.transform.Find( "lock" ).gameObject.SetActive( true );
				go.transform.Find( "complete" ).gameObject.SetActive( true );
				go.transform.Find( "fubenname" ).gameObject.SetActive( true );

				go.transform.Find( "complete" ).gameObject.GetComponent<UILabel>().enabled = false;
				go.transform.Find( "complete/label" ).gameObject.SetActive( false );
				go.transform.Find( "complete/line" ).gameObject.SetActive( true );
			} else {
				string tempspritename = go.transform.Find( "icon" ).gameObject.GetComponent<UISprite>().spriteName;
				go.transform.Find( "icon" ).gameObject.GetComponent<UISprite>().spriteName = tempspritename.Substring( 0, tempspritename.Length - 1 ) + "1";
				
				go.transform.Find( "lock" ).gameObject.SetActive( false );
				go.transform.Find( "complete" ).gameObject.SetActive( true );
				go.transform.Find( "fubenname" ).gameObject.SetActive( true );
				go.transform.Find( "complete/label" ).gameObject.SetActive( true );
				go.transform.Find( "complete" ).gameObject.GetComponent<UILabel>().enabled = true;
				go.transform.Find( "complete/line" ).gameObject.SetActive( true );
			}
		}
		// Bottom label shows fought over maximum, e.g. "23/60".
		main_fubentip.GetComponent<UILabel>().text = string.Format( "{0}/{1}", fighted, maxfighted );
	}

	/// <summary>
	/// Used by both the main and tip attack buttons. It requests a start for curselectedindex, then
	/// passes the stage to FightGuide if it is a first entry or its destroy rate is below 50.
	/// FubenFirstEnterMap is indexed directly, so the selected stage needs an entry there.
	/// </summary>
	private void main_attach_click_callback( object args )
	{
		AudioManager.PlayOnce( "m152" );
		//request pve
		TcpRpc.ReqStartPVE( curselectedindex );

		if( FubenFirstEnterMap[ curselectedindex ] || System.Convert.ToInt32( destroyRate[ curselectedindex.ToString() ] ) < 50 ) {
			FightGuide.SetFubenId( curselectedindex );
		}
	}

	private void main_close_click_callback( object args )
	{
		AudioManager.PlayOnce( "m152" );
		//关闭战役选择界面，返回剧情副本选择界面
		this.SetVisible( false );
	}

	private void main_left_click_callback( object args )
	{
		AudioManager.PlayOnce( "m152" );
		// Pages run from 1 to 6, which is stages 1 to 60, whatever maxfuben holds.
		if( curye == 1 )
			return;
		curye--;
		IntoYe();
	}

	private void main_right_click_callback( object args )
	{
		AudioManager.PlayOnce( "m152" );
		if( curye == 6 )
			return;
		curye++;
		IntoYe();
	}

	/// <summary>
	/// Returns from the tip panel to the main view and the 3D object.
	/// </summary>
	private void tip_close_click_callback( object args )
	{
		AudioManager.PlayOnce( "m152" );
		tip.SetActive( false );
		main.SetActive( true );
		geziui.SetActive( true );
	}

	IEnumerator YieldSetClear( float waitTime )
	{
		yield return new WaitForSeconds( waitTime );

		Clear();
		//回退至选择界面
		FightChooseUI.Instance()._SetVisible( true );
	}

	/// <summary>
	/// Clicks on locked icons are ignored. A click on the icon that is already highlighted opens
	/// the tip panel. Any other open icon takes the highlight, and the attack button is hidden once
	/// that stage's destroy rate reaches 100.
	/// </summary>
	private void _IconBtnClickCallBack( object args )
	{
		AudioManager.PlayOnce( "m151" );
		int i = System.Convert.ToInt32( args );
		int curindex = ( i - 1 ) % 10;
		GameObject go = (GameObject)iconlist[ curindex ];
		if( go.transform.Find( "lock" ).gameObject.activeSelf == true )
			return;
		if( go.transform.Find( "scale" ).gameObject.activeSelf == true ) {
			IntoFBMessage();
			return;
		}
		// Must run before curselectedindex is updated, because SetCurIcon reads the old value to
		// clear the previous highlight.
		SetCurIcon( curindex );
		curselectedindex = i;

		int destroy = System.Convert.ToInt32( destroyRate[ curselectedindex.ToString() ] );
		if( destroy >= 100 ) {
			main_attach.SetActive( false );
		} else {
			main_attach.SetActive( true );
		}
	}

	/// <summary>
	/// index is a slot from 0 to 9, not a stage number. The old highlight is always cleared first;
	/// a negative index only clears, and a locked slot is not highlighted.
	/// </summary>
	private void SetCurIcon( int index )
	{
		GameObject go;

		if( curselectedindex > 0 ) {
			go = (GameObject)iconlist[ ( curselectedindex - 1 ) % 10 ];
			go.transform.Find( "scale" ).gameObject.SetActive( false );
		}
		if( index >= 0 ) {
			go = (GameObject)iconlist[ index ];
			if( go.transform.Find( "lock" ).gameObject.activeSelf == false )
				go.transform.Find( "scale" ).gameObject.SetActive( true );
		}
	}

	/// <summary>
	/// Redraws the current page for a page change; unlike RefleshUI it keeps curye as set by the
	/// caller.
	/// </summary>
	private void IntoYe()
	{
		InitFubenIcon( curfuben - 1, maxfuben );
		RefleshLock( curfuben - 1, maxfuben );
		DoAnimation();
	}

	/// <summary>
	/// Stops every running coroutine, including DoEffect runs from a previous page, resets the
	/// shared counter, hides all ten icons and starts ten DoEffect runs, so the icons reappear one
	/// after another. DoEffect2 then sets the attack button once they are all visible.
	/// </summary>
	private void DoAnimation()
	{
		main_attach.SetActive( false );

		iconindex = 0;
		base.StopAllCoroutines();

		for( int i = 0; i < 10; i++ ) {
			GameObject go = (GameObject)iconlist[ i ];
			go.SetActive( false );
			StartCoroutine( "DoEffect" );
		}

		StartCoroutine( "DoEffect2" );
	}

	private int iconindex = 0;
	private float starttime = 0.2f;

	/// <summary>
	/// Takes its slot before incrementing the shared counter but waits on the incremented value:
	/// slot 0 waits 0.28 s and slot 9 waits 1.0 s. Each icon needs an Animation component.
	/// </summary>
	IEnumerator DoEffect()
	{
		int _iconindex = iconindex;
		iconindex++;
		yield return new WaitForSeconds( starttime + iconindex * 0.08f );
		GameObject obj = (GameObject)iconlist[ _iconindex ];

		obj.SetActive( true );
		obj.animation.Stop();
		obj.animation.Play();
	}

	/// <summary>
	/// Starts after 1 s, when the last icon has appeared. On page 2 (stages 11 to 20): curfuben =
	/// 25 selects stage 20, curfuben = 5 hides the button, and curfuben = 14 shows it for the stage
	/// InitFubenIcon already selected.
	/// </summary>
	IEnumerator DoEffect2()
	{
		yield return new WaitForSeconds( 1f );

		int start = ( curye - 1 ) * 10 + 1;
		int end = curye * 10;

		if( curfuben > end ) {//已通关到图片区域的最大值，显示区域最大值的副本动画
			curselectedindex = end;
			SetCurIcon( ( curselectedindex - 1 ) % 10 );
			int destroy = System.Convert.ToInt32( destroyRate[ curselectedindex.ToString() ] );
			if( destroy >= 100 ) {
				main_attach.SetActive( false );
			} else {
				main_attach.SetActive( true );
				main_attach.animation.Stop();
				main_attach.animation.Play();
			}
		} else if( curfuben < start ) {//已通关到图片区域的最小值，无动画
			main_attach.SetActive( false );
		} else {// 在图片区域的最大值和最小值之间，显示下一关动画
			main_attach.SetActive( true );
			main_attach.animation.Stop();
			main_attach.animation.Play();
		}
	}

	/// <summary>
	/// Swaps the main view for the tip and fills it for curselectedindex: name, description, icon
	/// copied from the page slot, soldier types with counts, remaining resources and the attack
	/// button. Both tip cameras are reset to their saved positions.
	/// </summary>
	private void IntoFBMessage()
	{
		tip.SetActive( true );
		main.SetActive( false );
		geziui.SetActive( false );
		if( curselectedindex > 0 ) {
			string desc = FubenMapInfo.GetFubenDesc( curselectedindex );
			string fbname = FubenMapInfo.GetFubenName( curselectedindex );
			tip_title.GetComponent<UILabel>().text = fbname;
			tip_message_Label.GetComponent<UILabel>().text = desc;
			tip_message_Label.GetComponent<UILabel>().ResizeCollider();
			tip_message_Label.GetComponent<BoxCollider>().enabled = true;
			tip_soldier_Camera.transform.localPosition = tip_soldier_Camera_Pos;
			tip_message_Camera.transform.localPosition = tip_message_Camera_Pos;
			GameObject go = (GameObject)iconlist[ ( curselectedindex - 1 ) % 10 ];
			tip_fbicon.GetComponent<UISprite>().atlas = go.transform.Find( "icon" ).gameObject.GetComponent<UISprite>().atlas;
			tip_fbicon.GetComponent<UISprite>().spriteName = go.transform.Find( "icon" ).gameObject.GetComponent<UISprite>().spriteName;
			// Soldiers are counted by type; entries mapping to types A, A and B give A: 2 and B:
			// 1, filling Item1 and Item2 and hiding Item3 to Item12.
			Dictionary<string, int> soldierMap = new Dictionary<string, int>();
			List<object> SoldierList = FubenFightInfo.GetSoldierList( curselectedindex );
			foreach( object military in SoldierList ) {
				// Each list entry is an object[] whose element 0 is the soldier's id string.
				object[] tempMsg = (object[])military;
				string desc_id = (string)tempMsg[ 0 ];
				string id = UtilString.GetTypeFromId( desc_id );
				if( soldierMap.ContainsKey( id ) ) {
					soldierMap[ id ] = soldierMap[ id ] + 1;
				} else {
					soldierMap[ id ] = 1;
				}
			}
			int j = 1;
			foreach( KeyValuePair<string, int> curkeypair in soldierMap ) {
				tip_soldier_UIGuid.transform.Find( "Item" + j.ToString() ).gameObject.SetActive( true );
				tip_soldier_UIGuid.transform.Find( "Item" + j.ToString() + "/UISprite" ).gameObject.GetComponent<UISprite>().spriteName = ArmyNatureInfo.GetIcon( curkeypair.Key + "_01" );
				tip_soldier_UIGuid.transform.Find( "Item" + j.ToString() + "/UILabel" ).gameObject.GetComponent<UILabel>().text = curkeypair.Value.ToString();
				tip_soldier_UIGuid.transform.Find( "Item" + j.ToString() + "/name" ).gameObject.GetComponent<UILabel>().text = ArmyNatureInfo.GetName( curkeypair.Key + "_01" );
				j++;
			}
			for( ; j <= 12 ; j++ ) {
				tip_soldier_UIGuid.transform.Find( "Item" + j.ToString() ).gameObject.SetActive( false );
			}
			// The grid's colliders are enabled only when there are more than six soldier types.
			if( soldierMap.Count <= 6 ) {
				BoxCollider[] coliders = tip_soldier_UIGuid.GetComponentsInChildren<BoxCollider>();
				foreach( BoxCollider curcollider in coliders ) {
					curcollider.enabled = false;
				}
			} else {
				BoxCollider[] coliders = tip_soldier_UIGuid.GetComponentsInChildren<BoxCollider>();
				foreach( BoxCollider curcollider in coliders ) {
					curcollider.enabled = true;
				}
			}
			// The labels change only when a record with this id exists; otherwise they keep their
			// previous text.
			if(mFBDetailMsgs != null) {
				foreach(FBDetailMsg curmsg in mFBDetailMsgs) {
					if(curmsg.id == curselectedindex) {
						tip_jinnum.GetComponent<UILabel>().text = string.Format( "{0}", curmsg.jingleft );
						tip_gasnum.GetComponent<UILabel>().text = string.Format( "{0}", curmsg.gasleft );
						break;
					}
				}
			}

			// Disabling SpringPosition stops a running spring from moving the camera away from the
			// position set just after it.
			if( tip_soldier_Camera.GetComponent<SpringPosition>() ) {
				tip_soldier_Camera.GetComponent<SpringPosition>().enabled = false;
			}
			tip_soldier_Camera.transform.localPosition = tip_soldier_Camera_Pos;
			if( tip_message_Camera.GetComponent<SpringPosition>() ) {
				tip_message_Camera.GetComponent<SpringPosition>().enabled = false;
			}
			tip_message_Camera.transform.localPosition = tip_message_Camera_Pos;
			int destroy = System.Convert.ToInt32( destroyRate[ curselectedindex.ToString() ] );
			if( destroy >= 100 ) {
				tip_attach.SetActive( false );
			} else {
				tip_attach.SetActive( true );
			}
		}
	}

	private float dragbegintime;
	private Vector2 coorbegin = new Vector2(0f, 0f);

	/// <summary>
	/// param is a list whose element 1 is the touch position as a Vector2; it is stored with the
	/// start time for OnDragEnd.
	/// </summary>
	private bool OnDragBegin( object param )
	{
		dragbegintime = Time.timeSinceLevelLoad;
		List<object> curparam = (List<object>)param;
		coorbegin = (Vector2)curparam[ 1 ];
		return true;
	}

	/// <summary>
	/// Ignored while the tip is open. A horizontal move of more than 150 units within 0.5 s turns
	/// the page: a start x of 400 and an end x of 200 after 0.3 s gives -200, which goes to the
	/// next page. Always returns true.
	/// </summary>
	private bool OnDragEnd( object param )
	{
		if( tip.activeSelf == true )
			return true;
		float time = Time.timeSinceLevelLoad - dragbegintime;
		List<object> curparam = (List<object>)param;
		Vector2 curcoor = (Vector2)curparam[ 1 ];
		float movecoor = curcoor.x - coorbegin.x;
		if( movecoor > 150 && time <= 0.5 ) {
			main_left_click_callback( null );
		} else if( movecoor < -150 && time <= 0.5 ) {
			main_right_click_callback( null );
		}

		return true;
	}

	/// <summary>
	/// On first use it creates the panel under StretchPanel with the name JuQingFuBenChoosePanel2,
	/// which is the parent path InitFubenIcon uses for icons. It parents the 3D object under
	/// 3dUiRoot/3dUiPanel, then adds this component, which runs Awake immediately.
	/// </summary>
	public static JuQingFuBenChooseUI2 Instance()
	{
		if( instance == null ) {
			myui = UIManager.InstantiateToParent( MAIN_UI_PATH, "/UIRoot/Camera/Stretch/StretchPanel", "JuQingFuBenChoosePanel2" ).gameObject;
			GameObject geziprefab = (GameObject)AssetManager.GetAsset( GEZI_UI_PATH + ".prefab" );
			geziui = GameObject.Instantiate( geziprefab ) as GameObject;
			geziui.transform.parent = GameObject.Find( "3dUiRoot/3dUiPanel" ).transform;
			if( !myui.GetComponent<JuQingFuBenChooseUI2>() ) {
				instance = myui.AddComponent<JuQingFuBenChooseUI2>();
			}
		}
		return instance;
	}
}
