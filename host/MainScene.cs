// The start's part of loading the game's one scene: the objects the scene holds that the scripts find and never
// create (Main with the Main script, the three UI roots, the 3D HUD root, StaticShow, SoldierParent, the main camera,
// FingerManager and the objects the phone SDK calls back by name). No scene file: the plainest form, in code.
using UnityEngine;

public static class MainScene
{
	/// <summary>Creates the scene's objects; Main's Start begins the game on the first frame.</summary>
	public static Main Load()
	{
		foreach (string root in new[] { UIHierarchy.NAME_ROOT, UIHierarchy.NAME_TOP_ROOT, UIHierarchy.NAME_NOTICE_ROOT })
		{
			GameObject camera = Child(new GameObject(root), UIHierarchy.NAME_UICAMERA);
			camera.AddComponent<Camera>();
			camera.AddComponent<UICamera>();
			Child(Child(camera, UIHierarchy.NAME_ROOT_PANEL), UIHierarchy.NAME_STRETCH_PANEL);
		}
		Child(new GameObject("3dUiRoot"), "3dUiPanel");
		new GameObject("StaticShow");
		new GameObject("SoldierParent");
		GameObject main = new GameObject("Main Camera");
		main.tag = "MainCamera";
		main.transform.position = new Vector3(3.617887f, 61f, -43.01886f);
		main.transform.rotation = Quaternion.LookRotation(new Vector3(25f, 0f, 25f) - main.transform.position);
		main.AddComponent<Camera>();
		main.AddComponent<MainCamera>();
		new GameObject("FingerManager").AddComponent<FingerManager>();
		new GameObject("ThirdPlatformLogin").AddComponent<ThirdPlatformLogin>();
		new GameObject("ThirdPlatformPay").AddComponent<ThirdPlatformPay>();
		return new GameObject("Main").AddComponent<Main>();
	}

	static GameObject Child(GameObject parent, string name)
	{
		GameObject child = new GameObject(name);
		child.transform.parent = parent.transform;
		return child;
	}
}
