using System.Collections.Generic;
using MiniJSON;
using UnityEngine;

public partial class BuildingData : ScriptableObject {
	/// <summary>
	/// Static, so shared by every instance and never serialized by Unity.
	/// </summary>
	private static Dictionary<object, object> data;
}
