/*
 * Shows one shared modal alert panel: a title, a message, one or two buttons and an icon chosen by
 * Style, all held in static fields. ShowDialog first calls ActiveAlert, which finds the panel or
 * creates it from a prefab and caches its labels, and then calls SetAlertData to fill them. The
 * shown contents are recorded in showValue, which is used to skip repeat requests and to tell
 * whether a button callback opened a new dialog. A button click invokes the callback and then
 * Close, which fades and shrinks the panel before CloseAlert hides and resets it.
 */
using UnityEngine;
using System;
public class AlertDialog
{
	private static UILabel Msg = null;
	private static UILabel Title = null;
	
	private static UILabel BtSureLabel = null;
	private static UILabel BtCancelLabel = null;
	
	private static UISprite sprite = null;
	private static Transform alertTr = null;
	private static Transform rootAlertTr = null;
	private static Transform content =null;
	public static ShowValue showValue = new ShowValue(null, null, null, null, null);
	public static bool IsConfirm { get; set; }
	/// <summary>
	/// Returns the parent of the button label, or null until ActiveAlert has cached the labels;
	/// Unity's object test also gives null once the label has been destroyed.
	/// </summary>
	public static Transform ConfirmButton { get { return BtSureLabel ? BtSureLabel.transform.parent : null; } }
	public static Transform CancelButton { get { return BtCancelLabel ? BtCancelLabel.transform.parent : null; } }
	
	/// <summary>
	/// Cleared by ShowDialogNoClose so button clicks run the callback without closing; CloseAlert
	/// and Clear set it back to true.
	/// </summary>
	private static bool isNeedClose = true;

	#region public method

	/// <summary>
	/// 时间不关是否会生效 请慎用
	/// </summary>
	public static void ShowDialogNoClose(Control callback, object args, string title, string msg, string[] btnNames, Style style)
	{
		// isNeedClose is cleared even when ShowDialog returns early because the request matches
		// the dialog already recorded.
		ShowDialog(callback, args, title, msg, btnNames, style);
		isNeedClose = false;
	}

	/// <summary>
	/// 显示一个会弹窗
	/// </summary>
	/// <param name="callback">回调函数</param>
	/// <param name="args">参数</param>
	/// <param name="title">标题</param>
	/// <param name="msg">消息</param>
	/// <param name="btnNames">按钮的名字</param>
	/// <param name="style">信息框的样式</param>
	public static void ShowDialog(Control callback, object args, string title, string msg, string[] btnNames, Style style)
	{
		ShowValue showV = new ShowValue(callback, args, title, msg, btnNames);
		// CompareTo gives 0 only when callback, args, title, msg and button names all match the
		// recorded showValue, so an identical request does not restart the fade.
		if (showV.CompareTo(showValue) == 0)
		{
			return;
		}
		ActiveAlert(true);
		
		SetAlertData(callback, args, title, msg, btnNames, style);
		// Starts the panel fully transparent and fades it to alpha 1 over 0.2 seconds, with the
		// background sprite held at 0.7.
		alertTr.gameObject.GetComponent<UIPanel>().alpha = 0f;
		alertTr.Find("bg").gameObject.GetComponent<UISprite>().alpha = 0.7f;
		TweenAlpha.Begin(alertTr.gameObject, 0.2f, 1f);
		// Close shrinks Main's y scale to 0.01, so the scale is restored here and any leftover
		// TweenScale is disabled so it cannot shrink the reopened dialog.
		alertTr.Find("Main").localScale = new Vector3(1f, 1f, 1f);
		
		if(alertTr.Find("Main").gameObject.GetComponent<TweenScale>() != null)
		{
			alertTr.Find("Main").gameObject.GetComponent<TweenScale>().enabled = false;
		}
		
		// Removes the CloseAlert handler an earlier Close may have queued, so that pending
		// fade-out cannot hide the dialog that was just shown.
		alertTr.gameObject.GetComponent<TweenAlpha>().onFinished.Clear();
	}

