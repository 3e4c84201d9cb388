/*
 * Blends a pair of top and bottom colors from their current values toward the next of ten
 * configured slots over a given number of seconds. SwitchNextColor records where the blend starts,
 * advances the slot ID and sets the step; Update then moves blendValue toward 1 and writes the
 * interpolated colors into currentColorT and currentColorB. Start must run first so the slot ID
 * and both ends of the blend hold the first pair.
 */
using UnityEngine;

public class ColorChanger : MonoBehaviour
{
    public Color currentColorT;
    public Color currentColorB;

    /// <summary>
    /// Amount added to blendValue on each Update call; set by SwitchNextColor.
    /// </summary>
    private float stepSize = 0;
    /// <summary>
    /// Blend progress from 0 to 1; exactly 1 means idle, which Start sets so no blend runs before
    /// the first switch.
    /// </summary>
    private float blendValue = 0;

    public Color color1T;
    public Color color2T;
    public Color color3T;
    public Color color4T;
    public Color color5T;
    public Color color6T;
    public Color color7T;
    public Color color8T;
    public Color color9T;
    public Color color10T;

    public Color color1B;
    public Color color2B;
    public Color color3B;
    public Color color4B;
    public Color color5B;
    public Color color6B;
    public Color color7B;
    public Color color8B;
    public Color color9B;
    public Color color10B;

    private Color colorTFrom;
    private Color colorTTo;
    private Color colorBFrom;
    private Color colorBTo;

    private int currentColorID;

    private int totalColorCount = 5;

    void Start()
    {
        blendValue = 1;
        currentColorT = color1T;
        currentColorB = color1B;
        currentColorID = 0;

        colorTFrom = currentColorT;
        colorTTo = currentColorT;

        colorBFrom = currentColorB;
        colorBTo = currentColorB;
    }

    void Update()
    {
        // The exact comparison works because the clamp below lands the value on exactly 1 once a
        // blend finishes.
        if (blendValue == 1) return;

        blendValue += stepSize;

        blendValue = Mathf.Clamp(blendValue, 0, 1);

        currentColorT = Color.Lerp(colorTFrom, colorTTo, blendValue);
        currentColorB = Color.Lerp(colorBFrom, colorBTo, blendValue);
    }

    public void SwitchNextColor(float seconds)
    {
        // Starting from the current, possibly half-blended colors lets a switch made mid-blend
        // continue without a jump.
        colorTFrom = currentColorT;
        colorBFrom = currentColorB;
        
        currentColorID++;
        colorTTo = GetColorByID(currentColorID,true);
        colorBTo = GetColorByID(currentColorID, false);
        // For seconds = 2 this gives about 0.00833, so the blend finishes after 120 Update calls;
        // seconds = 0 gives infinity, which the clamp turns into an instant switch.
        stepSize = 0.016666668f/seconds;
        blendValue = 0;
    }

    private Color GetColorByID(int id,bool isTopColor)
    {
        if (isTopColor)
        {
            // Slot IDs run 1 to 10 and any other ID falls to the default case, which returns slot
            // 1 and rewrites currentColorID. After slot 10 the next switch sends 11 to the top
            // lookup, which resets the ID to 1, so the bottom lookup that follows also reads slot
            // 1.
            switch (id)
            {
                case 1:
                    currentColorID = 1;
                    return color1T;
                case 2:
                    return color2T;
                case 3:
                    return color3T;
                case 4:
                    return color4T;
                case 5:
                    return color5T;
                case 6:
                    return color6T;
                case 7:
                    return color7T;
                case 8:
                    return color8T;
                case 9:
                    return color9T;
                case 10:
                    return color10T;
                default:
                    currentColorID = 1;
                    return color1T;
            }
        }
        else
        {
            switch (id)
            {
                case 1:
                    currentColorID = 1;
                    return color1B;
                case 2:
                    return color2B;
                case 3:
                    return color3B;
                case 4:
                    return color4B;
                case 5:
                    return color5B;
                case 6:
                    return color6B;
                case 7:
                    return color7B;
                case 8:
                    return color8B;
                case 9:
                    return color9B;
                case 10:
                    return color10B;
                default:
                    currentColorID = 1;
                    return color1B;
            }
        }
    }
}
