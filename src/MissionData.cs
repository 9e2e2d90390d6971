using UnityEngine;
using System.Collections.Generic;
using System.Xml.Serialization;

public partial class MissionData : ScriptableObject 
{
	
	/// <summary>
	/// Static, so one table is shared by every MissionData instance. One row per main mission id;
	/// "type" is a BaseMissionGuide.MissionType number and picks the guide, whose target keys the row
	/// carries (buildType is "" when the guide needs no building). Rewards: cash (mineral), food
	/// (gas), gold, exp, vip. Mission "5000" is the one whose completion the client does not report.
	/// </summary>
	private static Dictionary<object, object> data = new Dictionary<object, object>
	{
		{ "5000", new Dictionary<object, object> { { "type", 3 }, { "UIPath", "第一章" }, { "name", "查看任务" }, { "desc", "打开任务界面，查看当前的任务。" }, { "buildType", "" }, { "uiList", new object[] { "/UIRoot/Camera/Stretch/StretchPanel/InfoPanel/RenwuBtn" } }, { "cash", 500 }, { "food", 500 }, { "gold", 0 }, { "exp", 10 }, { "vip", 0 } } },
		{ "1001", new Dictionary<object, object> { { "type", 1 }, { "UIPath", "第一章" }, { "name", "建造兵营" }, { "desc", "建造1座兵营。" }, { "buildType", "b1007" }, { "buildAmount", 1 }, { "cash", 1000 }, { "food", 1000 }, { "gold", 0 }, { "exp", 20 }, { "vip", 0 }, { "curNum", 4 }, { "forecastid", "1005" } } },
		{ "1002", new Dictionary<object, object> { { "type", 6 }, { "UIPath", "第一章" }, { "name", "训练机枪兵" }, { "desc", "在兵营中训练5个机枪兵。" }, { "buildType", "" }, { "soldierType", "s001" }, { "soldierAmount", 5 }, { "cash", 1000 }, { "food", 1000 }, { "gold", 0 }, { "exp", 20 }, { "vip", 0 }, { "reward_soldierTpye", "s001" }, { "reward_soldierLevel", 1 }, { "reward_soldierAmount", 5 } } },
		{ "1003", new Dictionary<object, object> { { "type", 8 }, { "UIPath", "第一章" }, { "name", "收集水晶" }, { "desc", "在主基地收集一次水晶。" }, { "buildType", "b1001" }, { "cash", 0 }, { "food", 1000 }, { "gold", 0 }, { "exp", 20 }, { "vip", 0 } } },
		{ "1004", new Dictionary<object, object> { { "type", 5 }, { "UIPath", "第一章" }, { "name", "收集天然气" }, { "desc", "在气体采集厂收集一次天然气。" }, { "buildType", "b1002" }, { "cash", 1000 }, { "food", 0 }, { "gold", 0 }, { "exp", 20 }, { "vip", 0 } } },
		{ "1005", new Dictionary<object, object> { { "type", 2 }, { "UIPath", "第一章" }, { "name", "升级主基地" }, { "desc", "将主基地升级到2级。" }, { "buildType", "b1001" }, { "buildLevel", 2 }, { "cash", 2000 }, { "food", 2000 }, { "gold", 10 }, { "exp", 40 }, { "vip", 0 } } },
		{ "1006", new Dictionary<object, object> { { "type", 1 }, { "UIPath", "第二章" }, { "name", "建造聚变研究所" }, { "desc", "建造1座聚变研究所。" }, { "buildType", "b1014" }, { "buildAmount", 1 }, { "cash", 2000 }, { "food", 2000 }, { "gold", 0 }, { "exp", 40 }, { "vip", 0 } } },
		{ "1007", new Dictionary<object, object> { { "type", 17 }, { "UIPath", "第二章" }, { "name", "解锁喷火兵" }, { "desc", "在聚变研究所中解锁喷火兵。" }, { "buildType", "b1014" }, { "soldierType", "s003" }, { "soldierLevel", 1 }, { "cash", 2000 }, { "food", 2000 }, { "gold", 0 }, { "exp", 40 }, { "vip", 0 } } },
		{ "1008", new Dictionary<object, object> { { "type", 4 }, { "UIPath", "第二章" }, { "name", "出征荒地" }, { "desc", "完成一次副本“荒地”。" }, { "buildType", "" }, { "fbId", 1 }, { "cash", 3000 }, { "food", 3000 }, { "gold", 10 }, { "exp", 60 }, { "vip", 0 } } },
		{ "1009", new Dictionary<object, object> { { "type", 1 }, { "UIPath", "第二章" }, { "name", "建造轻型激光炮" }, { "desc", "建造1座轻型激光炮。" }, { "buildType", "b1016" }, { "buildAmount", 1 }, { "cash", 3000 }, { "food", 3000 }, { "gold", 0 }, { "exp", 60 }, { "vip", 0 } } },
		{ "1010", new Dictionary<object, object> { { "type", 7 }, { "UIPath", "第三章" }, { "name", "修改昵称" }, { "desc", "打开指挥官信息，修改你的昵称。" }, { "buildType", "" }, { "uiList", new object[] { "/UIRoot/Camera/Stretch/StretchPanel/InfoPanel/PlayerInfoBtn" } }, { "cash", 3000 }, { "food", 3000 }, { "gold", 20 }, { "exp", 60 }, { "vip", 0 } } },
		{ "1011", new Dictionary<object, object> { { "type", 1 }, { "UIPath", "第三章" }, { "name", "建造联盟太空站" }, { "desc", "建造1座联盟太空站。" }, { "buildType", "b1020" }, { "buildAmount", 1 }, { "cash", 4000 }, { "food", 4000 }, { "gold", 0 }, { "exp", 80 }, { "vip", 0 } } },
		{ "1012", new Dictionary<object, object> { { "type", 10 }, { "UIPath", "第三章" }, { "name", "加入联盟" }, { "desc", "在联盟太空站中加入一个联盟。" }, { "buildType", "b1020" }, { "uiList", new object[] { "/UIRoot/Camera/Stretch/StretchPanel/BuildingMenu/Container/btn10" } }, { "cash", 4000 }, { "food", 4000 }, { "gold", 20 }, { "exp", 80 }, { "vip", 0 } } },
	};

	
}
