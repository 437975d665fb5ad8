/*
 * Plays a clip that loops between time脖子 and time尾巴根儿 while its volume drifts by dir times 0.8 per
 * second. Play入场 fades in from silence and Play退场 fades out from full. Any change of the two loop
 * times, from the inspector or from a Play call, restarts the clip from zero through state 0.
 */
using UnityEngine;

public class Effect_DrillMachineSound : MonoBehaviour
{
    public AudioSource audioSource;
    [Range(0.0f, 60.0f)]
    [SerializeField]
    public float time脖子 = 1;
    [Range(0.0f, 60.0f)]
    [SerializeField]
    public float time尾巴根儿 = 2;
    private float backupTime脖子;
    private float backupTime尾巴根儿子;
    private float time播放开始时间;

    private int curState;
    private int nextState;

    private float curPower;
    private float dir;

    // Use this for initialization
    void Start()
    {
        curPower = 0;
        // The -1 backups differ from any range value, so the first Update always starts playback.
        backupTime脖子 = -1;
        backupTime尾巴根儿子 = -1;
        if (audioSource == null)
        {
            audioSource = this.transform.GetComponent<AudioSource>();
        }
    }

    public void Play入场()
    {
        audioSource.volume = 0;
        // A dir of 1.1 raises volume by 0.88 per second. Before any Play call, dir is 0 and the
        // volume holds.
        dir = 1.1f;
        // This is set directly because the loop times may already match the backups, which would
        // not trigger a restart.
        nextState = 0;
        time脖子 = 0;
        time尾巴根儿 = 2;
    }

    public void Play退场()
    {
        audioSource.volume = 1.0f;
        dir = -1.0f;
        nextState = 0;
        time脖子 = 0.2f;
        time尾巴根儿 = 2.1f;
    }

    // Update is called once per frame
    void Update()
    {
        if (backupTime脖子 != time脖子 || backupTime尾巴根儿子 != time尾巴根儿)
        {
            backupTime脖子 = time脖子;
            backupTime尾巴根儿子 = time尾巴根儿;
            // Restarts playback whenever either loop time changes.
            nextState = 0;
        }

        if (nextState != -1)
        {
            curState = nextState;
            nextState = -1;
            switch (curState)
            {
                case 0:
                    if (audioSource.isPlaying)
                    {
                        audioSource.Stop();
                    }
                    // The clip always restarts from zero, even though later loops return to
                    // time脖子.
                    audioSource.time = 0;
                    audioSource.Play();
                    break;
            }
        }

        switch (curState)
        {
            case 0:
                float delta = dir * Time.deltaTime*0.8f;
                audioSource.volume += delta;
                // This is checked once per frame, so playback may run a frame's worth past
                // time尾巴根儿 before jumping back.
                if (audioSource.time >= time尾巴根儿)
                {
                    audioSource.time = time脖子;
                }
                break;
        }
    }
}
