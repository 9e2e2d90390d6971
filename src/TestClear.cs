/*
 * Click handler that switches scenes by flags: isInit wins over isDelete, and with neither set it
 * goes to the fight scene.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

public class TestClear : MonoBehaviour
{
    public bool isDelete = false;
    public bool isInit = false;

    void OnClick()
    {
        if (isInit)
        {
            Main.InitSceneMain();
        }
        else if (isDelete)
        {
            Main.ReturnToLogin();
        }
        else
        {
            Main.InitSceneFight();
        }
    }
}
