/*
 * Quits when Escape is pressed twice within two seconds; the first press shows a toast and arms
 * exitTimer, which counts down every frame.
 */
using UnityEngine;

public class AndroidQuit : MonoBehaviour 
{		
    private float exitTimer;	
	// Update is called once per frame
	void Update() 
    {
        exitTimer -= Time.deltaTime;
        
        if (Input.GetKeyDown(KeyCode.Escape))        
        {
            if(exitTimer >0)
            {
                Application.Quit();
            }
            else
            {
			    AndroidToast.ShowToastNotification("Press again to quit", 0);
                exitTimer = 2.0f;
            }
        }
	} 
}
