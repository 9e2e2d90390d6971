/*
 * PvP fight initializer whose attacker and defender overrides only call the base versions.
 */
using System.Collections.Generic;

public class PvpInitializer : FightInitializer
{
	protected override void InitAttackerData(Dictionary<string, object> dict)
	{
		base.InitAttackerData(dict);
	}
	
	protected override void InitDefenderData(Dictionary<string, object> dict)
	{
		base.InitDefenderData(dict);
	}
}
