/*
 * Looks up this object's BoxCollider once in Awake and keeps it in a private field.
 */
using UnityEngine;

public class DeathTrigger : MonoBehaviour
{
    private BoxCollider collider;

    void Awake()
    {
        collider = gameObject.GetComponent<BoxCollider>();
    }
}