	/// <summary>
	/// 设置提醒框信息
	/// </summary>
	/// <param name="msg">发送的信息</param>
	public static void setMsg(string msg)
	{
		if (null == alertTr || string.IsNullOrEmpty(msg))
		{
			return;
		}
		if (Msg != null)
		{
			if (null!=showValue)
			{
				// Keeps showValue in step with the label, so later duplicate checks compare
				// against the text actually shown.
				showValue.msg = msg;
			}
			Msg.text = msg;
		}
	}

	/// <summary>
	/// 设置标题
	/// </summary>
	/// <param name="title">标题</param>
	public static void setTitle(string title)
	{
		if (null == alertTr || string.IsNullOrEmpty(title) || null == rootAlertTr)
		{
			return;
		}
		// Returns here while the dialog is hidden.
		if (null != rootAlertTr && !rootAlertTr.gameObject.activeSelf)
		{
			return;
		}

		if (Title != null)
		{
			if (null != showValue)
			{
				showValue.title = title;
			}
			Title.text = title;
		}
	}

	/// <summary>
	/// Replaces only the recorded callback, and does so only while the dialog is active; the
	/// buttons then invoke the new callback.
	/// </summary>
	public static void setTitle(Control callback)
	{
		if (null == alertTr || null == rootAlertTr)
		{
			return;
		}
		
		if (null != rootAlertTr && !rootAlertTr.gameObject.activeSelf)
		{
			return;
		}
		
		if ( null != showValue )
		{
			showValue.callback = callback;
		}
	}

	/// <summary>
	/// 初始化对话框
	/// </summary>
	public static void InitAlert()
	{
		ActiveAlert(false);
	}

	/// <summary>
	/// 启动对话框
	/// </summary>
	public static void ActiveAlert(bool active)
	{
		// After the first successful lookup the transform is cached, so later calls only toggle it
		// and do not refresh the cached labels.
		if (null != alertTr)
		{
			alertTr.gameObject.SetActive(active);
			return;
		}

		alertTr = UIManager.GetUITransformForAnyRoot("/TopUIRoot/Camera/Stretch/StretchPanel/AlertDialog");
		if (null == alertTr)
		{
			string tmpName = UtilString.GetChildName("/TopUIRoot/Camera/Stretch/StretchPanel/AlertDialog");	
			// Creates the panel under the parent path when it is not in the scene; GetPrefabPath
			// maps a name "X" to "UI/Panels/AlertPanel/X".
			alertTr = UIManager.GetOrCreateUIForAnyParent(UtilString.GetParentPath("/TopUIRoot/Camera/Stretch/StretchPanel/AlertDialog"), 
			tmpName, GetPrefabPath(tmpName));
		}
		if (null != alertTr)
		{
			alertTr.gameObject.SetActive(active);
			alertTr.localScale = new Vector3(1f, 1f, 1f);
			rootAlertTr = alertTr;
			// Label, content and sprite references are looked up only here, when the panel is
			// first found, and Clear must null alertTr to force a new lookup.
			Msg = UIManager.GetUITransformForAnyRoot("/TopUIRoot/Camera/Stretch/StretchPanel/AlertDialog/Main/Content/Msg").GetComponent<UILabel>();
			Title = UIManager.GetUITransformForAnyRoot("/TopUIRoot/Camera/Stretch/StretchPanel/AlertDialog/Main/Content/Title").GetComponent<UILabel>();
			BtSureLabel = UIManager.GetUITransformForAnyRoot("/TopUIRoot/Camera/Stretch/StretchPanel/AlertDialog/Main/Content/BtSure/Label").GetComponent<UILabel>();
			BtCancelLabel = UIManager.GetUITransformForAnyRoot("/TopUIRoot/Camera/Stretch/StretchPanel/AlertDialog/Main/Content/BtCancel/Label").GetComponent<UILabel>();
			content = UIManager.GetUITransformForAnyRoot("/TopUIRoot/Camera/Stretch/StretchPanel/AlertDialog/Main/Content");
			sprite = UIManager.GetUITransformForAnyRoot ("/TopUIRoot/Camera/Stretch/StretchPanel/AlertDialog/Main/Sprite").GetComponent<UISprite> ();
		}
		else
		{
			UtilLog.LogError("加载资源找不到");
		}
	}

