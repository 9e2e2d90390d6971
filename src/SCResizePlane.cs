using UnityEngine;

/// <summary>
/// Holds no behaviour; Start only sets a local value.
/// </summary>
public class SCResizePlane : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
		Vector2 abc = new Vector2(100,-100);
	
		
	}
	
	// Update is called once per frame
	void Update ()
	{

	
	}
}
