/*
 * Key names for a soldier record's id, amount, x and y fields.
 */
using UnityEngine;


//士兵参数
public class SoldierConsts
{
    public const string SOLDIER_ID = "id";
    public const string SOLDIER_AMOUNT = "amount";
    public const string SOLDIER_X = "x";
    public const string SOLDIER_Y = "y";
}
