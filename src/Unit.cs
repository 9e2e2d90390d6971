/*
 * An empty class whose only method is a private, empty update.
 */
using UnityEngine;

public class Unit
{
    public Unit()
    {
    }
    private void SCUpdate() { }
}