	#endregion
	#region private methos

	/// <summary>
	/// 设置框信息
	/// </summary>
	/// <param name="callback">回调函数</param>
	/// <param name="args">参数</param>
	/// <param name="title">标题</param>
	/// <param name="msg">消息</param>
	/// <param name="btnNames">按钮名字</param>
	/// <param name="style">框的样式</param>
	public static void SetAlertData(Control callback, object args, string title, string msg, string[] btnNames, Style style)
	{
		// Returns before showValue and the labels change, so the panel keeps whatever text it held
		// last.
		if (null == btnNames)
		{
			UtilLog.LogError("没有设置button的名字！");
			return;	
		}
		// Any array with two or more names counts as a confirm dialog; only lengths 1 and 2 change
		// the button layout below, so other lengths keep the last layout.
		IsConfirm = btnNames.Length > 1;
		showValue = new ShowValue(callback, args, title, msg, btnNames);

		Msg.text = msg;
		Title.text = title;

		//显示按钮的文字
		if (btnNames.Length == 1)
		{
			BtSureLabel.text = btnNames[0];
			BtSureLabel.transform.parent.gameObject.SetActive(true);
			// With one button the sure button moves to x 13.4 and cancel is hidden; with two
			// buttons it sits at x 73.5 beside cancel.
			BtSureLabel.transform.parent.localPosition = new Vector3( 13.4f  , BtSureLabel.transform.parent.localPosition.y, BtSureLabel.transform.parent.localPosition.z);
			BtCancelLabel.transform.parent.gameObject.SetActive(false);
		}
		else if (btnNames.Length == 2)
		{
			BtSureLabel.text = btnNames[0];
			BtCancelLabel.text = btnNames[1];
			BtSureLabel.transform.parent.localPosition = new Vector3(73.5f , BtSureLabel.transform.parent.localPosition.y, BtSureLabel.transform.parent.localPosition.z);
			BtSureLabel.transform.parent.gameObject.SetActive(true);
			BtCancelLabel.transform.parent.gameObject.SetActive(true);
		}

		// Each style sets a sprite by name and resizes it to its pixel size; Welcome, Pay and
		// BeAttack offset the content to x 62, while UnEnough and Error use 51.5.
		if (style == Style.Welcome) 
		{
			sprite.spriteName = "1";
			sprite.MakePixelPerfect ();
			content.localPosition = new Vector3(62f , 0f , 0f);
		} 
		else if (style == Style.UnEnough) 
		{
			sprite.spriteName = "4";
			sprite.MakePixelPerfect ();
			content.localPosition = new Vector3(51.5f, 0f , 0f);
		} 
		else if (style == Style.Pay) 
		{
			sprite.spriteName = "5";
			sprite.MakePixelPerfect ();
			content.localPosition = new Vector3(62f , 0f , 0f);
		} 
		else if (style == Style.Error) 
		{
			sprite.spriteName = "3";
			sprite.MakePixelPerfect ();
			content.localPosition = new Vector3(51.5f , 0f , 0f);	
		} 
		else if (style == Style.BeAttack) 
		{
			sprite.spriteName = "2";
			sprite.MakePixelPerfect ();
			content.localPosition = new Vector3(62f , 0f , 0f);	
		} 
	}
	
	public static void OnSureBtClick(UIEventSender evt)
	{
		// Holds the current showValue so that, if the callback calls ShowDialog and replaces it,
		// the reference check below skips Close and the new dialog stays open.
		ShowValue current = showValue;
		if (null != showValue.callback)
		{
			// Passes true for the sure button; OnCancelBtClick passes false with the same args.
			showValue.callback(true , showValue.args);
		}
		
		if (isNeedClose && current == showValue)
		{
			Close();
		}
	}
	
