/*
 * Holds ad hoc experiments: loops that time float and int multiplication and tag lookups against
 * real time and log the result, plus alert-dialog and two-finger gesture handlers.
 */
using UnityEngine;
using System.Collections.Generic;

class Test : MonoBehaviour
{
    void TestFloat()
    {
        float a = 1.111f;
        float b = 1.111f;
        float c = 0;
        float beforeTime = Time.realtimeSinceStartup;
        // Ten million squarings of b, timed with real time since startup so the figure is not
        // affected by time scaling.
        for( int i = 0; i < 10000000; ++i )
        {
            b *= b;
        }
        float afterTime = Time.realtimeSinceStartup;
        UtilLog.LogNormal( "Float * time:" + (afterTime - beforeTime) );

        int d = 3333;
        int e = 3323;
        int f = 0;
        beforeTime = Time.realtimeSinceStartup;
        for( int i = 0; i < 10000000; ++i )
        {
            e *= e;
        }
        afterTime = Time.realtimeSinceStartup;
        UtilLog.LogNormal( "Int * time:" + (afterTime - beforeTime) );
    }

    Dictionary<string, string> d = new Dictionary<string, string>();

    string prefabPath = string.Empty;

    void TestFindObjs()
    {
        GameObject[] hh = GameObject.FindGameObjectsWithTag( "Player" );
        List<GameObject> normalList = new List<GameObject>(hh);
        float bTime = Time.realtimeSinceStartup;
        for (int i = 0; i < 10000; ++i)
        {
            GameObject.FindGameObjectsWithTag( "Player" );
        }
        float eTime = Time.realtimeSinceStartup;
        UtilLog.LogNormal( "TestFindObjs time:" + (eTime - bTime) );

        bTime = Time.realtimeSinceStartup;
        // An empty loop of the same count, so the second log shows loop overhead alone for
        // comparison with the tag lookups.
        for (int i = 0; i < 10000; ++i)
        {
        }
        eTime = Time.realtimeSinceStartup;
        UtilLog.LogNormal( "TestFindObjs time:" + (eTime - bTime));
    }
	// Use this for initialization
	void Awake () {}
	
	// Update is called once per frame
	void Update () {
        if (Input.GetMouseButton( 1 ))
        {
		}
		
	}
	
	/// <summary>
	/// Is handed to the dialog as its own callback and opens another dialog with the button BBB,
	/// again passing itself as callback.
	/// </summary>
	void ShowAlert( bool ok ,object args)
	{
		AlertDialog.ShowDialog( ShowAlert, null, "abc", "bcd:" + Time.deltaTime, new string[] { "BBB" }, AlertDialog.Style.BeAttack );
	}
	
	void TestAlert () {
		AlertDialog.ShowDialog( ShowAlert, null, "abc", "bcd:" + Time.deltaTime, new string[] { "AAA" } ,AlertDialog.Style.BeAttack);
	}

	void  OnEnable()
	{
		// Registers the handlers each time the component is enabled.
		FingerManager.RegisterEvent( FingerManager.GestureType.TwoFingersDown, 1, OnTwoFingersDown );
		FingerManager.RegisterEvent( FingerManager.GestureType.TwoFingersUp, 1, OnTwoFingersUp );
	}

	bool OnTwoFingersDown( object param )
	{
		// Expects a List<object> whose fifth entry is a boxed float; any other payload shape
		// throws on the cast or the index.
		List<object> par = (List<object>)param;
		float val = (float)par[4];
		UtilLog.LogNormal( "ON TWO FINGERS DOWN"+ val );
		return true;
	}

	bool OnTwoFingersUp( object param )
	{
		List<object> par = (List<object>)param;
		float val = (float)par[4];
		UtilLog.LogNormal( "ON TWO FINGERS UP"+val );
		return true;
	}
}
