/*
 * Plays looping background music and checks its state every frame. In the menu it plays clip 0. In
 * a level it picks a clip from the stage index, restarts the music when that choice changes,
 * pauses with the scene, and starts or stops when the music setting is toggled.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class MusicPlayer : MonoBehaviour
{
    public bool isMenu = false;

    private AudioSource musicSource;
    public AudioClip[] clipMusic;

    private bool backupState;
    private int backupIndex;
    private bool backupPause;

    void Start()
    {
        // Set to the opposite of the setting, so the first Control call applies the current
        // setting.
        backupState = !MainData.Instance.gameSave.IsMusic;
        backupIndex = -1;
        if (musicSource == null)
        {
            musicSource = transform.GetComponent<AudioSource>();
            musicSource.loop = true;
            musicSource.playOnAwake = false;
        }

        Control();
    }

    void Control()
    {
        if (isMenu)
        {
            musicSource.clip = clipMusic[0];
            if (MainData.Instance.gameSave.IsMusic && !musicSource.isPlaying)
            {
                musicSource.Play();
            }
        }
        else
        {
            int clipIndex = Mathf.Max(SceneManager.singleTon.stageIndex - 1, 0);
            // Each clip covers clipMusic.Length stages in a row. With 3 clips, stages 0–2 use clip
            // 0, 3–5 clip 1, 6–8 clip 2, and stage 9 wraps back to clip 0.
            clipIndex = SceneManager.singleTon.stageIndex / clipMusic.Length % clipMusic.Length;
            if (backupIndex != clipIndex)
            {
                backupIndex = clipIndex;
                musicSource.clip = clipMusic[clipIndex];
                if (MainData.Instance.gameSave.IsMusic)
                {
                    musicSource.Stop();
                    musicSource.Play();
                }
            }

            // backupPause starts false, so a scene that is already paused is caught on the first
            // call.
            if (SceneManager.singleTon.isPaused != backupPause)
            {
                backupPause = SceneManager.singleTon.isPaused;
                if (backupPause)
                {
                    if (musicSource.isPlaying)
                        musicSource.Pause();
                }
                else
                {
                    musicSource.UnPause();
                }
            }
        }



        // Reacts only to a change in the setting, so a paused track is not restarted every frame.
        if (MainData.Instance.gameSave.IsMusic != backupState)
        {
            backupState = MainData.Instance.gameSave.IsMusic;
            if (MainData.Instance.gameSave.IsMusic)
            {
                if (clipMusic != null)
                {
                    musicSource.Play();
                }
            }
            else
            {
                musicSource.Stop();
            }
        }
    }

    void Update()
    {
        Control();
    }
}
