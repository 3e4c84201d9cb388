/*
 * Marks a hoop the player can dock in and shrinks it away once removed. Start records a dock point
 * slightly below the hoop's center. Remove only sets a flag; FixedUpdate then shrinks the scale
 * each physics step until x falls below 0.05. At that point it deactivates the object and sets
 * killMePlease, which stops further shrinking and can be read by other code.
 */
using UnityEngine;

public class Hoop : MonoBehaviour {

    [HideInInspector]
    public bool isPlayerDocking = false;
    [HideInInspector]
    public bool isPlayerStable = false;
    [HideInInspector]
    public Vector3 stableDockPosition;

    bool destroyStarted = false;
    [HideInInspector]
    public bool killMePlease = false; 

    // Use this for initialization
    void Start () {
        stableDockPosition = this.transform.position - new Vector3(0, 0.2927f, 0);
    }

    public void RemoveColliders()
    {
        // The child objects are looked up by their exact names, so renaming a child in the prefab
        // breaks this lookup.
        this.transform.Find("Icosphere_001").GetComponent<MeshCollider>().enabled = false;
        this.transform.Find("Torus_001").GetComponent<MeshCollider>().enabled = false;
        this.transform.Find("DockingCollider").GetComponent<BoxCollider>().enabled = false;
    }

    void FixedUpdate()
    {
        if (destroyStarted && !killMePlease)
        {
            float decreaseFloat = 0.1f;
            // Starting from an x scale of 1, this takes about ten physics steps to fall below
            // 0.05.
            if (this.transform.localScale.x >= 0.05)
            {
                this.transform.localScale -= new Vector3(decreaseFloat, decreaseFloat*2, decreaseFloat/2);
                // y shrinks twice as fast as x, so it goes negative first; clamping it at 0 keeps
                // the mesh from flipping.
                if (this.transform.localScale.y < 0)
                {
                    this.transform.localScale = new Vector3(this.transform.localScale.x, 0, this.transform.localScale.z);
                }
            }
            else
            {
                this.gameObject.SetActive(false);
                killMePlease = true;
            }
        }
    }

    public void Remove()
    {
        destroyStarted = true;
    }
}
