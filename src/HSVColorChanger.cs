/*
 * Advances a hue from 0 to 1, wraps it to 0, and publishes three colors from it every frame for
 * other code to read. Two are pale and saturated versions at half alpha, and the third is a dark
 * emission tint.
 */
using UnityEngine;

public class HSVColorChanger : MonoBehaviour {

    public const float SATURATION = .3f;
    public const float SATURATED_SATURATION = .8f;
    public const float CYCLETIME = 45f; // 45s tam bir dönüş

    public Color currentColor;
    public Color currentColorSaturated;
    public Color currentColorEmission;

    private float stepSize;

    private float hueValue;

    void Start()
    {
        hueValue = 0;
        stepSize = 1/(CYCLETIME*60f);
        // Colors set here stay opaque until the first Update sets alpha to 0.5.
        currentColor = Color.HSVToRGB(hueValue, SATURATION, 1);
        currentColorSaturated = Color.HSVToRGB(hueValue, SATURATED_SATURATION, 1);
        currentColorEmission = Color.HSVToRGB(hueValue, SATURATED_SATURATION, .125f);
    }

    void Update()
    {
        // stepSize*deltaTime*60 equals deltaTime/45, so a full hue cycle takes CYCLETIME seconds
        // at any frame rate.
        hueValue += stepSize * Time.deltaTime * 60f;
        if (hueValue >= 1)
        {
            hueValue = 0;
        }

        currentColor = Color.HSVToRGB(hueValue, SATURATION, 1);
        currentColor.a = .5f;
        currentColorSaturated = Color.HSVToRGB(hueValue, SATURATED_SATURATION, 1);
        currentColorSaturated.a = .5f;
        currentColorEmission = Color.HSVToRGB(hueValue, SATURATED_SATURATION, .125f);
    }


}
