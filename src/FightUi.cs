/*
 * Builds a row of soldier selection buttons and tracks which one is chosen. Init stores the fight
 * logic and creates the container under AstarPath.Instance.SoldierSelectionContainer, together
 * with the id-to-button dictionary. AddSoldier must therefore come after Init. Clicking a button
 * stores its name as SelectedSolider, tints that button green and tints the others white.
 */
using System.Collections.Generic;
using UnityEngine;
using Seldenor.Pathfinding;

public class FightUi : MonoBehaviour
{
    private static FightUi _instance;
    public static FightUi Instance
    {
        get
        {
            return _instance;
        }
    }
    public FightLogic Logic
    {
        get;
        private set;
    }
    public string SelectedSolider
    {
        get;
        protected set;
    }
    
	public void Init(FightLogic fightLogic)
    {
        Logic = fightLogic;
        InitSoldierSelectionContainer();
    }
    
	public void UpdateDamageProgressPercentage(int percentage)
    {
    }
    
	public void UpdateDamageProgressStar(int star)
    {
    }

    GameObject soldierSelectionContainer;
    Dictionary<string, Transform> soldiers;
    
	public void AddSoldier(string id, int amount)
    {
        // Each button is a copy of the SoldierSelection prefab, named by the soldier id so the
        // click handler can recover the id.
        var sh = Instantiate(AstarPath.Instance.SoldierSelection) as GameObject;
        sh.name = id;
        sh.transform.parent = soldierSelectionContainer.transform;
        sh.transform.localScale = Vector3.one;
        // Buttons are spaced 115 units apart by insertion order; the third one added (Count 2)
        // sits at x = 230.
        sh.transform.localPosition = new Vector3(115 * soldiers.Count, 0, 0);
        sh.GetComponent<UIEventListener>().onClick = OnSoldierClick;
        sh.GetComponentInChildren<UILabel>().text = string.Format("{0}-{1}", id, amount);
        // A repeated id throws ArgumentException here, after the button has already been
        // instantiated.
        soldiers.Add(id, sh.transform);
    }

    void OnSoldierClick(GameObject go)
    {
        UtilLog.LogNormal(string.Format("{0} clicked.", go.name));
        SelectedSolider = go.name;
        foreach (var id in soldiers.Keys)
        {
            var sh = soldiers[id].GetComponent<UISprite>();
            // Every button is recoloured on each click, so at most one stays green.
            sh.color = string.Equals(id, go.name) ? Color.green : Color.white;
        }
    }

	// 初始化部队选择面板
    private void InitSoldierSelectionContainer()
    {
        soldierSelectionContainer = new GameObject("Soldier Selection");
        soldierSelectionContainer.transform.parent = AstarPath.Instance.SoldierSelectionContainer;
        soldierSelectionContainer.transform.localScale = Vector3.one;
        // The whole row is offset from the parent container's origin by (-540, -290).
        soldierSelectionContainer.transform.localPosition = new Vector3(-540, -290, 0);
        soldiers = new Dictionary<string, Transform>();
    }
}
