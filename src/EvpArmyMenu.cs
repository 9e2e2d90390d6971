/*
 * Shows and hides a four-button command panel for the selected soldiers, and sets the same command
 * state on every selected soldier when a button is pressed. Open builds the panel on first use and
 * reuses it after that. Close and the button handlers share that cached transform and the isopen
 * flag, so Close does nothing before the first Open.
 */
using UnityEngine;
using System.Collections.Generic;

public class EvpArmyMenu : MonoBehaviour
{
    private static Transform menuTransform;
    private static Vector3 tweenFromPos = new Vector3(0, -250, 0);
    private static Vector3 tweenToPos = new Vector3(0, 0, 0);
    private static float tweenDuation = 0.2f;

    /// <summary>
    /// Close uses this flag to choose between hiding the panel outright and reversing the button
    /// effects.
    /// </summary>
    private static bool isopen = false;
    public static void Open()
    {
        if (menuTransform == null)
        {
            menuTransform = UIManager.GetOrCreateUI("/UIRoot/Camera/Stretch/StretchPanel",
                "EvpArmyMenu", "UI/Panels/ArmyMenu");
        }

        menuTransform.gameObject.SetActive(true);
        menuTransform.localPosition = tweenToPos;
        // Each button gets a delay 0.05 longer than the last, plus its index, so Btn1 starts at
        // 0.05 and Btn4 at 0.20.
        menuTransform.Find("Btn1").gameObject.GetComponent<ArmyButton>().PlayEffect(0.05f,1);
        menuTransform.Find("Btn2").gameObject.GetComponent<ArmyButton>().PlayEffect(0.10f,2);
        menuTransform.Find("Btn3").gameObject.GetComponent<ArmyButton>().PlayEffect(0.15f,3);
        menuTransform.Find("Btn4").gameObject.GetComponent<ArmyButton>().PlayEffect(0.20f,4);
        isopen = true;

    }

    public static void Close()
    {
        if (menuTransform == null)
        {
            return;
        }

        // When the panel is already closed, it is hidden at once instead of reversing the effects.
        if(!isopen)
        {
            menuTransform.gameObject.SetActive(false);
            return;
        }


        // The flag is cleared first, so a second Close call takes the plain hide path.
        isopen = false;
        menuTransform.Find("Btn1").gameObject.GetComponent<ArmyButton>().DePlayEffect();
        menuTransform.Find("Btn2").gameObject.GetComponent<ArmyButton>().DePlayEffect();
        menuTransform.Find("Btn3").gameObject.GetComponent<ArmyButton>().DePlayEffect();
        menuTransform.Find("Btn4").gameObject.GetComponent<ArmyButton>().DePlayEffect();
    }
    public static void OnBtnWaitCommand(object args)
    {
        // An empty selection changes nothing.
        List<Soldier> list = EvpArmy.GetSelectedSoldiers();
        foreach (Soldier soldier in list)
        {
            // Waiting is expressed as the Null command state.
            soldier.SetCommandState(SoldierCommandState.Null);
        }
    }

    public static void OnBtnDefense(object args)
    {
        List<Soldier> list = EvpArmy.GetSelectedSoldiers();
        foreach (Soldier soldier in list)
        {
            soldier.SetCommandState(SoldierCommandState.Defense);
        }
    }

    public static void OnBtnAttack(object args)
    {
        List<Soldier> list = EvpArmy.GetSelectedSoldiers();
        foreach (Soldier soldier in list)
        {
            soldier.SetCommandState(SoldierCommandState.Attack);
        }
    }

    public static void OnBtnCancel(object args)
    {
        // The selection is dropped first, then the effects are reversed through Close.
        EvpArmy.UnselectAllSoldiers();
        Close();
    }

	/// <summary>
	/// 清除数据.
	/// </summary>
	public static void Clear(){
		if (menuTransform != null)
		{
			GameObject.Destroy(menuTransform.gameObject);
		}
	}
}
