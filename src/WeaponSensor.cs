using UnityEngine;


public class WeaponSensor : MonoBehaviour
{

    public Weapon weapon;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    /// <summary>
    /// Range triggers are ignored until a weapon is assigned.
    /// </summary>
    public void OnTriggerEnter(Collider col)
    {
        if (weapon == null)
        {
            return;
        }
        weapon.OnColliderEnter(col);
    }

    /// <summary>
    /// Exit events are forwarded so the weapon can drop soldiers that leave range.
    /// </summary>
    public void OnTriggerExit(Collider col)
    {
        if (weapon == null)
        {
            return;
        }
        weapon.OnColliderExit(col);
    }
}
