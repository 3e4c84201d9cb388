using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A screen of the game. A hidden canvas is inactive; its GraphicRaycaster takes input only while
/// it is shown.
/// </summary>
public class BaseCanvas : MonoBehaviour
{
    public virtual void Show()
    {
        gameObject.SetActive(true);
        SetInput(true);
    }

    public virtual void Hide()
    {
        HideNow();
    }

    public void HideNow()
    {
        SetInput(false);
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Started by name from the canvases' Show: input waits until the delay has passed.
    /// </summary>
    private IEnumerator ShowWithDelay(float delay)
    {
        SetInput(false);
        yield return new WaitForSeconds(delay);
        SetInput(true);
    }

    private void SetInput(bool state)
    {
        GraphicRaycaster raycaster = GetComponent<GraphicRaycaster>();
        if (raycaster != null) raycaster.enabled = state;
    }
}
