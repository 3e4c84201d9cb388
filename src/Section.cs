/*
 * Describes a vertical band: a danger zone with a safe margin above and below, and a line renderer
 * marking its top edge. Init must run before DrawEndLine or FadeLine, because it computes the
 * height, finds the renderer and clones its material.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Section : MonoBehaviour
{
    private float XMargin = 10;
    private float startPositionY;
    public float endPositionY;
    public float sectionHeight;  // safezone + danger zone + safezone
    public float dangerZoneHeight;
    private float safeZoneMargin = 10;
    public float EndPositionYRelativeToWorld
    {
        get
        {
            return transform.position.y + endPositionY;
        }
    }
    private LineRenderer endLineRenderer;

    public void Init()
    {
        // Example: a dangerZoneHeight of 30 gives sectionHeight 50 and endPositionY 25.
        sectionHeight = dangerZoneHeight + (safeZoneMargin * 2);
        startPositionY = transform.position.y - sectionHeight / 2;
        // endPositionY is the top edge relative to the section; EndPositionYRelativeToWorld adds
        // the section's world y.
        endPositionY = sectionHeight / 2;
        endLineRenderer = GetComponentInChildren<LineRenderer>();
        // The material is cloned so that tint changes and fades affect only this section's line.
        endLineRenderer.material = Instantiate(endLineRenderer.material);
        DrawEndLine(false, false);
    }

    public void DrawEndLine(bool isDraw = true, bool isFinishLine = false)
    {
        if (isDraw)
        {
            endLineRenderer.SetWidth(0.2f, 0.2f);
            // The line runs from x = -10 to 10 at the band's top edge in world space.
            endLineRenderer.SetPosition(0, new Vector3(-XMargin, EndPositionYRelativeToWorld));
            endLineRenderer.SetPosition(1, new Vector3(XMargin, EndPositionYRelativeToWorld));
            endLineRenderer.gameObject.SetActive(true);
            // Only finish lines are recoloured. Other lines keep their material's tint.
            if (isFinishLine)
                endLineRenderer.material.SetColor("_TintColor", Helpers.rgbColor(0, 255, 0, 50));
        }
        else
        {
            endLineRenderer.gameObject.SetActive(false);
        }
    }

    public IEnumerator FadeLine()
    {
        // Lowers alpha by 0.005 every three fixed steps until it reaches zero. From full alpha
        // that takes 200 passes, or 12 seconds with a 0.02 fixed step.
        while (endLineRenderer.material.GetColor("_TintColor").a > 0)
        {
            endLineRenderer.material.SetColor("_TintColor", endLineRenderer.material.GetColor("_TintColor") - new Color(0, 0, 0, 0.005f));
            yield return new WaitForSeconds(Time.fixedDeltaTime * 3);
        }
    }
}
