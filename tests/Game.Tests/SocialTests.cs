using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// Chat, alliance, mail, rankings and account (jobs J30-J41). Panels come from prefabs that are not shipped: a
/// test builds only the objects the code finds by path, and where a panel's Instance() would keep the prefab's
/// instance in a private field, the built object is put there instead.
/// </summary>
public class SocialTests : GameTest, IDisposable
{
	const string Stretch = "/UIRoot/Camera/Stretch/StretchPanel";
	const string Dlg = "/TopUIRoot/Camera/Stretch/StretchPanel/AlertDialog";

	public SocialTests()
	{
		Dispose();
		TimeManager.SetServerTime(1000000);
		ClientStore.SetUserId("7");
		Ui("/UIRoot/Camera", typeof(Camera));
	}

	public void Dispose()
	{
		UIEventManager.ClearAll();
		AlertDialog.Clear();
		AlertDialog.showValue = new AlertDialog.ShowValue(null, null, null, null, null);
		AllianceCtrl.Clear();
		Email.Clear();
		NewMessageCount.Clear();
		EmailBattleReport.RevangeList.Clear();
		EmailBattleReport.UnreadCount = 0;
		EmailBattleReport.firstOpenLock = false;
		Ranking.Clear();
		SetStatic(typeof(Ranking), "isLoading", false);
		VisitCtrl.Clear();
		foreach (string f in new[] { "instance", "myui", "myuilist", "myui2" })
			foreach (Type t in new[] { typeof(Chat), typeof(Rank), typeof(AccountInformation) })
				if (t.GetField(f, BindingFlags.NonPublic | BindingFlags.Static) != null)
					SetStatic(t, f, null);
		SetStatic(typeof(Chat), "curchannel", "WORLD");
		SetStatic(typeof(Chat), "lastAllianceRequestTime", 0);
		Chat.jieBingMsgTrTable.Clear();
		Chat.recvTroopsTable.Clear();
	}

	static void SetStatic(Type type, string field, object value)
	{
		type.GetField(field, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, value);
	}

	/// <summary>The object at a full path, made with its missing parents, with the given components.</summary>
	static GameObject Ui(string path, params Type[] components)
	{
		string[] names = path.TrimStart('/').Split('/');
		GameObject go = GameObject.Find("/" + names[0]) ?? new GameObject(names[0]);
		for (int i = 1; i < names.Length; i++)
		{
			Transform child = go.transform.Find(names[i]);
			if (child == null)
			{
				child = new GameObject(names[i]).transform;
				child.parent = go.transform;
			}
			go = child.gameObject;
		}
		foreach (Type t in components)
			if (go.GetComponent(t) == null)
				go.AddComponent(t);
		return go;
	}

	static T Ui<T>(string path) where T : Component
	{
		return Ui(path, typeof(T)).GetComponent<T>();
	}

	/// <summary>A click as NGUI delivers it to the button's event sender.</summary>
	static void Click(string path)
	{
		GameObject go = Ui(path, typeof(UIEventSender));
		UICamera.Notify(go, "OnClick", null);
	}

	/// <summary>The alert dialog's objects, so a dialog shows and its buttons can be clicked.</summary>
	static void Dialog()
	{
		Ui(Dlg, typeof(UIPanel));
		Ui(Dlg + "/bg", typeof(UISprite));
		Ui(Dlg + "/Main/Sprite", typeof(UISprite));
		foreach (string label in new[] { "Msg", "Title", "BtSure/Label", "BtCancel/Label" })
			Ui(Dlg + "/Main/Content/" + label, typeof(UILabel));
	}

	static string DialogText()
	{
		return AlertDialog.showValue.msg;
	}

	static void Sure()
	{
		Click(Dlg + "/Main/Content/BtSure");
	}

	/// <summary>The player's module with the values the server's user-data message gives.</summary>
	static void User(Dictionary<string, object> data)
	{
		if (!UserData.Instance)
			new GameObject("UserData").AddComponent<UserData>();
		data["building_amount"] = 0L;
		Reply(RpcDispatch.RPC_CLIENT_UPDATE_USERDATA, new List<object> { data });
	}

	static List<object> L(params object[] items)
	{
		return new List<object>(items);
	}

	static Dictionary<string, object> D(params object[] pairs)
	{
		Dictionary<string, object> d = new Dictionary<string, object>();
		for (int i = 0; i < pairs.Length; i += 2)
			d[(string)pairs[i]] = pairs[i + 1];
		return d;
	}

	/// <summary>The request as JSON, e.g. [2011,["Stars",1]].</summary>
	static string Json(List<object> request)
	{
		return MiniJSON.Json.Serialize(request);
	}

//TESTS
}
