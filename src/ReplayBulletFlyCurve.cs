/*
 * Moves a homing bullet. Init aims the first velocity above the target at a fixed slope. Each
 * Update then steps along that velocity and blends it 20% toward direct pursuit at maxSpeed, so
 * the path arcs and then curves in. Within hitRadius it destroys itself and calls
 * HitTargetCallBack.
 */
using UnityEngine;

public class ReplayBulletFlyCurve : MonoBehaviour {
	public delegate void OnHitTarget( Transform target);
	private float speed;
	private float minSpeed;
	private float maxSpeed;
	private Transform target;
	private Vector3 speedVector;
	public OnHitTarget HitTargetCallBack;
	private float hitRadius = 0.5f;
	
	
	private void InitSpeedVector()
	{
		speedVector = target.position - transform.position;
		speedVector.y = 0;
		Vector2 temp = new Vector2(speedVector.x, speedVector.z);
		// The vertical part is the horizontal distance divided by 1.6; a target 8 units away gives
		// y = 5, so the bullet launches rising at about 32 degrees.
		speedVector.y = temp.magnitude*1/1.6f;
		speedVector = speedVector.normalized * speed;
	}

	public void Init(Transform t, float s)
	{
		if(transform == null)
		{
			return;
		}
		speed = s;
		maxSpeed = speed * 1.2f;
		minSpeed = speed *0.7f;
		target = t;
		InitSpeedVector();
		gameObject.transform.LookAt(gameObject.transform.position + speedVector);
	}
	
	private void Steer()
	{		
		Vector3 targetVelocity = (target.position - transform.position).normalized * maxSpeed;
		// After each frame's step, a fifth of the gap between the current and pursuit velocity is
		// closed.
		speedVector = speedVector + (targetVelocity - speedVector) * 0.2f;
		gameObject.transform.LookAt(gameObject.transform.position + speedVector);
	}
	
	public void Update () {
		if(target == null || HitTargetCallBack == null)
		{
			Destroy(gameObject);
			return;
		}

		if ((target.position - transform.position).magnitude <= hitRadius)
		{
			Destroy(gameObject);
			HitTargetCallBack(target);
			return;
		}
		transform.position = transform.position + speedVector * Time.deltaTime;
		Steer();
	}
}