	public static void OnCancelBtClick(UIEventSender evt)
	{
		ShowValue current = showValue;
		if (null != showValue.callback)
		{
			showValue.callback(false, showValue.args);
		}

		if (isNeedClose && current == showValue)
		{
			Close();
		}
	}

	public static void Close()
	{
		if (null == alertTr)
		{
			return;
		}
		alertTr.gameObject.GetComponent<TweenAlpha>().onFinished.Clear();
		// Fades to alpha 0 over 0.1 seconds while Main shrinks vertically; CloseAlert runs when
		// the fade finishes, not at once.
		TweenAlpha.Begin(alertTr.gameObject, 0.1f, 0f).onFinished.Add(new EventDelegate(CloseAlert));
		TweenScale.Begin(alertTr.Find("Main").gameObject, 0.1f, new Vector3(1, 0.01f, 1));
	}
	
	private static void CloseAlert()
	{
		ActiveAlert(false);
		// Resetting showValue lets the same dialog be shown again, which the duplicate check in
		// ShowDialog would otherwise block.
		showValue = new ShowValue(null, null, string.Empty, string.Empty, null);
		Title.text = string.Empty;
		Msg.text = string.Empty;
		isNeedClose = true;
	}

	/// <summary>
	/// Destroys the panel and drops the cached label and transform references, so the next
	/// ActiveAlert finds the panel or creates it again.
	/// </summary>
	public static void Clear()
	{
		if (null != rootAlertTr)
		{
			GameObject.Destroy(rootAlertTr.gameObject);
		}

		Msg = null;
		Title = null;

		BtSureLabel = null;
		BtCancelLabel = null;

		alertTr = null;
		rootAlertTr = null;

		showValue = new ShowValue(null, null, string.Empty, string.Empty, null);
		isNeedClose = true;
	}

	#endregion
	#region get and return 
	public static bool isShowing(ShowValue showV)
	{
		// True when every field of the given value matches the current one; after a close,
		// showValue holds null callback, args and buttons with empty title and message.
		return showValue.CompareTo(showV) == 0;
	}

	public static string GetPrefabPath(string panelName)
	{
		return string.Format("UI/Panels/AlertPanel/{0}", panelName);
	}
	#endregion
	/// <summary>
	/// isSure is true for the sure button and false for cancel; args is the object given to
	/// ShowDialog.
	/// </summary>
	public delegate void Control(bool isSure, object args);

	public static void Warning(string title, string msg)
	{
		// Shows a single "确定" button in Error style with no callback, so a click only closes the
		// dialog.
		AlertDialog.ShowDialog(null, null, title, msg, new string[]{"确定"}, AlertDialog.Style.Error);
	}

	public enum Style
	{
		Welcome = 0,
		UnEnough = 1,
		Pay = 2,
		Error = 3,
		BeAttack = 4,
	}

	public class ShowValue : IComparable<ShowValue>
	{
		public Control callback;
		public object args;
		public string[] btnNames;
		public string title;
		public string msg;

		public ShowValue(Control mcallback, object margs, string mtitle, string mmsg, string[] mbtnNames)
		{
			callback = mcallback;
			args = margs;
			title = mtitle;
			msg = mmsg;
			btnNames = mbtnNames;
		}
		
		/// <summary>
		/// Serves as an equality test rather than an ordering: it returns only 0 or 1. Callbacks
		/// are compared with the delegate operator, args by reference, and title and msg by string
		/// value.
		/// </summary>
		public int CompareTo(ShowValue other)
		{
			if (other == null)
			{
				return 1;
			}
			if (other.callback != this.callback)
			{
				return 1;
			}
			if (other.args != this.args)
			{
				return 1;
			}
			if (other.title != this.title)
			{
				return 1;
			}
			if (other.msg != this.msg)
			{
				return 1;
			}
			if (!UtilString.CompareStrs(other.btnNames, this.btnNames))
			{
				return 1;
			}
			return 0;
		}
	}	
}
