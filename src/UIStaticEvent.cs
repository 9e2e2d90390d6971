/*
 * Routes UI events to static handlers by looking up the event type, then the sender's full scene
 * path, in per-screen tables such as UILoginReward.clickEventTable.
 */
using System;
using System.Collections;
using UnityEngine;

public class UIStaticEvent : MonoBehaviour
{
    /// <summary>
    /// Only EVENT_CLICK has tables, 27 of them, searched in this order. The other event types map
    /// to empty lists, so nothing is found for them.
    /// </summary>
    private static Hashtable handlerTable = new Hashtable { 
        { 
            UIEventManager.EVENT_CLICK, 
            new ArrayList { 
                UILogin.clickEventTable, UIBuildingShop.clickEventTable, UIAlertDialog.clickEventTable, UIMainInfo.clickEventTable, UIBuilding.clickEventTable, UITrainArmyCtrl.clickEventTable, UIEmail.clickEventTable, UIArmyResearch.clickEventTable, UIChat.clickEventTable, UIBattleResult.clickEventTable, 
                UIBattleResult2.clickEventTable, UISoldierInfo.clickEventTable, UITaskPanel.clickEventTable, UIPvpFightChoose.clickEventTable, UICashShop.clickEventTable, UIArmyMenu.clickEventTable, UIEvpArmyMenu.clickEventTable, UIAlliance.clickEventTable, UIRanking.clickEventTable, UIStarSystem.clickEventTable, 
                UITroopReview.clickEventTable, UISettings.clickEventTable, UILoginReward.clickEventTable, UINotice.clickEventTable, UIStrategy.clickEventTable, UIVip.clickEventTable, UIFirstCharge.clickEventTable
             }
         }, 
        { 
            UIEventManager.EVENT_INPUT_CHANGE, 
            new ArrayList() 
        }, 
        { 
            UIEventManager.EVENT_SUBMIT, 
            new ArrayList() 
        }, 
        { 
            UIEventManager.EVENT_CHECK, 
            new ArrayList() 
        }
     };

    public static void OnStaticEvent(string fullName, int evtType, UIEventSender evtSender)
    {
        // The mission guide check runs first, for every event type; when it rejects the sender, no
        // handler or hook runs.
        if (!BaseMissionGuide.ShouldClickResponse(evtSender.transform))
        {
            return;
        }
        ArrayList al = handlerTable[evtType] as ArrayList;
        if (al == null)
        {
            return;
        }
        // The first table holding the path wins and the method returns, so at most one handler
        // runs per event. The hook runs only after that handler returns.
        foreach (Hashtable tab in al)
        {
            EventHandler handler = tab[fullName] as EventHandler;
            if (handler != null)
            {
                handler(evtSender);
                EventHook.OnUIButtonClicked(evtSender);
                return;
            }
        }
    }

    /// <summary>
    /// Table values must be this delegate type; any other value makes the cast yield null, and that
    /// entry is skipped.
    /// </summary>
    public delegate void EventHandler(UIEventSender evtSender);
}
