/*
 * Grows a beam along its local z toward a target by scaling, calling HitTargetCallBack on each
 * fixed step once the length reaches the distance measured in Init.
 */
using UnityEngine;

public class Laser : MonoBehaviour {
	
	
	private float speed = 50f;
	private float length = 1f;
	
	private float dist;
	
	private Transform targetT;
	public delegate void OnHitTarget(Transform target);
	public OnHitTarget HitTargetCallBack;
	
	public void Init(Transform targetT, float speed = 50f){
		if(transform == null){
			return;
		}
		this.speed = speed;
		Vector3 vec = targetT.position;
		dist = (vec - transform.position).magnitude;
		this.targetT = targetT;
		transform.LookAt(vec);
	}
	
	public void FixedUpdate()
	{
		if(HitTargetCallBack == null || targetT == null){
			Destroy(this.gameObject);
			return;
		}
		// At speed 50 and a 0.02 step the length gains 1 per step, so a dist of 10 is reached
		// after 9 steps.
		this.length += this.speed * Time.fixedDeltaTime;
		
		Vector3 scale = transform.localScale;
		transform.localScale = new Vector3(scale.x, scale.y, this.length);

		
		if(this.length >= this.dist){
			HitTargetCallBack(this.targetT);
		}
	}

}
