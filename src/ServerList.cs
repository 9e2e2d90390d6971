/*
 * Builds a server-selection panel from a parsed server-list dictionary. Open reads each entry
 * under "data" into a ServerInfo, adds a button for it and registers OnChooseServer with that
 * ServerInfo as the click parameter. OnChooseServer copies the chosen server into HttpRpc and
 * LoginedServerInfo, passes id, address and port to Login, then closes the panel. The static
 * panelTr is shared by Open and Close.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

public class ServerList : MonoBehaviour
{	
	public const string NAME_SERVER_LIST_PANEL = "ServerListPanel";	
	public const string PATH_SERVER_LIST_PANEL = "/TopUIRoot/Camera/Stretch/StretchPanel/ServerListPanel";
	public const string PATH_SERVERS_PARENT = "/TopUIRoot/Camera/Stretch/StretchPanel/ServerListPanel/Other/Servers";
	
	public struct ServerInfo
	{
		public int id;
		public string address;
		public int port;
		public string domain;
		public string name;
		public int status;
		
		//ysdk 相关
		public string clientInvokeURL;
		
		public string replayURL;
	}
	
	public const string PREFAB_SERVER_LIST_PANEL = "UI/Login/ServerListPanel";
	public const string PREFAB_SERVER_BTN = "UI/Login/ServerBtn";
	/// <summary>
	/// Holds the panel root after Open; Close destroys it and sets it back to null.
	/// </summary>
	private static Transform panelTr = null;
	public static void Open(Dictionary<string, object> allServerData)
	{
		// On this channel an open panel is destroyed before Login.BeforeSDKLogin, so the lookup
		// below finds no existing panel.
		if(Config.chanelId == ConfigDef.ChanelId.NineOneIOS){
			if(panelTr != null){
				Close();	
			}
			Login.BeforeSDKLogin();
		}
		panelTr = UIManager.GetOrCreateUIForAnyParent( "/TopUIRoot/Camera/Stretch/StretchPanel",
		                                               NAME_SERVER_LIST_PANEL,
			                                           PREFAB_SERVER_LIST_PANEL);
		
		//推荐登录的服务器id
		object obj = null;
		int recommendServerId = -1;
		// Both ids arrive as strings. A missing or empty value keeps -1, and non-numeric text
		// makes Convert.ToInt32 throw.
		if(allServerData.TryGetValue("default_sid", out obj))
		{
			string strIDTemp = (string)obj;
			if(!string.IsNullOrEmpty(strIDTemp) )
			{
				recommendServerId = Convert.ToInt32(strIDTemp);
			}
		}
		
		int lastLoginedServerId = -1;
		if(allServerData.TryGetValue("last_sid", out obj))
		{
			string strIDTemp = (string)obj;
			if(!string.IsNullOrEmpty(strIDTemp) )
			{
				lastLoginedServerId = Convert.ToInt32(strIDTemp);
			}
		}
		
		// "data" must exist and be a list of dictionaries with ip, port, domain, id and name, or
		// the casts and indexers throw.
		List<object> serverList = (List<object>)allServerData["data"];
		
		for(int i = 0; i < serverList.Count; i ++) {
			ServerInfo serverInfo = new ServerInfo();
			Dictionary<string, object> server = (Dictionary<string, object>)serverList[i];
			serverInfo.address = (string)server["ip"];
			serverInfo.port = Convert.ToInt32(server["port"]);
			serverInfo.domain = (string)server["domain"];
			serverInfo.id = Convert.ToInt32(server["id"]);
			serverInfo.name = (string)server["name"];
			
			// ysdk
			serverInfo.clientInvokeURL = string.Empty;
			// This key and replayURL are optional; when absent, the fields stay empty strings.
			if(server.ContainsKey("clientInvokeUrl")) {
				serverInfo.clientInvokeURL = (string)server["clientInvokeUrl"];
			}
			
			serverInfo.replayURL = string.Empty;
			if(server.ContainsKey("replayURL")) {
				serverInfo.replayURL = (string)server["replayURL"];
			}
			
			Transform btnTr = UIManager.InstantiateToAnyParent(PREFAB_SERVER_BTN, PATH_SERVERS_PARENT,
				"Server_" + serverInfo.id);
			
			btnTr.Find("Label").gameObject.GetComponent<UILabel>().text = serverInfo.name;
			
			string name = UtilUnity.GetFullPath(btnTr);
			UIEventManager.RegisterClickEvent(name, OnChooseServer, serverInfo);
			// Each match overwrites the single Recent button, so the later list entry wins. With
			// last_sid 5, default_sid 2 and list order [5, 2], Recent ends on server 2 titled
			// 推荐登录. The else-if only decides when one server matches both ids.
			if(lastLoginedServerId == serverInfo.id){
				btnTr = panelTr.Find("Recent/ServerBtn");
				btnTr.Find("Label").gameObject.GetComponent<UILabel>().text = serverInfo.name;
				panelTr.Find("Recent/Title/Recent").gameObject.GetComponent<UILabel>().text = "上次登录";
				
				name = UtilUnity.GetFullPath(btnTr);
				UIEventManager.RegisterClickEvent(name, OnChooseServer, serverInfo);
			}
			else if(recommendServerId == serverInfo.id){
				btnTr = panelTr.Find("Recent/ServerBtn");
				btnTr.Find("Label").gameObject.GetComponent<UILabel>().text = serverInfo.name;
				panelTr.Find("Recent/Title/Recent").gameObject.GetComponent<UILabel>().text = "推荐登录";
				
				name = UtilUnity.GetFullPath(btnTr);
				UIEventManager.RegisterClickEvent(name, OnChooseServer, serverInfo);
			}
				
		}
	}

	public static void SetLoginedInfo( ServerInfo serverInfo)
	{
		HttpRpc.clientInvokeURL = serverInfo.clientInvokeURL;
		LoginedServerInfo.serverId = serverInfo.id;
		LoginedServerInfo.serverName = serverInfo.name;
		LoginedServerInfo.replayURL = serverInfo.replayURL;
	}
	
	public static void OnChooseServer(object param)
	{
		ServerInfo serverInfo = (ServerInfo)param;
		SetLoginedInfo(serverInfo);
		Login.OnChooseServer(serverInfo.id, serverInfo.address, serverInfo.port);
		// The panel is destroyed after Login has the server details, and panelTr is cleared.
		Close();
	}
	
	public static void Close()
	{
		if(panelTr != null) {
			UnityEngine.GameObject.DestroyImmediate(panelTr.gameObject);
			panelTr = null;
		}
	}
	
	public static  void Clear()
	{
		Close();
	}
}

/// <summary>
/// These static values keep their defaults until SetLoginedInfo runs.
/// </summary>
public class LoginedServerInfo
{
	public static int serverId = 0;
	public static string serverName = "星际3";
	public static string replayURL = Config.defaultReplayURL;
}
