/*
 * Shows and hides the game's canvases by field name through reflection. A canvas can be shown or
 * hidden at once or after a delay, and ShowCanvasWhenReady shows one as soon as it is inactive
 * again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CanvasManager : MonoBehaviour
{
	#region Canvases

	public HomeCanvas HomeCanvas;
	public GameOverCanvas GameOverCanvas;
    public InGameCanvas InGameCanvas;
    public PauseCanvas PauseCanvas;
    public OptionsCanvas OptionsCanvas;
    public GiftCanvas GiftCanvas;
    public MoreGamesCanvas MoreGamesCanvas;
	public ShopCanvas ShopCanvas;
	public GameModesCanvas ModesCanvas;
	public UnlockLevelCanvas UnlockLevelCanvas;

	#endregion

	public void ShowCanvas(string canvasName) 
	{
		// canvasName must match one of the public fields above exactly, such as "ShopCanvas"; Show
		// runs only when the canvas object is inactive, so repeat calls do nothing.
		BaseCanvas canvas = (BaseCanvas)this.GetType().GetField(canvasName).GetValue(this);

		if (canvas != null && !canvas.gameObject.activeSelf)
        {
            canvas.Show();
		}
	}

    public void ShowCanvas(string canvasName, float delay)
    {
        StartCoroutine(ShowCanvasCoroutine(canvasName, delay));
    }

    private IEnumerator ShowCanvasCoroutine(string canvasName, float delay)
    {
        yield return new WaitForSeconds(delay);
      
        // The field is read after the wait, so the delayed show acts on whatever canvas the field
        // holds at that time.
        BaseCanvas canvas = (BaseCanvas)this.GetType().GetField(canvasName).GetValue(this);
        
        if (canvas != null && !canvas.gameObject.activeSelf)
        {
            canvas.Show();
        }
    }

    public void HideCanvas(string canvasName)
    {
        BaseCanvas canvas = (BaseCanvas)this.GetType().GetField(canvasName).GetValue(this);

        if (canvas != null && canvas.gameObject.activeSelf)
        {
            canvas.Hide();
        }
    }

    public void HideCanvas(string canvasName, float delay)
    {
        StartCoroutine(HideCanvasCoroutine(canvasName, delay));
    }

    private IEnumerator HideCanvasCoroutine(string canvasName, float delay)
    {
        yield return new WaitForSeconds(delay);

        BaseCanvas canvas = (BaseCanvas)this.GetType().GetField(canvasName).GetValue(this);

        // Unlike HideCanvas, the delayed hide does not check activeSelf and calls Hide even on an
        // inactive canvas.
        if (canvas != null)
        {
            canvas.Hide();
        }
    }

    public void ShowCanvasWhenReady(string canvasName, float delay = 0)
    {
        BaseCanvas canvas = (BaseCanvas)this.GetType().GetField(canvasName).GetValue(this);

        StartCoroutine(ShowWhenReadyLoop(canvas, delay));
    }

    private IEnumerator ShowWhenReadyLoop(BaseCanvas canvas, float delay)
    {
        yield return new WaitForSeconds(delay);

        // Waits frame by frame until the canvas deactivates, then shows it; if it never
        // deactivates, Show is never called.
        while (canvas.gameObject.activeSelf)
        {
            yield return null;
        }

        canvas.Show();
    }
}
