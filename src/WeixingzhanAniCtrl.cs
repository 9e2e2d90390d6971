using UnityEngine;

public class WeixingzhanAniCtrl : MonoBehaviour {
    public Transform[] unActiveList;
	// Use this for initialization
	void Start () {
        // Objects in the list are shown for world buildings and hidden for copies on a "UI" layer.
        foreach(var t in unActiveList){
           t.gameObject.SetActive(!LayerMask.LayerToName(gameObject.layer).StartsWith("UI"));
        }
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
