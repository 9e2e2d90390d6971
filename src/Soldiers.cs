/*
 * Declares five empty Soldier subclasses that add no members of their own.
 */
#pragma warning disable
using UnityEngine;
 

public class BombBot : Soldier{
}

public class Firebat:Soldier{
}

public class Marine : Soldier{
}

public class Medic:Soldier {
}

public class Sniper:Soldier {
}
