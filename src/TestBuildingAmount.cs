/*
 * Each frame while enabled, logs the current building count against the user's total as
 * current/total.
 */
using System;
using ConfigDef;
using UnityEngine;
using Object = UnityEngine.Object;

public class TestBuildingAmount : MonoBehaviour
{
    void Update()
    {
        Debug.LogWarning(string.Format("{0}/{1}", CityBuildingCtrl.GetCurrentBuildingAmount(),
            UserData.GetTotalBuildingAmount()));
    }
}
