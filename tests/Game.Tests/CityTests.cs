using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

/// <summary>
/// The city and its economy (jobs J9-J18): the city's modules as Main.InitSceneMain adds them, the buildings the
/// server's 1003 replies create, and the menus and screens that act on them. Prefabs are not shipped, so the assets
/// the city loads by path (AssetManager.GetAsset) are GameObjects made here with only the children the code looks
/// up, and screens found by path are built at their paths.
/// </summary>
public class CityTests : GameTest, IDisposable
{
	const string Stretch = "/UIRoot/Camera/Stretch/StretchPanel";
	readonly ITestOutputHelper output;
	GameObject assets;
	Wire wire;

	public CityTests(ITestOutputHelper output)
	{
		this.output = output;
		AlertDialog.Clear();
		BuildingShop.Clear();
		TrainArmyCtrl.Clear();
		TroopReview.Clear();
		SoldierInfoCtrl.Clear();
		CompletedImmediately.Clear();
		MainInfo.Clear();
		UIEventManager.ClearAll();
		VipCtrl.vipLevel = 0;
		foreach (string table in new[] { "frameSchedule", "timeSchedule" })
			((IDictionary)typeof(TimeManager).GetField(table, BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
	}

	public void Dispose()
	{
		if (wire != null)
			wire.Dispose();
		foreach (Exception e in Engine.LoggedExceptions)
			output.WriteLine("LOGGED: " + e);
	}

	#region scene, assets, server
	static Type TypeNamed(string name)
	{
		foreach (Assembly a in new[] { typeof(GameObject).Assembly, typeof(UILabel).Assembly, typeof(Main).Assembly })
			if (a.GetType(name) != null)
				return a.GetType(name);
		throw new ArgumentException(name);
	}

	/// <summary>
	/// Finds or creates the objects along a path ("/A/B" from the scene root, "A/B" below from), then adds the
	/// components of each spec "child/path:Comp,Comp" below the last one.
	/// </summary>
	static GameObject Node(string path, Transform from = null, params string[] specs)
	{
		Transform t = from;
		foreach (string name in path.Split('/', StringSplitOptions.RemoveEmptyEntries))
		{
			Transform c = t != null ? t.Find(name) : GameObject.Find("/" + name) ? GameObject.Find("/" + name).transform : null;
			if (c == null)
			{
				c = new GameObject(name).transform;
				c.parent = t;
			}
			t = c;
		}
		foreach (string spec in specs)
		{
			string[] parts = spec.Split(':');
			GameObject child = parts[0].Length > 0 ? Node(parts[0], t) : t.gameObject;
			if (parts.Length > 1)
				foreach (string comp in parts[1].Split(','))
					child.AddComponent(TypeNamed(comp));
		}
		return t.gameObject;
	}

	/// <summary>An asset the game loads by path, kept off the live scene and put where AssetManager finds it.</summary>
	GameObject Asset(string path, params string[] specs)
	{
		if (assets == null)
		{
			assets = new GameObject("Assets");
			assets.SetActive(false);
		}
		FieldInfo field = typeof(AssetManager).GetField("cacheAssetTable", BindingFlags.NonPublic | BindingFlags.Instance);
		if (field.GetValue(AssetManager.GetInstance()) == null)
			field.SetValue(AssetManager.GetInstance(), new Dictionary<string, UnityEngine.Object>());
		GameObject go = Node(path.Replace('/', '|'), assets.transform, specs);
		((Dictionary<string, UnityEngine.Object>)field.GetValue(AssetManager.GetInstance()))[path] = go;
		return go;
	}

	/// <summary>
	/// The city as Main.InitSceneMain starts it: the modules, the objects CityBuildingCtrl, BuildingHud, BuildingMenu
	/// and AlertDialog look up, the assets a building is made of; then the server's user data (1001) and one 1003
	/// per building.
	/// </summary>
	void City(Dictionary<string, object> user, params object[] buildings)
	{
		Main main = new GameObject("Main").AddComponent<Main>();
		main.enabled = false;
		foreach (Type module in new[] { typeof(AssetManager), typeof(TimeManager), typeof(AudioManager), typeof(FingerManager) })
			Main.AddModule(module, module.Name);

		Asset("Building/BuildingBase.prefab", ":MeshRenderer", "Guangquan", "Hud");
		Asset("Building/3DBuildingHud.prefab", "CountDown/Label:UILabel", "CountDown/ProgressBar:UISlider", "FullIndicator",
			"ResourceCollectionIcon:UIForwardEvents", "ResourceCollectionIcon/res_mineral/Bg:UISprite", "ResourceCollectionIcon/res_gas/Bg:UISprite");
		Asset("Colliders/Obstacle.prefab", ":SphereCollider,Obstacle");
		foreach (string type in new[] { "b1001", "b1002", "b1003", "b1004", "b1005", "b1007", "b1009", "b1014", "b1016" })
			foreach (string suffix in new[] { "", "_01", "_02" })
				Asset("Building/" + type + suffix + ".prefab", ":MeshRenderer");
		foreach (string widget in new[] { "Widget/OuterAttackRange", "Widget/MassPoint", "Widget/MassPoint2", "Widget/MassPoint3" })
			Asset("Building/" + widget + ".prefab");
		Asset("Effect/stayingSmoke.prefab");
		Asset("Effect/forceFieldBase.prefab");
		Asset("UI/Building/BuildingButton.prefab", ":BoxCollider,Animation,UIEventSender", "Main/Sprite:UISprite", "Main/Text:UILabel");
		Asset("UI/Panels/TinyTip.prefab", ":TinyTip", "Label:UILabel");

		GameObject area = Node("/BuildArea", null, ":MeshRenderer");
		area.tag = "BuildArea";
		Node("/3dUiRoot/3dUiPanel");
		GameObject camera = Node("/MainCamera", null, ":Camera,MainCamera");
		camera.transform.position = new Vector3(25f, 40f, 25f);
		camera.transform.rotation = Quaternion.Euler(90f, 0f, 0f);
		Node("/UIRoot/Camera", null, ":Camera");
		Node(Stretch + "/BuildingHud", null, "Create:UISprite,UIEventSender", "Cancel:UIEventSender");
		Node(Stretch + "/BuildingMenu/Container", null, "Name:UILabel,Animation", "bg:Animation", ":BuildingButtonNameEffect");
		Node("/TopUIRoot/Camera/Stretch/StretchPanel/AlertDialog", null, ":UIPanel", "bg:UISprite", "Main/Sprite:UISprite",
			"Main/Content/Msg:UILabel", "Main/Content/Title:UILabel", "Main/Content/BtSure/Label:UILabel", "Main/Content/BtCancel/Label:UILabel");

		wire = new Wire();
		Main.AddModule(typeof(UserData), "UserData");
		Main.AddModule(typeof(CityBuildingCtrl), "CityBuildingCtrl");
		MassPointCtrl.ClearAndInit();
		Assert.Equal(new List<object> { 1001L, null }, wire.NextRequest());
		user["building_amount"] = (long)buildings.Length;
		Reply(1001, new List<object> { user });
		foreach (List<object> building in buildings)
			Reply(1003, building);
	}

	/// <summary>A 1003 reply: [uid, {bldtype, bldlvl, bldcoor, extra keys...}].</summary>
	static List<object> Bld(string uid, string type, int level, int x, int y, params object[] extra)
	{
		Dictionary<string, object> data = new Dictionary<string, object> { { "bldtype", type }, { "bldlvl", (long)level }, { "bldcoor", new List<object> { (long)x, (long)y } } };
		for (int i = 0; i < extra.Length; i += 2)
			data[(string)extra[i]] = extra[i + 1] is int n ? (long)n : extra[i + 1];
		return new List<object> { uid, data };
	}

	static Dictionary<string, object> User(int gold, int cash, int mine, int dark = 0)
	{
		return new Dictionary<string, object> { { "gold", (long)gold }, { "cash", (long)cash }, { "mine", (long)mine }, { "dark", (long)dark } };
	}

	static BuildingBase B(string uid)
	{
		return CityBuildingCtrl.Instance.GetBuildingByKey(uid);
	}

	/// <summary>A click as NGUI delivers it: OnClick to the scripts on the object at the path (UIEventSender).</summary>
	static void Click(string path)
	{
		GameObject go = Node(path);
		if (!go.GetComponent<UIEventSender>())
			go.AddComponent<UIEventSender>();
		UICamera.Notify(go, "OnClick", null);
	}

	/// <summary>The web-proxy requests sent since the last call, as [id, data].</summary>
	List<List<object>> Sent()
	{
		return wire.All().Where(m => (long)m[0] == 2L).Select(m => (List<object>)m[1]).ToList();
	}

	static List<object> L(params object[] items)
	{
		return items.Select(i => i is int n ? (object)(long)n : i).ToList();
	}
	#endregion

	// J9
	[Fact]
	public void ShopPurchasePlacesBuildingAndCreateSendsItThenServerBuildsIt()
	{
		City(User(10, 5000, 5000), Bld("h", "b1001", 1, 0, 0));
		const string shop = Stretch + "/BuildingShopPanel";
		Node(shop + "/MidPart", null, "ContentLists/ScrollCamera:UIViewport,UIDraggableCamera", "ContentLists/ScrollParent",
			"UserRes/Gas/Num:UILabel", "UserRes/Mineral/Num:UILabel", "UserRes/DarkMatter/Num:UILabel", "UserRes/Gold/Num:UILabel");
		Node(shop + "/LeftPart/ResBtn/Bg0", null, ":UISprite");
		for (int i = 0; i < 8; i++)
			Node(shop + "/MidPart/ContentLists/ScrollParent/BuildShopItem" + i, null, ":UIDragCamera,UIEventSender",
				"Name:UILabel", "Time:UILabel", "Count:UILabel", "Price:UILabel", "Lock:UILabel");

		Click(Stretch + "/InfoPanel/CreateBtn");
		Assert.Equal("0/2", GameObject.Find(shop + "/MidPart/ContentLists/ScrollParent/s1002/Count").GetComponent<UILabel>().text);
		Click(shop + "/MidPart/ContentLists/ScrollParent/s1002");
		Frames(2);
		BuildingBase placed = CityBuildingCtrl.GetSelectedBuilding();
		Assert.True(placed.IsUnconfirmed);
		Click(Stretch + "/BuildingHud/Create");
		Assert.Equal(L(1004, L("b1003", placed.Coordinate.x, placed.Coordinate.y, 0)), Sent().Last());
		Assert.False(placed);

		Reply(1003, Bld("n1", "b1003", 0, 4, 0, "bld_upgd_start_tm", 1000000, "bld_upgd_need_tm", 600));
		Assert.Equal(BuildingState.Upgrading, B("n1").State);
		Assert.Equal(2, CityBuildingCtrl.GetCurrentBuildingAmount());
	}

	[Fact]
	public void Explore()
	{
	}
}
