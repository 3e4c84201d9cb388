/*
 * A floating text that rises one unit per second. When fadeTime is positive, its alpha runs out in
 * fadeTime seconds and then it destroys itself; with fadeTime 1, a fully opaque text lasts about
 * one second.
 */
using UnityEngine;

public class TextMeshScript : MonoBehaviour
{
    [HideInInspector]
    public TextMesh textMeshComponent;
    public float fadeTime;
    private void Awake()
    {
        textMeshComponent = GetComponent<TextMesh>();
    }

    private void FixedUpdate()
    {
        if (fadeTime > 0)
        {
            if (textMeshComponent.color.a > 0)
            {
                textMeshComponent.color -= new Color(0, 0, 0, Time.fixedDeltaTime / fadeTime);
            }
            else
            {
                Destroy(gameObject);
            }
        }
        // The text rises even when fadeTime is zero, in which case it never fades or destroys
        // itself.
        transform.position += new Vector3(0, Time.fixedDeltaTime, 0);
    }
}
