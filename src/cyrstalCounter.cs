/*
 * Spins its object about its local up axis at -60 degrees per second.
 */
using UnityEngine;

public class cyrstalCounter : MonoBehaviour
{
    void FixedUpdate()
    {
        transform.Rotate(Vector3.up, -60 * Time.fixedDeltaTime);
    }
}
