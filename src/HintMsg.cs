/*
 * Shows short-lived hint labels stacked in a shared panel. ShowMsg creates the panel if needed,
 * spawns a label with a HintText component, appends it to a static list and repositions the stack.
 * Each HintText calls OnTextDie when its lifetime runs out, which removes the label and closes the
 * gap. The list order, oldest first, sets each label's vertical position.
 */
using UnityEngine;
using System.Collections.Generic;

public class HintMsg
{
	
	public const string HINT_PANEL_PREFAB_PATH = "UI/Panels/HintPanel";	
	public const string HINT_LABEL_PREFAB_PATH  = "UI/HintMsg/HintLabel";	
	public const string HINT_PANEL_NAME = "HintPanel";


	public const string HINT_PANEL_PATH = "/UIRoot/Camera/Stretch/StretchPanel/HintPanel";
	
	/// <summary>
	/// Because the cap is checked after adding, at most four labels remain: adding a fifth drops
	/// the oldest.
	/// </summary>
	public const int MAX_TEXT_CNT = 5;
	
	// 每个Label之间间距为 20
	

	private static HintMsg mInstance;

	private static List<HintText> textList = new List<HintText>();

	public HintMsg()
	{

	}
	
	
	private static void RefreshPos()
	{
		// The first (oldest) label sits at y=160, and each later one is 20 lower: 160, 140, 120,
		// 100.
		int top = 160;
		int offset = 20;
		int index = 0;
		foreach(HintText ht in textList)
		{
			ht.SetTextPos(0, top - offset * index);
			++index;
		}
	}
	
	public static void OnTextDie(HintText ht)
	{
		// Called by the label itself on expiry, so the remaining labels move up to fill the freed
		// slot.
		textList.Remove(ht);
		GameObject.Destroy(ht.gameObject);
		
		RefreshPos();
	}
	
	public  static void ShowMsg(string msg)
	{
		UIManager.GetOrCreateUI("/UIRoot/Camera/Stretch/StretchPanel", HINT_PANEL_NAME, HINT_PANEL_PREFAB_PATH);
		Transform tip = UIManager.InstantiateToParent(HINT_LABEL_PREFAB_PATH, HINT_PANEL_PATH, "HintText");


		HintText ht = tip.gameObject.AddComponent<HintText>();
	
		ht.SetText(msg);
		textList.Add(ht);
		
		if(textList.Count >= MAX_TEXT_CNT)
		{
			HintText ht2 = textList[0];
			textList.RemoveAt(0);
			GameObject.Destroy(ht2.gameObject);
		}
		
		RefreshPos();
	}
	
	public static void Clear()
	{
		if(textList == null) { return; }
		int index = textList.Count;
		foreach(HintText go in textList)
		{
			GameObject.Destroy( go.gameObject);
		}
		
		// Labels destroyed here never reach OnTextDie, so the list is emptied directly.
		textList.Clear();
	}

    //red
    public static void ShowRedMsg(string msg)
    {
        // The colour is applied by wrapping the text through UtilString before the normal ShowMsg
        // path.
        string newMsg = UtilString.FormatRed(msg);
        ShowMsg(newMsg);
    }

    //green
    public static void ShowGreenMsg(string msg)
    {
        string newMsg = UtilString.FormatGreen(msg);
        ShowMsg(newMsg);
    }

    public static void ShowBlueMsg(string msg)
    {
        string newMsg = UtilString.FormatBlue(msg);
        ShowMsg(newMsg);
    }
}
