/*
 * Places a spawn point at a random spot inside a rectangle. After a delay, it repeatedly asks
 * FightCtrl's fight logic to deploy soldiers of a given type there, and destroys itself when its
 * last deploy run ends.
 */
using UnityEngine;
using System.Collections;

public class DeploySoldierPoint : MonoBehaviour {
	public Vector4 pos4 = new Vector4(0,0,0,0);
	Vector2 pos = new Vector2(0,0);

	float firstDelay;
	float jiangeDelay;
	int times;
	string type = string.Empty;
	int deployed;

	public void SetPostion(Vector4 _pos){
		pos4 = _pos;
		// x..z bounds the local x and y..w bounds the local z; pos is fixed here and reused by
		// every deploy.
		pos = new Vector2(Random.Range(pos4.x, pos4.z), Random.Range(pos4.y, pos4.w));
		transform.localPosition = new Vector3(pos.x, 0 , pos.y);
	}

	public Vector4 GetPostion(){
		return pos4;
	}

	public void StartDeploy(float _firstDelay, float _jiangeDelay, int _times, string _type){
		firstDelay = _firstDelay;
		jiangeDelay = _jiangeDelay;
		times = _times;
		type = _type;
		StartCoroutine("_StartDeploy");
	}

	public void StopAll(){
		StopAllCoroutines();
	}

    IEnumerator _StartDeploy()
    {
		// Counts running deploy coroutines so only the last to finish destroys the point; copying
		// the fields before the first yield keeps a later StartDeploy call from changing this run.
		deployed += 1;
		float _firstDelay = firstDelay;
		float _jiangeDelay = jiangeDelay;
		int _times = times;
		string _type = type;
		yield return new WaitForSeconds(_firstDelay);
		// Runs _times + 1 times, e.g. 3 gives 4 deploys, and ends early once FightCtrl.instance is
		// gone.
		for(int i = 0; i <= _times; i++){
			if(!FightCtrl.instance) break;
			FightCtrl.instance.fightLogic.DeploySoldier(_type, pos);
			yield return new WaitForSeconds(_jiangeDelay);
		}
		deployed -= 1;
		if(deployed == 0) Destroy(gameObject);
    }
}
