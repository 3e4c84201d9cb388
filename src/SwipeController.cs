/*
 * Tracks one finger at a time. When idle, the first touch becomes active and its start point is
 * recorded. Each later frame finds that finger by fingerId, updates its final point and raises
 * FingerMoved, then raises FingerRemoved when the touch ends, is cancelled or disappears, and
 * resets the state.
 */
using System.Linq;
using UnityEngine;

public class SwipeController : MonoBehaviour
{
    public delegate void FingerEventHandler(ActiveFinger finger);
    public event FingerEventHandler FingerRemoved;
    public event FingerEventHandler FingerMoved;

    private ActiveFinger activeFinger;

    private void Start()
    {
        ClearActiveFinger();
    }

    private void Update()
    {
        if (!activeFinger.Status)
        {
            if (Input.touchCount > 0)
            {
                // Only touch index 0 is taken, and other fingers are ignored until this one is
                // released.
                activeFinger.Touch = Input.GetTouch(0);
                activeFinger.initialX = activeFinger.Touch.position.x;
                activeFinger.initialY = activeFinger.Touch.position.y;
                activeFinger.Status = true;
            }
        }
        else
        {
            // Touch is a struct, so it is read as a nullable to tell "not found" apart from a default touch.
            object obj = Input.touches.Cast<Touch?>().FirstOrDefault(i => i.Value.fingerId == activeFinger.Touch.fingerId);
            if (obj != null)
            {
                activeFinger.Touch = (Touch)obj;
                activeFinger.finalX = activeFinger.Touch.position.x;
                activeFinger.finalY = activeFinger.Touch.position.y;
                // FingerMoved fires every frame the finger is present, even if it has not moved,
                // including the ending frame, where it comes before FingerRemoved.
                OnFingerMoved();
                if (activeFinger.Touch.phase == TouchPhase.Ended || activeFinger.Touch.phase == TouchPhase.Canceled)
                {
                    OnFingerRemoved();
                }
            }
            else
            {
                // A finger that vanishes without an Ended phase still counts as released, with the
                // last recorded coordinates.
                OnFingerRemoved();
            }
        }
    }

    private void OnFingerRemoved()
    {
        // The delegate is copied before the null check, so an unsubscribe in between cannot null
        // it mid-call.
        FingerEventHandler fingerRemoved = FingerRemoved;
        if (fingerRemoved != null)
        {
            fingerRemoved(activeFinger);
        }
        ClearActiveFinger();
    }

    private void OnFingerMoved()
    {
        FingerEventHandler fingerMoved = FingerMoved;
        if (fingerMoved != null)
        {
            fingerMoved(activeFinger);
        }
    }

    private void ClearActiveFinger()
    {
        // Resetting to default clears the recorded coordinates along with Status.
        activeFinger = default(ActiveFinger);
        activeFinger.Status = false;
    }
}
