using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// FubenPLine data file.
/// </summary>
public partial class FubenPLineData : ScriptableObject
{
    /// <summary>
    /// Static, so every asset instance shares one table; starts empty.
    /// </summary>
    private static Dictionary<object, object> data = new Dictionary<object, object>
    {
        
    };
}
