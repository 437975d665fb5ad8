/*
 * Removes its object 2 seconds after Init stores the start time. If Init is never called,
 * startTime stays 0 and the object goes once game time passes 2 seconds.
 */
using UnityEngine;

public class StageClound : MonoBehaviour
{
    public Vector3 target;
    public float startTime;
    // Use this for initialization
    void Start()
    {
    }

    void Callback_Complete()
    {
        GameObject.Destroy(this.gameObject);
    }

    // Update is called once per frame
    void Update()
    {
        if ((Time.time - startTime) > 2)
        {
            GameObject.Destroy(this.gameObject);
        }
    }

    public void Init(Vector3 target)
    {
        this.target = target;
        // Time.time is scaled game time, so a zero time scale postpones removal.
        startTime = Time.time;
    }
}
