/*
 * Slides its GameObject between a start offset and the local position it had at Awake, using an
 * NGUI TweenPosition. AccountInformation sets duration and easing on each instance before calling
 * Show.
 */
using UnityEngine;
using System.Collections;

public class FightChooseEffect : MonoBehaviour {
    private GameObject obj;
    public float duration = 1f;
    public float showdelay;
    public float hidedelay;
    public Vector3 from = Vector3.zero;
    /// <summary>
    /// Both positions are captured in Awake, so changing from afterwards has no effect. _to is the
    /// position the object had when Awake ran.
    /// </summary>
    private Vector3 _to = Vector3.zero;
    private Vector3 _from = Vector3.zero;
    public UITweener.Method mMethod = UITweener.Method.EaseInOut;
	// Use this for initialization
	void Awake () 
    {
        obj = gameObject;
        if(obj)
        {
            _to = obj.transform.localPosition;
            _from = from;
        }
        
	}
	void Start () {
	
	}
	public void Show( bool show )
    {
        if(show)
        {
            obj.transform.localPosition = _from;
            TweenPosition.Begin(obj, duration,_to).method = mMethod;
        }
        else
        {
            obj.transform.localPosition = _to;
            TweenPosition.Begin(obj, duration, _from).method = mMethod;
        }
    }
    public void DelayShow( bool show)
    {
        StartCoroutine(_DelayShow( show));
    }
    /// <summary>
    /// The start position is applied before the wait, so the object sits there during the delay.
    /// Show then sets it again and starts the tween.
    /// </summary>
    IEnumerator _DelayShow(bool show)
    {
        if (show)
        {
            obj.transform.localPosition = _from;
            yield return new WaitForSeconds(showdelay);
        }
        else
        {
            obj.transform.localPosition = _to;
            yield return new WaitForSeconds(hidedelay);
        }
        Show(show);
    }
}
