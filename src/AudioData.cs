/*
 * Builds a fixed lookup table from short string ids such as "m047" to small dictionaries, each
 * holding a single "path" entry that names an .ogg file by folder and file name. The static
 * constructor fills the table once, before the first use of any static member. GetData hands out
 * that shared table, and GetValueByKey reads one field from one entry, returning null instead of
 * throwing when the id or field is missing. Nothing needs to be called first, and no instance of
 * the class is ever needed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Derives from ScriptableObject but declares only static members, so callers reach the table
/// through the type name alone and never need an asset instance.
/// </summary>
public class AudioData : ScriptableObject
{
	/// <summary>
	/// Outer keys are the string ids and values are inner Dictionary&lt;object, object&gt; maps.
	/// Lookups use object equality, so the string "m047" matches but an integer 47 does not.
	/// </summary>
	private static Dictionary<object, object> data;
	/// <summary>
	/// Runs once per application domain before the first access to GetData or GetValueByKey. The
	/// runtime makes this first run thread-safe. Dictionary.Add throws on a repeated id, so adding
	/// a second entry with an id already used would make the static constructor fail. After that
	/// the type cannot be used at all, which is why each new id must be checked against every
	/// existing one.
	/// </summary>
	static AudioData ()
	{
		// Entries go into a local dictionary and are published to the static field only at the
		// end, so data is assigned only once every Add has succeeded.
		var __data = new Dictionary<object, object> ();
		// Each entry wraps a verbatim string path in its own inner dictionary under the field name
		// "path". For example, GetValueByKey("m047", "path") returns "choose/b1004chk.ogg". Paths
		// are relative, use forward slashes and keep the file extension.
		__data.Add ("m047", new Dictionary<object, object> {
			{ "path", @"choose/b1004chk.ogg" },
		});
		__data.Add ("m046", new Dictionary<object, object> {
			{ "path", @"choose/b1003chk.ogg" },
		});
		__data.Add ("m045", new Dictionary<object, object> {
			{ "path", @"choose/b1002chk.ogg" },
		});
		__data.Add ("m044", new Dictionary<object, object> {
			{ "path", @"choose/b1001chk.ogg" },
		});
		// Ids m040 to m043 form two pairs that share files: m040 and m041 both give
		// attack/s015atk1.ogg, and m042 and m043 both give attack/s015atk2.ogg. Several distinct
		// ids pointing at one file is normal throughout this table, so changing one path does not
		// change the others.
		__data.Add ("m043", new Dictionary<object, object> {
			{ "path", @"attack/s015atk2.ogg" },
		});
		__data.Add ("m042", new Dictionary<object, object> {
			{ "path", @"attack/s015atk2.ogg" },
		});
		__data.Add ("m041", new Dictionary<object, object> {
			{ "path", @"attack/s015atk1.ogg" },
		});
		__data.Add ("m040", new Dictionary<object, object> {
			{ "path", @"attack/s015atk1.ogg" },
		});
		// Ids are not added in numeric order. Anything that enumerates GetData should not rely on
		// the enumeration order matching id order.
		__data.Add ("m160", new Dictionary<object, object> {
			{ "path", @"UI/UI_qvxiaojz.ogg" },
		});
		__data.Add ("m161", new Dictionary<object, object> {
			{ "path", @"UI/UI_renkoubz.ogg" },
		});
		__data.Add ("m162", new Dictionary<object, object> {
			{ "path", @"UI/UI_score.ogg" },
		});
		__data.Add ("m163", new Dictionary<object, object> {
			{ "path", @"UI/UI_scoreend.ogg" },
		});
		__data.Add ("m164", new Dictionary<object, object> {
			{ "path", @"UI/UI_shengjiwc.ogg" },
		});
		// The order folder entries start here. Their ids are spread across the whole constructor
		// rather than grouped together.
		__data.Add ("m126", new Dictionary<object, object> {
			{ "path", @"order/s011od1.ogg" },
		});
		__data.Add ("m049", new Dictionary<object, object> {
			{ "path", @"choose/b1006chk.ogg" },
		});
		__data.Add ("m048", new Dictionary<object, object> {
			{ "path", @"choose/b1005chk.ogg" },
		});
		__data.Add ("m127", new Dictionary<object, object> {
			{ "path", @"order/s011od2.ogg" },
		});
		__data.Add ("m110", new Dictionary<object, object> {
			{ "path", @"order/s003od3.ogg" },
		});
		__data.Add ("m168", new Dictionary<object, object> {
			{ "path", @"UI/UI_yanjiuwc.ogg" },
		});
		// The choose folder has a second naming pattern without the chk suffix. Ids m073, m074 and
		// m076 all resolve to choose/s011ch.ogg, and m068 and m069 share choose/s005ch.ogg.
		__data.Add ("m072", new Dictionary<object, object> {
			{ "path", @"choose/s010ch.ogg" },
		});
		__data.Add ("m073", new Dictionary<object, object> {
			{ "path", @"choose/s011ch.ogg" },
		});
		__data.Add ("m070", new Dictionary<object, object> {
			{ "path", @"choose/s008ch.ogg" },
		});
		__data.Add ("m071", new Dictionary<object, object> {
			{ "path", @"choose/s009ch.ogg" },
		});
		__data.Add ("m076", new Dictionary<object, object> {
			{ "path", @"choose/s011ch.ogg" },
		});
		__data.Add ("m077", new Dictionary<object, object> {
			{ "path", @"choose/s015ch.ogg" },
		});
		__data.Add ("m074", new Dictionary<object, object> {
			{ "path", @"choose/s011ch.ogg" },
		});
		__data.Add ("m075", new Dictionary<object, object> {
			{ "path", @"choose/s013ch.ogg" },
		});
		// The die folder holds two kinds of files, numbered explo files (m170 to m177) and files
		// ending in die.
		__data.Add ("m173", new Dictionary<object, object> {
			{ "path", @"die/explo4.ogg" },
		});
		__data.Add ("m128", new Dictionary<object, object> {
			{ "path", @"order/s011od3.ogg" },
		});
		__data.Add ("m078", new Dictionary<object, object> {
			{ "path", @"die/s001die1.ogg" },
		});
		__data.Add ("m079", new Dictionary<object, object> {
			{ "path", @"die/s001die2.ogg" },
		});
		__data.Add ("m177", new Dictionary<object, object> {
			{ "path", @"die/explo8.ogg" },
		});
		__data.Add ("m176", new Dictionary<object, object> {
			{ "path", @"die/explo7.ogg" },
		});
		__data.Add ("m175", new Dictionary<object, object> {
			{ "path", @"die/explo6.ogg" },
		});
		__data.Add ("m129", new Dictionary<object, object> {
			{ "path", @"order/s011od1.ogg" },
		});
		__data.Add ("m166", new Dictionary<object, object> {
			{ "path", @"UI/UI_shlock.ogg" },
		});
		__data.Add ("m167", new Dictionary<object, object> {
			{ "path", @"UI/UI_shout.ogg" },
		});
		__data.Add ("m069", new Dictionary<object, object> {
			{ "path", @"choose/s005ch.ogg" },
		});
		__data.Add ("m068", new Dictionary<object, object> {
			{ "path", @"choose/s005ch.ogg" },
		});
		__data.Add ("m065", new Dictionary<object, object> {
			{ "path", @"choose/s003ch.ogg" },
		});
		__data.Add ("m064", new Dictionary<object, object> {
			{ "path", @"choose/s002ch.ogg" },
		});
		__data.Add ("m067", new Dictionary<object, object> {
			{ "path", @"choose/s003ch.ogg" },
		});
		__data.Add ("m066", new Dictionary<object, object> {
			{ "path", @"choose/s004ch.ogg" },
		});
		// m059 and m060 map to b1017chk and b1018chk, and m061 and m062 continue with b1019chk and
		// b1020chk. Ids and file numbers therefore do not keep a fixed offset.
		__data.Add ("m061", new Dictionary<object, object> {
			{ "path", @"choose/b1019chk.ogg" },
		});
		__data.Add ("m060", new Dictionary<object, object> {
			{ "path", @"choose/b1018chk.ogg" },
		});
		__data.Add ("m063", new Dictionary<object, object> {
			{ "path", @"choose/s001ch.ogg" },
		});
		__data.Add ("m062", new Dictionary<object, object> {
			{ "path", @"choose/b1020chk.ogg" },
		});
		__data.Add ("m119", new Dictionary<object, object> {
			{ "path", @"order/s008od3.ogg" },
		});
		__data.Add ("m118", new Dictionary<object, object> {
			{ "path", @"order/s008od2.ogg" },
		});
		__data.Add ("m018", new Dictionary<object, object> {
			{ "path", @"attack/s009atk1.ogg" },
		});
		__data.Add ("m019", new Dictionary<object, object> {
			{ "path", @"attack/s009atk1.ogg" },
		});
		__data.Add ("m172", new Dictionary<object, object> {
			{ "path", @"die/explo3.ogg" },
		});
		// m010, m011, m013 and m015 all resolve to attack/s005atk1.ogg, while m012 and m014 break
		// the run with s006 and s007.
		__data.Add ("m010", new Dictionary<object, object> {
			{ "path", @"attack/s005atk1.ogg" },
		});
		__data.Add ("m011", new Dictionary<object, object> {
			{ "path", @"attack/s005atk1.ogg" },
		});
		__data.Add ("m012", new Dictionary<object, object> {
			{ "path", @"attack/s006atk1.ogg" },
		});
		__data.Add ("m013", new Dictionary<object, object> {
			{ "path", @"attack/s005atk1.ogg" },
		});
		__data.Add ("m014", new Dictionary<object, object> {
			{ "path", @"attack/s007atk1.ogg" },
		});
		__data.Add ("m015", new Dictionary<object, object> {
			{ "path", @"attack/s005atk1.ogg" },
		});
		__data.Add ("m016", new Dictionary<object, object> {
			{ "path", @"attack/s008atk1.ogg" },
		});
		__data.Add ("m017", new Dictionary<object, object> {
			{ "path", @"attack/s008atk1.ogg" },
		});
		// The war, bg and put folders appear only in the m141 to m147 range plus a few later ids
		// (m185, m187).
		__data.Add ("m146", new Dictionary<object, object> {
			{ "path", @"war/win.ogg" },
		});
		__data.Add ("m147", new Dictionary<object, object> {
			{ "path", @"war/failed.ogg" },
		});
		__data.Add ("m144", new Dictionary<object, object> {
			{ "path", @"bg/login.ogg" },
		});
		__data.Add ("m145", new Dictionary<object, object> {
			{ "path", @"war/war.ogg" },
		});
		__data.Add ("m142", new Dictionary<object, object> {
			{ "path", @"put/put2.ogg" },
		});
		__data.Add ("m143", new Dictionary<object, object> {
			{ "path", @"bg/info_city.ogg" },
		});
		__data.Add ("m140", new Dictionary<object, object> {
			{ "path", @"order/s015od3.ogg" },
		});
		__data.Add ("m141", new Dictionary<object, object> {
			{ "path", @"put/put1.ogg" },
		});
		__data.Add ("m148", new Dictionary<object, object> {
			{ "path", @"UI/build_move.ogg" },
		});
		__data.Add ("m149", new Dictionary<object, object> {
			{ "path", @"UI/build_put.ogg" },
		});
		__data.Add ("m124", new Dictionary<object, object> {
			{ "path", @"order/s010od2.ogg" },
		});
		__data.Add ("m125", new Dictionary<object, object> {
			{ "path", @"order/s010od3.ogg" },
		});
		// m001, m002 and m009 all share attack/s001atk1.ogg, even though they are added far apart
		// in the list.
		__data.Add ("m009", new Dictionary<object, object> {
			{ "path", @"attack/s001atk1.ogg" },
		});
		__data.Add ("m008", new Dictionary<object, object> {
			{ "path", @"attack/s004atk1.ogg" },
		});
		__data.Add ("m120", new Dictionary<object, object> {
			{ "path", @"order/s009od1.ogg" },
		});
		__data.Add ("m121", new Dictionary<object, object> {
			{ "path", @"order/s009od2.ogg" },
		});
		__data.Add ("m122", new Dictionary<object, object> {
			{ "path", @"order/s009od3.ogg" },
		});
		__data.Add ("m123", new Dictionary<object, object> {
			{ "path", @"order/s010od1.ogg" },
		});
		// The lowest ids, m001 to m007, are added after higher ones. This makes no difference to
		// lookups, which go by key rather than position.
		__data.Add ("m003", new Dictionary<object, object> {
			{ "path", @"attack/s002atk1.ogg" },
		});
		__data.Add ("m002", new Dictionary<object, object> {
			{ "path", @"attack/s001atk1.ogg" },
		});
		__data.Add ("m001", new Dictionary<object, object> {
			{ "path", @"attack/s001atk1.ogg" },
		});
		__data.Add ("m007", new Dictionary<object, object> {
			{ "path", @"attack/s003atk2.ogg" },
		});
		__data.Add ("m006", new Dictionary<object, object> {
			{ "path", @"attack/s003atk1.ogg" },
		});
		__data.Add ("m005", new Dictionary<object, object> {
			{ "path", @"attack/s003atk1.ogg" },
		});
		__data.Add ("m004", new Dictionary<object, object> {
			{ "path", @"attack/s002atk1.ogg" },
		});
		__data.Add ("m170", new Dictionary<object, object> {
			{ "path", @"die/explo1.ogg" },
		});
		// m091 and m092 share die/s011die1.ogg, and m093 and m094 share die/s013die1.ogg.
		__data.Add ("m090", new Dictionary<object, object> {
			{ "path", @"die/s010die1.ogg" },
		});
		__data.Add ("m091", new Dictionary<object, object> {
			{ "path", @"die/s011die1.ogg" },
		});
		__data.Add ("m092", new Dictionary<object, object> {
			{ "path", @"die/s011die1.ogg" },
		});
		__data.Add ("m093", new Dictionary<object, object> {
			{ "path", @"die/s013die1.ogg" },
		});
		__data.Add ("m094", new Dictionary<object, object> {
			{ "path", @"die/s013die1.ogg" },
		});
		__data.Add ("m095", new Dictionary<object, object> {
			{ "path", @"die/s015die1.ogg" },
		});
		__data.Add ("m096", new Dictionary<object, object> {
			{ "path", @"order/s001od1.ogg" },
		});
		__data.Add ("m097", new Dictionary<object, object> {
			{ "path", @"order/s001od2.ogg" },
		});
		__data.Add ("m098", new Dictionary<object, object> {
			{ "path", @"order/s001od3.ogg" },
		});
		__data.Add ("m099", new Dictionary<object, object> {
			{ "path", @"order/s002od1.ogg" },
		});
		__data.Add ("m151", new Dictionary<object, object> {
			{ "path", @"UI/UI_btn1.ogg" },
		});
		__data.Add ("m150", new Dictionary<object, object> {
			{ "path", @"UI/building.ogg" },
		});
		__data.Add ("m153", new Dictionary<object, object> {
			{ "path", @"UI/UI_buduibgj.ogg" },
		});
		__data.Add ("m152", new Dictionary<object, object> {
			{ "path", @"UI/UI_btn2.ogg" },
		});
		__data.Add ("m155", new Dictionary<object, object> {
			{ "path", @"UI/UI_error.ogg" },
		});
		__data.Add ("m154", new Dictionary<object, object> {
			{ "path", @"UI/UI_buhefa.ogg" },
		});
		__data.Add ("m157", new Dictionary<object, object> {
			{ "path", @"UI/UI_nengliangbz.ogg" },
		});
		__data.Add ("m156", new Dictionary<object, object> {
			{ "path", @"UI/UI_jiesuowc.ogg" },
		});
		__data.Add ("m159", new Dictionary<object, object> {
			{ "path", @"UI/UI_tianranqibz.ogg" },
		});
		__data.Add ("m158", new Dictionary<object, object> {
			{ "path", @"UI/UI_shuijingbz.ogg" },
		});
		// m132 to m137 repeat the three files order/s013od1, od2 and od3 twice, in reverse order
		// within this block.
		__data.Add ("m137", new Dictionary<object, object> {
			{ "path", @"order/s013od3.ogg" },
		});
		__data.Add ("m136", new Dictionary<object, object> {
			{ "path", @"order/s013od2.ogg" },
		});
		__data.Add ("m135", new Dictionary<object, object> {
			{ "path", @"order/s013od1.ogg" },
		});
		__data.Add ("m134", new Dictionary<object, object> {
			{ "path", @"order/s013od3.ogg" },
		});
		__data.Add ("m133", new Dictionary<object, object> {
			{ "path", @"order/s013od2.ogg" },
		});
		__data.Add ("m132", new Dictionary<object, object> {
			{ "path", @"order/s013od1.ogg" },
		});
		__data.Add ("m131", new Dictionary<object, object> {
			{ "path", @"order/s011od3.ogg" },
		});
		__data.Add ("m130", new Dictionary<object, object> {
			{ "path", @"order/s011od2.ogg" },
		});
		__data.Add ("m139", new Dictionary<object, object> {
			{ "path", @"order/s015od2.ogg" },
		});
		__data.Add ("m138", new Dictionary<object, object> {
			{ "path", @"order/s015od1.ogg" },
		});
		// m083, m085, m086 and m087 all map to die/s003die2.ogg. m084, which lies between them
		// numerically, points elsewhere.
		__data.Add ("m083", new Dictionary<object, object> {
			{ "path", @"die/s003die2.ogg" },
		});
		__data.Add ("m082", new Dictionary<object, object> {
			{ "path", @"die/s003die1.ogg" },
		});
		__data.Add ("m081", new Dictionary<object, object> {
			{ "path", @"die/s002die2.ogg" },
		});
		__data.Add ("m080", new Dictionary<object, object> {
			{ "path", @"die/s002die1.ogg" },
		});
		__data.Add ("m087", new Dictionary<object, object> {
			{ "path", @"die/s003die2.ogg" },
		});
		__data.Add ("m086", new Dictionary<object, object> {
			{ "path", @"die/s003die2.ogg" },
		});
		__data.Add ("m085", new Dictionary<object, object> {
			{ "path", @"die/s003die2.ogg" },
		});
		__data.Add ("m084", new Dictionary<object, object> {
			{ "path", @"die/s004die1.ogg" },
		});
		__data.Add ("m089", new Dictionary<object, object> {
			{ "path", @"die/s009die1.ogg" },
		});
		__data.Add ("m088", new Dictionary<object, object> {
			{ "path", @"die/s008die1.ogg" },
		});
		__data.Add ("m102", new Dictionary<object, object> {
			{ "path", @"order/s003od1.ogg" },
		});
		__data.Add ("m103", new Dictionary<object, object> {
			{ "path", @"order/s003od2.ogg" },
		});
		__data.Add ("m100", new Dictionary<object, object> {
			{ "path", @"order/s002od2.ogg" },
		});
		__data.Add ("m101", new Dictionary<object, object> {
			{ "path", @"order/s002od3.ogg" },
		});
		// m102 to m116 cycle repeatedly through order/s003od1, od2 and od3, so many ids in this
		// range share only three files.
		__data.Add ("m106", new Dictionary<object, object> {
			{ "path", @"order/s003od2.ogg" },
		});
		__data.Add ("m107", new Dictionary<object, object> {
			{ "path", @"order/s003od3.ogg" },
		});
		__data.Add ("m104", new Dictionary<object, object> {
			{ "path", @"order/s003od3.ogg" },
		});
		__data.Add ("m105", new Dictionary<object, object> {
			{ "path", @"order/s003od1.ogg" },
		});
		__data.Add ("m108", new Dictionary<object, object> {
			{ "path", @"order/s003od1.ogg" },
		});
		__data.Add ("m109", new Dictionary<object, object> {
			{ "path", @"order/s003od2.ogg" },
		});
		// m178 to m180 use attack/fight1, fight2 and fight3 rather than the numbered attack files.
		__data.Add ("m179", new Dictionary<object, object> {
			{ "path", @"attack/fight2.ogg" },
		});
		__data.Add ("m178", new Dictionary<object, object> {
			{ "path", @"attack/fight1.ogg" },
		});
		__data.Add ("m169", new Dictionary<object, object> {
			{ "path", @"UI/UI_zhanbao.ogg" },
		});
		__data.Add ("m165", new Dictionary<object, object> {
			{ "path", @"UI/UI_shin.ogg" },
		});
		__data.Add ("m036", new Dictionary<object, object> {
			{ "path", @"attack/s014atk1.ogg" },
		});
		__data.Add ("m037", new Dictionary<object, object> {
			{ "path", @"attack/s013atk1.ogg" },
		});
		__data.Add ("m034", new Dictionary<object, object> {
			{ "path", @"attack/s013atk2.ogg" },
		});
		__data.Add ("m035", new Dictionary<object, object> {
			{ "path", @"attack/s013atk2.ogg" },
		});
		__data.Add ("m032", new Dictionary<object, object> {
			{ "path", @"attack/s013atk1.ogg" },
		});
		__data.Add ("m033", new Dictionary<object, object> {
			{ "path", @"attack/s013atk1.ogg" },
		});
		__data.Add ("m030", new Dictionary<object, object> {
			{ "path", @"attack/s012atk1.ogg" },
		});
		__data.Add ("m031", new Dictionary<object, object> {
			{ "path", @"attack/s011atk2.ogg" },
		});
		__data.Add ("m171", new Dictionary<object, object> {
			{ "path", @"die/explo2.ogg" },
		});
		__data.Add ("m038", new Dictionary<object, object> {
			{ "path", @"attack/s013atk2.ogg" },
		});
		__data.Add ("m039", new Dictionary<object, object> {
			{ "path", @"attack/s013atk2.ogg" },
		});
		__data.Add ("m054", new Dictionary<object, object> {
			{ "path", @"choose/b1011chk.ogg" },
		});
		__data.Add ("m055", new Dictionary<object, object> {
			{ "path", @"choose/b1012chk.ogg" },
		});
		__data.Add ("m056", new Dictionary<object, object> {
			{ "path", @"choose/b1013chk.ogg" },
		});
		__data.Add ("m057", new Dictionary<object, object> {
			{ "path", @"choose/b1014chk.ogg" },
		});
		__data.Add ("m050", new Dictionary<object, object> {
			{ "path", @"choose/b1007chk.ogg" },
		});
		__data.Add ("m051", new Dictionary<object, object> {
			{ "path", @"choose/b1008chk.ogg" },
		});
		__data.Add ("m052", new Dictionary<object, object> {
			{ "path", @"choose/b1009chk.ogg" },
		});
		__data.Add ("m053", new Dictionary<object, object> {
			{ "path", @"choose/b1010chk.ogg" },
		});
		__data.Add ("m115", new Dictionary<object, object> {
			{ "path", @"order/s003od2.ogg" },
		});
		__data.Add ("m114", new Dictionary<object, object> {
			{ "path", @"order/s003od1.ogg" },
		});
		__data.Add ("m117", new Dictionary<object, object> {
			{ "path", @"order/s008od1.ogg" },
		});
		__data.Add ("m116", new Dictionary<object, object> {
			{ "path", @"order/s003od3.ogg" },
		});
		__data.Add ("m058", new Dictionary<object, object> {
			{ "path", @"choose/b1015chk.ogg" },
		});
		__data.Add ("m059", new Dictionary<object, object> {
			{ "path", @"choose/b1017chk.ogg" },
		});
		__data.Add ("m113", new Dictionary<object, object> {
			{ "path", @"order/s003od3.ogg" },
		});
		__data.Add ("m112", new Dictionary<object, object> {
			{ "path", @"order/s003od2.ogg" },
		});
		// m181 to m184 use file numbers above 100 (s101, s102), unlike the s0xx files used
		// elsewhere.
		__data.Add ("m182", new Dictionary<object, object> {
			{ "path", @"attack/s102atk1.ogg" },
		});
		__data.Add ("m183", new Dictionary<object, object> {
			{ "path", @"die/s101die1.ogg" },
		});
		__data.Add ("m174", new Dictionary<object, object> {
			{ "path", @"die/explo5.ogg" },
		});
		// m186 is the only UI entry above m169.
		__data.Add ("m186", new Dictionary<object, object> {
			{ "path", @"UI/wenzi.ogg" },
		});
		__data.Add ("m021", new Dictionary<object, object> {
			{ "path", @"attack/s009atk2.ogg" },
		});
		__data.Add ("m020", new Dictionary<object, object> {
			{ "path", @"attack/s009atk2.ogg" },
		});
		__data.Add ("m023", new Dictionary<object, object> {
			{ "path", @"attack/s010atk1.ogg" },
		});
		__data.Add ("m022", new Dictionary<object, object> {
			{ "path", @"attack/s010atk1.ogg" },
		});
		__data.Add ("m025", new Dictionary<object, object> {
			{ "path", @"attack/s010atk2.ogg" },
		});
		__data.Add ("m024", new Dictionary<object, object> {
			{ "path", @"attack/s010atk2.ogg" },
		});
		__data.Add ("m027", new Dictionary<object, object> {
			{ "path", @"attack/s011atk1.ogg" },
		});
		__data.Add ("m026", new Dictionary<object, object> {
			{ "path", @"attack/s011atk1.ogg" },
		});
		__data.Add ("m029", new Dictionary<object, object> {
			{ "path", @"attack/s011atk2.ogg" },
		});
		__data.Add ("m028", new Dictionary<object, object> {
			{ "path", @"attack/s011atk2.ogg" },
		});
		__data.Add ("m180", new Dictionary<object, object> {
			{ "path", @"attack/fight3.ogg" },
		});
		__data.Add ("m181", new Dictionary<object, object> {
			{ "path", @"attack/s101atk1.ogg" },
		});
		__data.Add ("m111", new Dictionary<object, object> {
			{ "path", @"order/s003od1.ogg" },
		});
		// m187 is the last war entry. The ids in use run from m001 to m187.
		__data.Add ("m187", new Dictionary<object, object> {
			{ "path", @"war/boss_war.ogg" },
		});
		__data.Add ("m184", new Dictionary<object, object> {
			{ "path", @"die/s102die1.ogg" },
		});
		__data.Add ("m185", new Dictionary<object, object> {
			{ "path", @"bg/other_city.ogg" },
		});
		// Publishes the completed table. Until this line the static field holds its default null.
		data = __data;
	}
	/// <summary>
	/// Returns the shared table itself, not a copy. Adding, removing or editing entries through the
	/// result changes what every later GetValueByKey call sees.
	/// </summary>
	public static Dictionary<object, object> GetData ()
	{
		return data;
	}
	/// <summary>
	/// Two-level lookup: id selects an entry and key selects a field within it. The only field
	/// stored is "path", so any other key yields null.
	/// </summary>
	public static object GetValueByKey (object id, object key)
	{
		// All failure cases are folded into a null return. A missing id, a null id, a missing key,
		// a null key and an entry that is not a Dictionary<object, object> all end up in the catch
		// block.
		try {
			Dictionary<object, object> data1;
			// The indexer throws KeyNotFoundException for an unknown id such as "m999". The cast
			// throws InvalidCastException if a caller of GetData has replaced an entry with
			// another type. Both are caught below.
			data1 = (Dictionary<object, object>)data [id];
			// Returns the stored object, here a string path. For example, id "m185" with key
			// "path" gives "bg/other_city.ogg". Callers must cast the result themselves.
			return data1 [key];
		} catch (Exception e) {
		}
		// Reached only after an exception. A null result therefore means the lookup failed,
		// because no stored value in the table is null.
		return null;
	}
}
