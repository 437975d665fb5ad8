/*
 * Keeps the attached camera's orthographic size at half of LogicScreen.height, recomputing only
 * when the window size changes; it also runs in the editor and sets the target frame rate on
 * Awake.
 */
using UnityEngine;

[ExecuteInEditMode]
public class AdjustMainCamera : MonoBehaviour {

    public int fps = 30;

    private int oldW;
    private int oldH;

    void Awake()
    {
        Application.targetFrameRate = fps;
        // oldW and oldH start at zero, so this first call always applies the size before any frame
        // draws.
        this.Update();
    }

    void Update()
    {
        if (Screen.width != oldW || Screen.height != oldH)
        {
            Camera c = GetComponent<Camera>();
            if (c != null)
            {
                c.orthographicSize = LogicScreen.height / 2f;
            }

            oldW = Screen.width;
            oldH = Screen.height;
        }
    }
}
