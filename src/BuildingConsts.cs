/// <summary>
/// Building tags, prompt texts, server JSON keys and building type ids. The JSON keys must match
/// what the server sends.
/// </summary>
public class BuildingConsts
{
	public const string BUILDING_TAG = "Building";
	public const string BUILDING_AREA = "BuildArea";
	
	public const string TIPS = "提示";
	public const string CONFIRM = "确定";
	public const string CANCEL = "取消";
	/// <summary>
	/// Square-bracket codes are NGUI colour tags. [-] ends the colour.
	/// </summary>
	public const string CANCEL_UPGRADE_CONFIRM = "是否取消升级，将返还50%资源";
	public const string FINISH_IMMEDIATELY_CONFIRM = "是否花费{0}军费立即完成建造";
	public const string HOME_LEVEL_IS_TOO_LOW = "需要主基地{0}级!";
	
	public const string MINERAL_FULL = "晶体仓库已满!";
	public const string GAS_FULL = "天然气仓库已满!";
	public const string DARK_MATTER_FULL = "暗物质仓库已满!";
	public const string NO_RESOURCE = "资源生产中...";
	public const string ONLY_ONE_BUILDING_CAN_BE_UPGRADED = "同时只能建造一个建筑";
	public const string MINERAL_EXCEED_LIMIT_CREATE = "[00FF00]晶体仓库[-]上限不足。请[FFFF00]建造[-][00FF00]晶体仓库[-]。";
	public const string MINERAL_EXCEED_LIMIT_UPGRADE = "[00FF00]晶体仓库[-]上限不足。请[FFFF00]升级[-][00FF00]晶体仓库[-]。";
	public const string GAS_EXCEED_LIMIT_CREATE = "[00FF00]气体储藏库[-]上限不足。请[FFFF00]建造[-][00FF00]气体储藏库[-]。";
	public const string GAS_EXCEED_LIMIT_UPGRADE = "[00FF00]气体储藏库[-]上限不足。请[FFFF00]升级[-][00FF00]气体储藏库[-]。";
	
	/// <c>string</c> constant that represents the id key in JSON structure.
	/// Id means Instance Id in the crusade game.
	public const string BUILDING_ID = "id";
	
	/// <c>string</c> constant that represents the building type key in JSON structure.
	/// Building type means Building Type id in the crusade game.
	public const string BUILDING_TYPE = "bldtype";
	
	/// <c>string</c> constant that represents the building coordinate key in JSON structure.
	public const string BUILDING_COOR = "bldcoor";
	
	/// <c>string</c> constant that represents the level key in JSON structure.
	public const string BUILDING_LEVEL = "bldlvl";
	
	/// <c>string</c> constant that represents the creation time key in JSON structure.
	public const string BUILDING_CREATE_TIME = "bld_cr_tm";

    /// <c>string</c> constant that represents the IsUpgrading key in JSON structure.
    public const string BUILDING_IS_UPGRADING = "is_upgrading";

	/// <c>string</c> constant that represents the start upgrade time key in JSON structure.
	/// Start to count down when user starts to upgrade.
	public const string BUILDING_UPGRADE_START_TIME = "bld_upgd_start_tm";
	
	/// <c>string</c> constant that represents the require time key in JSON structure.
	public const string BUILDING_UPGRADE_REQUIRE_TIME = "bld_upgd_need_tm";
	
	/// <c>string</c> constant that represents last collection time key in JSON structure.
	public const string BUILDING_LAST_COLLECT_TIME = "bld_last_collect_tm";
	
    /// <c>string</c> constant that represents boost start time key in JSON structure.
	public const string BUILDING_BOOST_START_TIME = "bld_boost_start_tm";
	
    /// <c>string</c> constant that represents boost total time key in JSON structure.
	public const string BUILDING_BOOST_TOTAL_TIME = "bld_boost_total_tm";

    /// <c>string</c> constant that represents capacity dic key in JSON structure.
	public const string BUILDING_RESOURCES = "bld_rc_map";
	
	// 研究相关key
	public const string BUILDING_RESEARCH = "bld_tech_research_info";
	public const string BUILDING_RESEARCH_TARGET = "research_target";
	public const string BUILDING_RESEARCH_START_TIME = "research_start_tm";
	public const string BUILDING_RESEARCH_DURATION = "research_need_tm";

    /// <c>string</c> constant that represents some specified building.
	public const string HOME = "b1001";
	/// <summary>
	/// Type ids are also the keys of CityBuildingCtrl.TypedBuildings, and ResourceBuilding uses the
	/// warehouse ids directly.
	/// </summary>
	public const string ASSIMILATOR = "b1002";
	public const string SUPPLY_DEPOT = "b1003";
	public const string MINERAL_WAREHOUSE = "b1004";
	public const string GAS_WAREHOUSE = "b1005";
    public const string DARK_MATTER_WAREHOUSE = "b1006";
	public const string BARRACKS = "b1007";
	public const string DEFENSE_EQUIP = "b1008";
	public const string BUNKER = "b1009";
	public const string ARMORY = "b1010";
	public const string SATELLITE = "b1011";
	public const string AIR_FORCE_BASE = "b1012";
	public const string WAR_FACTORY = "b1013";
	public const string FUSION_RESEARCHER = "b1014";
	public const string LASER = "b1016";
	public const string ANTIAIRCRAFT_MISSILE = "b1017";
	public const string PLSMA = "b1018";
	public const string LON_CANNON = "b1019";
	public const string ALLIANCE = "b1020";
}
