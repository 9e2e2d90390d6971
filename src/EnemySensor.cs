/*
 * Unity component whose Start and Update hooks are empty; it does nothing.
 */
using UnityEngine;

public class EnemySensor : MonoBehaviour
{
    void Start()
    {
    }
    void Update()
    {
    }
}
