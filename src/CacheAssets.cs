using System.Collections.Generic;

/// <summary>
/// Asset paths that AssetManager keeps in memory once an asynchronous load has fetched them: the
/// pieces every building, fight unit and guide instantiates again and again.
/// </summary>
public class CacheAssets
{
	public static List<string> pathList = new List<string>()
	{
		"Building/BuildingBase.prefab",
		"Building/3DBuildingHud.prefab",
		"Building/Widget/OuterAttackRange.prefab",
		"Effect/HPBar.prefab",
		"Effect/stayingSmoke.prefab",
		"Effect/forceFieldBase.prefab",
		"UI/Guide/3DGuideIndicator.prefab",
	};
}
