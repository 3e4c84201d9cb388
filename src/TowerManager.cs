using UnityEngine;

/// <summary>
/// Holds the x margin that incoming cylinders turn back at.
/// </summary>
public class TowerManager : MonoBehaviour
{
    public float spawnMargin = 5f;
}
