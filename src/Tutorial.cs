using UnityEngine;

/// <summary>
/// Marks the tap hint image that InGameCanvas shows and hides.
/// </summary>
public class Tutorial : MonoBehaviour
{
}
