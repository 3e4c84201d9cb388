// Stand-in for the UI animator (GUIAnimSystem): a move-in/move-out puts the element in its end state at once.
using SA.Common.Pattern;
using UnityEngine;

public class GUIAnimSystem : Singleton<GUIAnimSystem>
{
    public void MoveIn(Transform element, bool includeChildren)
    {
        element.localScale = Vector3.one;
        element.gameObject.SetActive(true);
    }

    public void MoveOut(Transform element, bool includeChildren)
    {
        element.localScale = Vector3.zero;
    }
}
