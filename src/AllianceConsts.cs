/*
 * Holds shared constants for the alliance screens: which sub-panel to open, member title codes,
 * reward package states, lowercase key names, and display text keyed by title and package state.
 */
using System.Collections.Generic;

public class AllianceConsts {

	public enum CreationAndListPanel : byte
	{
		Creation = 0,
		List = 1,
	}

	public enum MainPanel : byte
	{
		Info = 0,
		Member = 1,
		Request = 2,
		Event = 3,
		Dismiss = 4,
	}

	/// <summary>
	/// The numeric values 64, 32, 16 and 0 are the keys AllianceTitleMap uses for display names.
	/// </summary>
	public enum AllianceTitle : byte
	{
		President = 64,
		VicePresident = 32,
		Advisor= 16,
		Member=0,
	}


	public enum AlliancePackageStatus : byte
	{
		NotEnough = 0,
		CanPick = 1,
		Picked = 2,
	}

	public const int RandomNAlliance = 20;
	
	/// <summary>
	/// Several key names differ from their C# names: JungongLimit is "need_jungong", Exp is
	/// "quarks" and Rank is "alliance_top".
	/// </summary>
	public const string JungongLimit = "need_jungong";

	public const string Announcement = "title";

	public const string Level = "level";

	public const string Exp = "quarks";

	public const string BattleExp = "battle";

	public const string DonateExp = "donate";

	public const string NextExp = "next_level_quarks";

	public const string Members = "members";

	public const string AcceptJoin = "accept_join";

	public const string Icon = "icon";

	public const string CheckinReward = "sign_reward";

	public const string Id = "id";

	public const string NeedApprove = "need_approve";

	public const string Name = "name";

	public const string MaxMembers = "max_amount";

	public const string MemberAmount= "member_amount";

	public const string Rank = "alliance_top";

	/// <summary>
	/// Three join options held in list order, so code that reads an entry depends on its index.
	/// </summary>
	public static List<string > LimitationList = new List<string> {
	"任何人可加入", "申请加入", "不可加入",    
};

	public static Dictionary<AllianceTitle, string> AllianceTitleMap = new Dictionary<AllianceTitle, string>() { 
		{AllianceTitle.President, "会长"},
		{AllianceTitle.VicePresident, "副会长"},
		{AllianceTitle.Advisor, "参谋官"},
		{AllianceTitle.Member, "联盟成员"},
	};

	/// <summary>
	/// The bracketed hex codes are NGUI colour tags, with [-] ending the colour; the CanPick label
	/// has no colour tag.
	/// </summary>
	public static Dictionary<AlliancePackageStatus, string> AlliancePackageLabelMap = new Dictionary<AlliancePackageStatus, string>() {
		{AlliancePackageStatus.NotEnough, "[FF0000]不可领[-]"},
		{AlliancePackageStatus.CanPick, "领取"},
		{AlliancePackageStatus.Picked, "[717171]已领[-]"},
	};

	/// <summary>
	/// Four thresholds in ascending order, 5, 15, 35 and 50; PackageRewards holds the same number
	/// of entries.
	/// </summary>
	public static List<int> PackageRequirements = new List<int>() {5, 15, 35, 50};
	public static List<int> PackageRewards = new List<int>() {1, 5, 10, 15};
}
