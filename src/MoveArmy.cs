/*
 * Moves the selected army to a tapped ground point while this module is enabled, and shows a
 * yellow tap effect there. The tap is declined when the UI is touched or no attack-side soldier is
 * selected. Init and Clear add and remove the module through Main.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MoveArmy : MonoBehaviour
{
    void OnEnable()
    {
        FingerManager.RegisterEvent(FingerManager.GestureType.Tap, 2000, OnTapMoveArmy);
    }

    void OnDisable()
    {
        FingerManager.UnregisterEvent(FingerManager.GestureType.Tap, 2000);
    }

    bool OnTapMoveArmy(System.Object param)
    {
        if (UIManager.IsUITouched())
        {
            return false;
        }

        if (!SelectArmy.HaveSelectedSoldier())
        {
            return false;
        }

        List<System.Object> args = (List<System.Object>)param;

        // args[1] holds the tap's screen position.
        Vector2 tapPos = (Vector2)args[1];
        SelectArmy.MoveSoldiersToScreenPos(tapPos);
        TapEffect.ShowTapEffect(tapPos, Color.yellow);
        return true;
    }

    static MoveArmy mInstance;

    void Awake()
    {
        mInstance = this;
    }

    public static void Init()
    {
        if (mInstance == null)
        {
            Main.AddModule(typeof(MoveArmy), "MoveArmy");
        }
    }
    public static void Clear()
    {
        if (mInstance != null)
        {
            Main.DelModule(mInstance);
        }
    }
}
