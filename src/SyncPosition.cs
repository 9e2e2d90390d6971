/*
 * Copies Target's local position onto this object every frame; Target must be set.
 */
using UnityEngine;

public class SyncPosition : MonoBehaviour {
	public GameObject Target;
	
	void Update () {
		transform.localPosition = Target.transform.localPosition;
	}
}
