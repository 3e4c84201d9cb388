using UnityEngine;

/// <summary>
/// The finger SwipeController follows: where it began, where it is now, and whether one is held.
/// </summary>
public struct ActiveFinger
{
    public Touch Touch;
    public float initialX;
    public float initialY;
    public float finalX;
    public float finalY;
    public bool Status;
}
