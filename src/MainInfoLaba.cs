/*
 * Scrolls queued text messages right to left across a banner. AddMessage queues a message and,
 * when idle, fades the background in. NGUI tween callbacks, named by string, then chain
 * OnScollStart (scroll the label past endpos), OnWaitEnd (next message or fade out) and OnEnd
 * (restart if messages arrived during the fade, else deactivate the Laba object). inrunning marks
 * an active cycle and infading the fade-out, and both decide where new messages go.
 */
using UnityEngine;
using System.Collections.Generic;

public class MainInfoLaba : MonoBehaviour
{
	
	private UISprite				bg;
	private UILabel					label;
	private bool					inrunning = false;
	private bool					infading = false;
	private List<string>			labalist = new List<string>();
	/// <summary>
	/// Label scroll path in local units; the label starts at startpos and finishes one label width
	/// left of endpos.
	/// </summary>
	private Vector3					startpos = new Vector3(378.3f, 0f, 0f);
	private Vector3					endpos = new Vector3(-372.6f, 0f, 0f);
	/// <summary>
	/// Scroll speed in local units per second; tween durations are distance divided by this.
	/// </summary>
	private float					speed = 35f;
	
	public void				AddMessage(string msg)
	{
		labalist.Add(msg);
		if(inrunning == false)
		{
			if(bg == null)
				bg = gameObject.transform.Find("LabaScrollParent/Content").gameObject.GetComponent<UISprite>();		
			if(label == null) 
			{
				label = gameObject.transform.Find("LabaScrollParent/Content/Label").gameObject.GetComponent<UILabel>();		
				if(!Application.isEditor)
				{
					// Outside the editor both ends move up 8 units; the null check on label limits
					// this to once, whether here or in Awake.
					startpos.y += 8f;
					endpos.y += 8f;
				}
			}
				
			label.transform.localPosition = startpos;
			label.alpha = 1f;	
			label.text = labalist[0];
			labalist.RemoveAt(0);
			
			TweenAlpha tweenalpha = TweenAlpha.Begin(bg.gameObject, 0.2f, 1f);
			tweenalpha.eventReceiver = gameObject;
			// Renaming OnScollStart, OnWaitEnd or OnEnd breaks the chain, since the tweens call
			// them by these strings.
			tweenalpha.callWhenFinished = "OnScollStart";
			
			inrunning = true;
		}
	}
	
	private void			OnScollStart()
	{
		Vector3 vecEnd = endpos - new Vector3(label.width, 0f, 0f);
		// The duration covers the label's whole width passing endpos, e.g. x 378.3, endpos -372.6,
		// width 200: (378.3 + 372.6 + 200) / 35 ≈ 27.2 s.
		float time = (label.transform.localPosition.x - endpos.x + label.width) / speed;


		TweenPosition tweenpos = TweenPosition.Begin(label.gameObject, time, vecEnd);
		tweenpos.eventReceiver = gameObject;
		tweenpos.callWhenFinished = "OnWaitEnd";
	}
	
	private void			OnWaitEnd()
	{
		if(labalist.Count > 0)
		{
			label.transform.localPosition = startpos;
			label.alpha = 1f;
			label.text = labalist[0];
			labalist.RemoveAt(0);
			OnScollStart();
			
		}	
		else
		{
			// Set before the fade tweens start, so Update stops appending from this frame on.
			infading = true;
			TweenAlpha.Begin(bg.gameObject, 0.2f, 0f);
			TweenAlpha tweenalpha = TweenAlpha.Begin(label.gameObject, 0.2f, 0f);
			tweenalpha.eventReceiver = gameObject;
			tweenalpha.callWhenFinished = "OnEnd";
		}
	}
			
	private void			OnEnd()
	{
		infading = false;
		if(labalist.Count > 0)
		{
			inrunning = true;
			label.transform.localPosition = startpos;
			label.alpha = 1f;
			label.text = labalist[0];
			labalist.RemoveAt(0);
			
			TweenAlpha tweenalpha = TweenAlpha.Begin(label.gameObject, 0.2f, 1f);
			tweenalpha.eventReceiver = gameObject;
			tweenalpha.callWhenFinished = "OnScollStart";
			
		}
		else
		{
			// With inrunning cleared, the next AddMessage starts a fresh cycle with a fade-in.
			GameObject gob = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/InfoPanel/Laba").gameObject;
			gob.SetActive(false);
			inrunning = false;
		}
	}
	
	private void			Awake()
	{
		if(bg == null)
			bg = gameObject.transform.Find("LabaScrollParent/Content").gameObject.GetComponent<UISprite>();		
		if(label == null) 
		{
			label = gameObject.transform.Find("LabaScrollParent/Content/Label").gameObject.GetComponent<UILabel>();		
			
			if(!Application.isEditor)
			{
				startpos.y += 8f;
				endpos.y += 8f;
			}
		}
		
	}	
	
	void Start ()
	{
	}
	
	void Update ()
	{
		// Queued messages are appended to the running label, not waited for, and the scroll tween
		// is restarted so it covers the longer text; during the fade-out, OnEnd shows them instead.
		if(inrunning && !infading && labalist.Count > 0)
		{
			// x is the gap between the label's right edge and startpos; a gap of 250 pads (int)(25
			// + 1) = 26 spaces, so the spacing grows with the gap, while a gap of up to 100 pads
			// 10.
			float x = startpos.x - label.transform.localPosition.x - label.width;
			string emptystr = string.Empty;
			if((x)>100f)
			{
				for(int i=(int)((x*1.0/10)+1);i>0;--i)
				{
					emptystr += " ";
				}
				label.text += emptystr;
			}
			else
			{
				for(int i=10;i>0;--i)
				{
					emptystr += " ";
				}
				label.text += emptystr;
				
			}
			label.text += labalist[0];
			labalist.RemoveAt(0);
			
			Vector3 vecEnd = endpos - new Vector3(label.width, 0f, 0f);
			float time = (label.transform.localPosition.x - endpos.x + label.width) / speed;
			
			
			TweenPosition tweenpos = TweenPosition.Begin(label.gameObject, time, vecEnd);
			tweenpos.eventReceiver = gameObject;
			tweenpos.callWhenFinished = "OnWaitEnd";
		}
		
	}
}
