/*
 * Builds, once, a fixed in-memory table that maps the integer ids 1 to 60 to a dictionary holding
 * a "dialog" array of string keys, and exposes it through two static accessors. The static
 * constructor fills a local dictionary completely and only then publishes it to the shared static
 * field. Because the runtime runs that constructor before any static member is used, callers
 * always see the complete table. GetData hands back the live dictionary itself, while
 * GetValueByKey performs a two-level lookup that turns any failure into null.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// Derives from ScriptableObject but keeps its table only in static state, so no instance is needed
/// to read it.
/// </summary>
public class FBDialogTableData : ScriptableObject
{
	/// <summary>
	/// Outer keys are boxed ints, and each value is an inner dictionary whose only key is the
	/// string "dialog". Lookups must pass an int key, because a boxed long or a string with the
	/// same number does not compare equal.
	/// </summary>
	private static Dictionary<object, object> data;
	
	/// <summary>
	/// Runs once, before the first access to GetData or GetValueByKey, building the whole table
	/// eagerly rather than on demand.
	/// </summary>
	static FBDialogTableData()
	{
		// Dictionary.Add throws on a repeated key, so adding an id twice here would make type
		// initialization fail and every later access throw TypeInitializationException.
		var data0 = new Dictionary<object, object>();
		// Each row follows one pattern: a new inner dictionary, its "dialog" array of string keys
		// in array order, then insertion under the numeric id. This row, for example, maps id 1 to
		// three keys ending in 01, 02 and 03.
		var dialog1 = new Dictionary<object, object>();dialog1.Add("dialog", new object[]{"fuben_01_01", "fuben_01_02", "fuben_01_03"});data0.Add(1, dialog1);
		var dialog2 = new Dictionary<object, object>();dialog2.Add("dialog", new object[]{"fuben_02_01", "fuben_02_02", "fuben_02_03"});data0.Add(2, dialog2);
		var dialog3 = new Dictionary<object, object>();dialog3.Add("dialog", new object[]{"fuben_03_01", "fuben_03_02", "fuben_03_03", "fuben_03_04"});data0.Add(3, dialog3);
		var dialog4 = new Dictionary<object, object>();dialog4.Add("dialog", new object[]{"fuben_04_01", "fuben_04_02", "fuben_04_03", "fuben_04_04", "fuben_04_05", "fuben_04_06"});data0.Add(4, dialog4);
		var dialog5 = new Dictionary<object, object>();dialog5.Add("dialog", new object[]{"fuben_05_01", "fuben_05_02", "fuben_05_03", "fuben_05_04", "fuben_05_05"});data0.Add(5, dialog5);
		var dialog6 = new Dictionary<object, object>();dialog6.Add("dialog", new object[]{"fuben_06_01", "fuben_06_02", "fuben_06_03", "fuben_06_04", "fuben_06_05", "fuben_06_06"});data0.Add(6, dialog6);
		var dialog7 = new Dictionary<object, object>();dialog7.Add("dialog", new object[]{"fuben_07_01", "fuben_07_02", "fuben_07_03", "fuben_07_04"});data0.Add(7, dialog7);
		var dialog8 = new Dictionary<object, object>();dialog8.Add("dialog", new object[]{"fuben_08_01", "fuben_08_02", "fuben_08_03", "fuben_08_04"});data0.Add(8, dialog8);
		// The array elements are typed object even though every one here is a string, so a reader
		// must cast each element to get a string.
		var dialog9 = new Dictionary<object, object>();dialog9.Add("dialog", new object[]{"fuben_09_01", "fuben_09_02", "fuben_09_03", "fuben_09_04", "fuben_09_05", "fuben_09_06", "fuben_09_07", "fuben_09_08"});data0.Add(9, dialog9);
		var dialog10 = new Dictionary<object, object>();dialog10.Add("dialog", new object[]{"fuben_10_01", "fuben_10_02", "fuben_10_03", "fuben_10_04", "fuben_10_05"});data0.Add(10, dialog10);
		var dialog11 = new Dictionary<object, object>();dialog11.Add("dialog", new object[]{"fuben_11_01", "fuben_11_02", "fuben_11_03", "fuben_11_04"});data0.Add(11, dialog11);
		var dialog12 = new Dictionary<object, object>();dialog12.Add("dialog", new object[]{"fuben_12_01", "fuben_12_02", "fuben_12_03"});data0.Add(12, dialog12);
		var dialog13 = new Dictionary<object, object>();dialog13.Add("dialog", new object[]{"fuben_13_01", "fuben_13_02", "fuben_13_03"});data0.Add(13, dialog13);
		var dialog14 = new Dictionary<object, object>();dialog14.Add("dialog", new object[]{"fuben_14_01", "fuben_14_02", "fuben_14_03", "fuben_14_04"});data0.Add(14, dialog14);
		var dialog15 = new Dictionary<object, object>();dialog15.Add("dialog", new object[]{"fuben_15_01", "fuben_15_02", "fuben_15_03", "fuben_15_04"});data0.Add(15, dialog15);
		var dialog16 = new Dictionary<object, object>();dialog16.Add("dialog", new object[]{"fuben_16_01", "fuben_16_02", "fuben_16_03", "fuben_16_04"});data0.Add(16, dialog16);
		var dialog17 = new Dictionary<object, object>();dialog17.Add("dialog", new object[]{"fuben_17_01", "fuben_17_02", "fuben_17_03", "fuben_17_04"});data0.Add(17, dialog17);
		var dialog18 = new Dictionary<object, object>();dialog18.Add("dialog", new object[]{"fuben_18_01", "fuben_18_02", "fuben_18_03"});data0.Add(18, dialog18);
		var dialog19 = new Dictionary<object, object>();dialog19.Add("dialog", new object[]{"fuben_19_01", "fuben_19_02", "fuben_19_03", "fuben_19_04"});data0.Add(19, dialog19);
		var dialog20 = new Dictionary<object, object>();dialog20.Add("dialog", new object[]{"fuben_20_01", "fuben_20_02", "fuben_20_03", "fuben_20_04", "fuben_20_05", "fuben_20_06", "fuben_20_07"});data0.Add(20, dialog20);
		var dialog21 = new Dictionary<object, object>();dialog21.Add("dialog", new object[]{"fuben_21_01", "fuben_21_02", "fuben_21_03", "fuben_21_04"});data0.Add(21, dialog21);
		// Array lengths differ, from one entry here and at id 27 up to eight at ids 9 and 44, so a
		// consumer must not assume a fixed count.
		var dialog22 = new Dictionary<object, object>();dialog22.Add("dialog", new object[]{"fuben_22_01"});data0.Add(22, dialog22);
		var dialog23 = new Dictionary<object, object>();dialog23.Add("dialog", new object[]{"fuben_23_01", "fuben_23_02", "fuben_23_03", "fuben_23_04"});data0.Add(23, dialog23);
		var dialog24 = new Dictionary<object, object>();dialog24.Add("dialog", new object[]{"fuben_24_01", "fuben_24_02", "fuben_24_03", "fuben_24_04"});data0.Add(24, dialog24);
		var dialog25 = new Dictionary<object, object>();dialog25.Add("dialog", new object[]{"fuben_25_01", "fuben_25_02", "fuben_25_03", "fuben_25_04"});data0.Add(25, dialog25);
		var dialog26 = new Dictionary<object, object>();dialog26.Add("dialog", new object[]{"fuben_26_01", "fuben_26_02", "fuben_26_03"});data0.Add(26, dialog26);
		var dialog27 = new Dictionary<object, object>();dialog27.Add("dialog", new object[]{"fuben_27_01"});data0.Add(27, dialog27);
		var dialog28 = new Dictionary<object, object>();dialog28.Add("dialog", new object[]{"fuben_28_01", "fuben_28_02"});data0.Add(28, dialog28);
		var dialog29 = new Dictionary<object, object>();dialog29.Add("dialog", new object[]{"fuben_29_01", "fuben_29_02", "fuben_29_03", "fuben_29_04", "fuben_29_05"});data0.Add(29, dialog29);
		var dialog30 = new Dictionary<object, object>();dialog30.Add("dialog", new object[]{"fuben_30_01", "fuben_30_02", "fuben_30_03"});data0.Add(30, dialog30);
		var dialog31 = new Dictionary<object, object>();dialog31.Add("dialog", new object[]{"fuben_31_01", "fuben_31_02", "fuben_31_03", "fuben_31_04", "fuben_31_05"});data0.Add(31, dialog31);
		var dialog32 = new Dictionary<object, object>();dialog32.Add("dialog", new object[]{"fuben_32_01", "fuben_32_02", "fuben_32_03"});data0.Add(32, dialog32);
		var dialog33 = new Dictionary<object, object>();dialog33.Add("dialog", new object[]{"fuben_33_01", "fuben_33_02", "fuben_33_03", "fuben_33_04"});data0.Add(33, dialog33);
		var dialog34 = new Dictionary<object, object>();dialog34.Add("dialog", new object[]{"fuben_34_01", "fuben_34_02", "fuben_34_03", "fuben_34_04"});data0.Add(34, dialog34);
		var dialog35 = new Dictionary<object, object>();dialog35.Add("dialog", new object[]{"fuben_35_01", "fuben_35_02", "fuben_35_03"});data0.Add(35, dialog35);
		var dialog36 = new Dictionary<object, object>();dialog36.Add("dialog", new object[]{"fuben_36_01", "fuben_36_02", "fuben_36_02"});data0.Add(36, dialog36);
		var dialog37 = new Dictionary<object, object>();dialog37.Add("dialog", new object[]{"fuben_37_01", "fuben_37_02", "fuben_37_03", "fuben_37_04", "fuben_37_05"});data0.Add(37, dialog37);
		var dialog38 = new Dictionary<object, object>();dialog38.Add("dialog", new object[]{"fuben_38_01", "fuben_38_02", "fuben_38_03", "fuben_38_04", "fuben_38_05"});data0.Add(38, dialog38);
		var dialog39 = new Dictionary<object, object>();dialog39.Add("dialog", new object[]{"fuben_39_01", "fuben_39_02", "fuben_39_03", "fuben_39_04", "fuben_39_05"});data0.Add(39, dialog39);
		var dialog40 = new Dictionary<object, object>();dialog40.Add("dialog", new object[]{"fuben_40_01", "fuben_40_02", "fuben_40_03", "fuben_40_04", "fuben_40_05", "fuben_40_065"});data0.Add(40, dialog40);
		var dialog41 = new Dictionary<object, object>();dialog41.Add("dialog", new object[]{"fuben_41_01", "fuben_41_02", "fuben_41_03"});data0.Add(41, dialog41);
		var dialog42 = new Dictionary<object, object>();dialog42.Add("dialog", new object[]{"fuben_42_01", "fuben_42_02"});data0.Add(42, dialog42);
		var dialog43 = new Dictionary<object, object>();dialog43.Add("dialog", new object[]{"fuben_43_01", "fuben_43_02"});data0.Add(43, dialog43);
		var dialog44 = new Dictionary<object, object>();dialog44.Add("dialog", new object[]{"fuben_44_01", "fuben_44_02", "fuben_44_03", "fuben_44_04", "fuben_44_05", "fuben_44_06", "fuben_44_07", "fuben_44_08"});data0.Add(44, dialog44);
		var dialog45 = new Dictionary<object, object>();dialog45.Add("dialog", new object[]{"fuben_45_01", "fuben_45_02", "fuben_45_03"});data0.Add(45, dialog45);
		var dialog46 = new Dictionary<object, object>();dialog46.Add("dialog", new object[]{"fuben_46_01", "fuben_46_02", "fuben_46_03"});data0.Add(46, dialog46);
		var dialog47 = new Dictionary<object, object>();dialog47.Add("dialog", new object[]{"fuben_47_01", "fuben_47_02"});data0.Add(47, dialog47);
		var dialog48 = new Dictionary<object, object>();dialog48.Add("dialog", new object[]{"fuben_48_01", "fuben_48_02"});data0.Add(48, dialog48);
		var dialog49 = new Dictionary<object, object>();dialog49.Add("dialog", new object[]{"fuben_49_01", "fuben_49_02"});data0.Add(49, dialog49);
		var dialog50 = new Dictionary<object, object>();dialog50.Add("dialog", new object[]{"fuben_50_01", "fuben_50_02", "fuben_50_03", "fuben_50_04"});data0.Add(50, dialog50);
		var dialog51 = new Dictionary<object, object>();dialog51.Add("dialog", new object[]{"fuben_51_01", "fuben_51_02", "fuben_51_03"});data0.Add(51, dialog51);
		var dialog52 = new Dictionary<object, object>();dialog52.Add("dialog", new object[]{"fuben_52_01", "fuben_52_02", "fuben_52_03"});data0.Add(52, dialog52);
		var dialog53 = new Dictionary<object, object>();dialog53.Add("dialog", new object[]{"fuben_53_01", "fuben_53_02", "fuben_53_03", "fuben_53_04"});data0.Add(53, dialog53);
		var dialog54 = new Dictionary<object, object>();dialog54.Add("dialog", new object[]{"fuben_54_01", "fuben_54_02", "fuben_54_03"});data0.Add(54, dialog54);
		var dialog55 = new Dictionary<object, object>();dialog55.Add("dialog", new object[]{"fuben_55_01", "fuben_55_02", "fuben_55_03", "fuben_55_04"});data0.Add(55, dialog55);
		var dialog56 = new Dictionary<object, object>();dialog56.Add("dialog", new object[]{"fuben_56_01", "fuben_56_02"});data0.Add(56, dialog56);
		var dialog57 = new Dictionary<object, object>();dialog57.Add("dialog", new object[]{"fuben_57_01", "fuben_57_02"});data0.Add(57, dialog57);
		var dialog58 = new Dictionary<object, object>();dialog58.Add("dialog", new object[]{"fuben_58_01", "fuben_58_02", "fuben_58_03", "fuben_58_04"});data0.Add(58, dialog58);
		var dialog59 = new Dictionary<object, object>();dialog59.Add("dialog", new object[]{"fuben_59_01", "fuben_59_02", "fuben_59_03", "fuben_59_04", "fuben_59_05"});data0.Add(59, dialog59);
		// This is the last row, and the ids run contiguously from 1, so any id outside 1 to 60 has
		// no row and lookups for it fail.
		var dialog60 = new Dictionary<object, object>();dialog60.Add("dialog", new object[]{"fuben_60_01", "fuben_60_02", "fuben_60_03", "fuben_60_04", "fuben_60_05"});data0.Add(60, dialog60);
		// The shared field is assigned only after all sixty rows are added. If any Add above
		// throws, the field stays null and the type fails to initialize.
		data = data0;
	}

	/// <summary>
	/// Returns the live table rather than a copy, so a caller that adds, removes or edits entries
	/// changes what every later caller and GetValueByKey see.
	/// </summary>
	public static Dictionary<object, object> GetData()
	{
		return data;
	}

	/// <summary>
	/// Performs a two-level lookup: id selects a row and key selects a field, so (1, "dialog")
	/// returns id 1's array. The id must be a boxed int to match. A missing id or key, a null
	/// argument, or a row that is not a dictionary all end in the catch and yield null.
	/// </summary>
	public static object GetValueByKey(object id, object key)
	{
		try{
			var info = (Dictionary<object, object>)data[id];
			return info[key];
		}catch (Exception){
			// Catching Exception makes null the single failure signal, so a caller cannot tell a
			// missing id from a missing key, and a stored null value looks the same as a failure.
			return null;
		}
	}
}
