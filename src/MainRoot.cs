using UnityEngine;

public class MainRoot : MonoBehaviour
{
    /// <summary>
    /// Set elsewhere to request the pause form; consumed once on the next change to paused.
    /// </summary>
    static public bool NeedShowPauseForm = false;

    private bool backupIsPause;
    // Use this for initialization
    void Start()
    {
        backupIsPause = SceneManager.singleTon.isPaused;
    }

    /// <summary>
    /// Runs in LateUpdate so view visibility follows pause changes made during this frame's Update.
    /// </summary>
    void LateUpdate()
    {
        if (Story.NowPlaying)
        {
            ResView.Hide();
            TopView.Hide();
            // The story holds the scene paused, so its end, which unpauses it, shows the views
            // again whatever the flag was when this Start ran.
            backupIsPause = true;
        }
        else
        {
            // Only reacts to a change in the pause flag, not to its steady state.
            if (backupIsPause != SceneManager.singleTon.isPaused)
            {
                backupIsPause = SceneManager.singleTon.isPaused;
                if (SceneManager.singleTon.isPaused)
                {
                    ResView.Show();
                    TopView.Hide();
                    DepthView.Hide();

                    if (NeedShowPauseForm)
                    {
                        NeedShowPauseForm = false;
                        PausedForm.TryShow();
                    }
                }
                else
                {
                    ResView.Hide();
                    TopView.Show();
                    DepthView.Show();
                }
            }
        }
    }
}
