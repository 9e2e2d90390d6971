/*
 * Grows a beam by stretching its local z scale, starting from 1, by speed each second, and calls
 * HitTargetCallBack once the beam reaches the target distance measured at Init.
 */
using UnityEngine;

public class ReplayLaser : MonoBehaviour {

	public delegate void OnHitTarget( Transform target);
	
	private float dist;
	private Transform target;
	private float speed = 50;
	private float length = 1f;
	public OnHitTarget HitTargetCallBack;
	
	public void Init(Transform t, float s = 50)
	{
		if(transform == null)
		{
			return;
		}

		speed = s;
		Vector3 pos = t.position;
		Vector3 distTemp = pos -transform.position;
		dist = distTemp.magnitude;
		target = t;
		transform.LookAt(pos);
	}
	
	
	// Update is called once per frame
	public void Update () {
		if(HitTargetCallBack == null || target == null)
		{
			Destroy(gameObject);
			return;
		}

		
		length += speed * Time.deltaTime;
		Vector3 l = gameObject.transform.localScale;
		gameObject.transform.localScale = new Vector3(l.x, l.y,length);
		if(length >= dist)
		{
			// The object isn't destroyed here, so this fires every frame until the handler
			// destroys it; a target that moves after Init doesn't change when the hit fires.
			HitTargetCallBack(target);
		}
	}
}
