using UnityEngine;

/// <summary>
/// Marks the move hint image that InGameCanvas hides.
/// </summary>
public class Tutorial2 : MonoBehaviour
{
}
