/*
 * Flies a homing projectile at a target and calls HitTargetCallBack on arrival. Init picks an
 * upward-tilted launch velocity; each FixedUpdate moves by it, then Steer bends it toward the
 * target.
 */
using UnityEngine;

public class BulletFlyCurve : MonoBehaviour {
	
	private float speed;
	private float minSpeed;
	private float maxSpeed;
	
	private float hitRadius = 0.5f;
	public delegate void OnHitTarget(Transform target);
	public OnHitTarget HitTargetCallBack;
	
	private Transform targetT;
	private Vector3 speedVector;
	
	private void InitSpeedVector(){
		speedVector = targetT.position - transform.position;

		speedVector.y = 0f;


		Vector2 rangeVector = new Vector2(speedVector.x, speedVector.z);
		// Pitch is horizontal range over 1.6: a target 16 units away horizontally gives y = 10
		// before the vector is rescaled to speed.
		speedVector.y = rangeVector.magnitude * 1f / 1.6f;

		speedVector = speedVector.normalized * speed;
	}
	
	public void Init (Transform targetT, float speed){
		if(transform == null){
			return;
		}
		this.speed = speed;
		maxSpeed = speed * 1.2f;
		minSpeed = speed * 0.7f;
		this.targetT = targetT;
		InitSpeedVector();
		transform.LookAt(transform.position + speedVector);
	}
	
	private void Steer(){
		Vector3 acceleration = ((targetT.position - transform.position).normalized * maxSpeed);
		// Blends 20% toward a target-pointing vector of length maxSpeed: (0,0,10) pulled toward
		// (12,0,0) becomes (2.4,0,8).
		speedVector += (acceleration - speedVector) * 0.2f;
		transform.LookAt(transform.position + speedVector);
	}
	
	public void FixedUpdate(){
		if(targetT == null || HitTargetCallBack == null){
			Destroy(gameObject);
			return;
		}
		if ((targetT.position - transform.position).magnitude <= hitRadius){
			
			Destroy(gameObject);
			HitTargetCallBack(targetT);
			return;
		}
		transform.position += speedVector * Time.fixedDeltaTime;
		Steer();
	}
}
