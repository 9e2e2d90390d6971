using UnityEngine;

public class ReplayBulletFlyStraight : MonoBehaviour {
	public delegate void OnHitTarget( Transform target);
	private Transform target;
	private Vector3 direction;
	private float speed;
	public OnHitTarget HitTargetCallBack;
	private float hitRadius = 0.5f;

	public void Init(Transform t, float s)
	{
		if(transform == null)
		{
			return;
		}
		
		speed = s;
		target = t;
		transform.LookAt(target.position);
	}
	
	// Update is called once per frame
	public void Update () {
		//玩家死亡执行
		if(HitTargetCallBack == null || target == null)
		{
			Destroy(gameObject);
			return;
		}
		direction = target.position - transform.position;
		Vector3 player2Dir =target.position - transform.position;
		float moveLength = this.speed * Time.deltaTime;
		// Also counts as a hit when the target is within this frame's step, so a fast bullet
		// cannot skip past.
		if(player2Dir.magnitude <= hitRadius || player2Dir.magnitude <= moveLength)
		{
			Destroy(gameObject);
			HitTargetCallBack(target);
			return;
		}
		transform.position = transform.position + direction.normalized * moveLength;
	}
}
