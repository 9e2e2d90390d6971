/*
 * Building type that adds nothing to BuildingBase.
 */
using UnityEngine;

public class DecorationBuilding : BuildingBase
{
}
