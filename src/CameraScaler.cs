/*
 * Scales each camera's orthographic size by 0.75 divided by the screen aspect, computed once and
 * shared by all instances through a static.
 */
using UnityEngine;

public class CameraScaler : MonoBehaviour
{
    static float cameraRatio = -1;
    // Use this for initialization
    void Awake()
    {
        if (cameraRatio == -1)
        {
            cameraRatio = (float)Screen.width / Screen.height;
            // Example: 1080x1920 gives aspect 0.5625, so the factor is 0.75 / 0.5625 ≈ 1.333.
            cameraRatio = 0.75f / cameraRatio;
        }
        GetComponent<Camera>().orthographicSize *= cameraRatio;
    }


}
