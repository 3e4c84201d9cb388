/*
 * Sets the attached camera's aspect to targetRatio, 2:3 by default, on start.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class CameraManager : MonoBehaviour
{
    public float targetRatio = (float)2/(float)3;

    void Start() 
    {
        Camera camera = GetComponent<Camera>();
        camera.aspect = targetRatio;
    }
}
