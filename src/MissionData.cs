using UnityEngine;
using System.Collections.Generic;
using System.Xml.Serialization;

public partial class MissionData : ScriptableObject 
{
	
	/// <summary>
	/// Static, so one table is shared by every MissionData instance; it starts null.
	/// </summary>
	private static Dictionary<object, object> data;

	
}
