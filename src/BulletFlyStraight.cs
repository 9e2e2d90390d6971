/*
 * Moves a projectile straight at the target's current position at constant speed each fixed step,
 * calling HitTargetCallBack and destroying itself on arrival, or destroying itself when the target
 * or callback is missing.
 */
using UnityEngine;

public class BulletFlyStraight : MonoBehaviour {
	private Transform targetT;
	
	private Vector3 direction;
	
	private float speed;
	
	private float hitRadius = 0.5f;
	private float hitRadiusSqr = 0.25f;
	
	public delegate void OnHitTarget(Transform target);
	public OnHitTarget HitTargetCallBack;
	
	public void Init(Transform targetT, float speed){
		if(transform == null){
			return;
		}
		this.speed = speed;
		this.targetT = targetT;
		transform.LookAt(targetT.position);
	}
	
	public void FixedUpdate(){
		if(HitTargetCallBack == null || targetT == null){
			Destroy(gameObject);
			return;
		}
		
		direction = targetT.position - transform.position;
		Vector3 vec = targetT.position - transform.position;
		float moveDelta = speed * Time.fixedDeltaTime;		
		
		// The step-length test stops overshoot: at speed 50 and a 0.02 step it hits from 0.9
		// units, beyond hitRadius.
		if(vec.magnitude <= hitRadius || vec.magnitude < speed * Time.fixedDeltaTime){
		
			Destroy(gameObject);
			HitTargetCallBack(targetT);
			return;
		}
		transform.position += direction.normalized * moveDelta;

	}
}
