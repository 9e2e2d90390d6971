/*
 * Space starts a replay of ReplayManager.vid, but only once a CityBuildingCtrl instance exists and
 * the stored id is non-empty.
 */
using UnityEngine;

public class TestFight : MonoBehaviour
{
    // Use this for initialization

    public void Start()
    { 
    }

    public void StartFight()
    {
        
    }

    // Update is called once per frame
    public void Update()
    {
        if (Input.GetKeyUp("space"))
        {
            if (CityBuildingCtrl.Instance == null)
            {
                return;
            }

            if (string.IsNullOrEmpty(ReplayManager.vid))
            {
                return;
            }

            ReplayManager.StartReplay(ReplayManager.vid);
        }

        if (Input.GetKeyUp("tab"))
        {
        }
    }
}
