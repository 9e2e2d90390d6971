/*
 * Serves as a static hub for the alliance UI and keeps one reference each to the main panel, the
 * event panel and the combined creation and list panel. The Open methods call the panel's Init on
 * first use and then reuse it. The other methods forward data or actions to a panel and return
 * without effect when that panel has not been created, so updates sent before a panel opens are
 * dropped. The Clear methods call the panel's own Clear and then null its reference, so the next
 * Open builds it again.
 */
using UnityEngine;

public class AllianceCtrl : MonoBehaviour {
    
	public static AllianceMainPanel MainPanel;
	public static AllianceEventPanel EventPanel;

	public static AllianceCreationAndList CreationAndList = null;

	public static void OpenCreation()
	{
		if(CreationAndList == null)
		{
			CreationAndList = AllianceCreationAndList.Init();
		}
		// Creation and List share one panel instance; the enum argument chooses which view it
		// opens.
		CreationAndList.Open(AllianceConsts.CreationAndListPanel.Creation);
	}

	/// <summary>
	/// The event sender argument is not read; only whether the panel exists matters.
	/// </summary>
	public static void CloseCreationAndList(UIEventSender evtsender)
	{
		if(CreationAndList == null)
		{
			return;
		}
		CreationAndList.Close();
	}

	public static void HideCreationAndList()
	{
		if(CreationAndList == null)
		{
			return;
		}
		CreationAndList.Hide();
	}

	public static void OpenList()
	{
		if(CreationAndList == null)
		{
			CreationAndList = AllianceCreationAndList.Init();
		}
		CreationAndList.Open(AllianceConsts.CreationAndListPanel.List);
	}



    public static void OpenMainPanel()
    {
        if (MainPanel == null)
        {
            MainPanel = AllianceMainPanel.Init();
        }
        MainPanel.Open();
    }

	public static void CloseMainPanel(UIEventSender evtsender)
	{
		if(MainPanel == null)
		{
			return;
		}
		MainPanel.Close();
	}


	public static void ActivateEventPanel()
	{
		if(MainPanel == null)
		{
			return;
		}

		// Closes the main panel first, then opens the event panel; this runs only if the main
		// panel exists, while OpenEventPanel alone does not require it.
		MainPanel.CloseCallBack(null);

		OpenEventPanel();
	}

	public static void DismissAlliance()
	{
		if(MainPanel == null)
		{
			return;
		}
		// Passes null as the argument to the panel's Dismiss.
		MainPanel.Dismiss(null);
	}

	/// <summary>
	/// Clears the event panel as well as the main panel, since the event panel is reached from the
	/// main panel.
	/// </summary>
	public static void ClearMainPanel()
	{
		if(MainPanel != null)
		{
			MainPanel.Clear();
			MainPanel = null;
		}

		if(EventPanel != null)
		{
			EventPanel.Clear();
			EventPanel = null;
		}
	}


	public static void DeleteRequest(int id)
	{
		if(MainPanel == null)
		{
			return;
		}
		MainPanel.DeleteRequest(id);
	}

	public static void AddRequest(AllianceRequest request)
	{
		if(MainPanel == null)
		{
			return;
		}
		MainPanel.AddRequest(request);
	}

    public static void ClearCreationAndList()
    {
        if (CreationAndList == null)
        {
            return;
        }
        CreationAndList.Clear();
        CreationAndList = null;
    }

	public static void AddMember(AllianceMember member)
	{
		if(MainPanel == null)
		{
			return;
		}
		MainPanel.AddMember(member);
	}

	public static void DeleteMember(int id)
	{
		if(MainPanel == null)
		{
			return;
		}
		MainPanel.DeleteMember(id);
	}

	public static void RefreshMembers()
	{
		if(MainPanel == null)
		{
			return;
		}
		MainPanel.RefreshMembers();
	}

	public static void ApplyPermission()
	{
		if(MainPanel == null)
		{
			return;
		}

		MainPanel.ApplyPermission();
	}

	public static void CLoseEventPanel(UIEventSender evtsender)
	{
		if(EventPanel == null)
		{
			return;
		}
		EventPanel.Close();
	}

	public static void OpenEventPanel()
	{
		// Created on first request and then reused until ClearMainPanel nulls it.
		if(EventPanel == null)
		{
			EventPanel = AllianceEventPanel.Init();
		}
		EventPanel.Open();
	}


	public static void UpdateCheckinInfo(AllianceCheckinInfo info)
	{
		if(EventPanel == null)
		{
			return;
		}
		EventPanel.UpdateCheckinInfo (info);
	}

    /// <summary>
    /// Resets all three panels and also clears AllianceDataStore.
    /// </summary>
    public static void Clear()
    {
        ClearMainPanel();
        ClearCreationAndList();
        AllianceDataStore.Clear();
    }




	public static void InitAllianceRequest(System.Collections.Generic.List<AllianceRequest> requests)
	{
		if(MainPanel == null)
		{
			return;
		}
		MainPanel.InitAllianceRequest(requests);
	}

	public static void UpdateAllianceInfo(AllianceDetail alliance)
	{
		if(MainPanel == null)
		{
			return;
		}
		MainPanel.UpdateAllianceInfo(alliance);
	}

	public static void InitAllianceMember(System.Collections.Generic.List<AllianceMember> members)
	{
		if(MainPanel == null)
		{
			return;
		}
		MainPanel.InitAllianceMember(members);
	}

	public static void OnModifyAllianceSuccess()
	{
		if(MainPanel == null)
		{
			return;
		}
		MainPanel.OnModifyAllianceSuccess();
	}

	public static void OnGetRandomAllianceReturn(System.Collections.Generic.List<AllianceBrief> alliances)
	{
		if(CreationAndList == null)
		{
			return;
		}
		CreationAndList.OnGetRandomAllianceReturn(alliances);
	}

}
