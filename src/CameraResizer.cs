/*
 * Keeps the camera's viewport above the ad banner. Once a second it compares the screen height
 * minus the banner height with the camera rect. On a mismatch it moves the viewport up and hides
 * the change behind a black frame.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

[RequireComponent (typeof(Camera))]
public class CameraResizer : MonoBehaviour
{ 
    public GameObject blackFrame;
    private RectTransform frameTransform;

	private Camera camera;
	private bool isPortrait;

    private float timer;

    public float DebugTestHeight = 50f;

	void Awake() 
	{
		camera = GetComponent<Camera>();
        isPortrait = Screen.height > Screen.width ? true : false;

        if (blackFrame != null)
        {
            frameTransform = blackFrame.transform.Find("Canvas").Find("DarkPanel").GetComponent<RectTransform>();
        }

        timer = 1;
	}

    void FixedUpdate()
    {
        timer -= Time.fixedDeltaTime;

        // Example: a 1920 px screen with a 150 px banner gives a 1770 px viewport starting at y =
        // 150.
        float bannerHeight = Screen.height - GameManager.Current.admobManager.bannerHeight;

        if (bannerHeight != camera.pixelRect.height && timer < 0)
        {
            timer = 1;

            StartCoroutine(ChangePixelRect(bannerHeight));
        }
    }

    private IEnumerator ChangePixelRect(float viewPortHeight)
    {
        if (blackFrame != null)
        {
            frameTransform.sizeDelta = new Vector2(5000, GameManager.Current.admobManager.bannerHeight);

            blackFrame.SetActive(true);
        }

        // The frame shows one frame before the rect changes and hides one frame after.
        yield return null;

        camera.pixelRect = new Rect(0, GameManager.Current.admobManager.bannerHeight, Screen.width, viewPortHeight);

        yield return null;
      
        if (blackFrame != null)
        {
            blackFrame.SetActive(false);
        }
    }
}
