using UnityEngine;

public class Effect_MoveTo : MonoBehaviour
{
    public float startTime;
    public float endTime;
    public Vector2 startPos;
    public Vector2 toPos;
    public RectTransform rt;
	// Use this for initialization
	void Start ()
    {
        startTime = Time.time;
	}
	
	// Update is called once per frame
	void Update ()
    {
        // percent is not used; movement eases 20% of the remaining distance per frame, so the
        // duration has no effect.
        float percent = (Time.time - startTime) / (endTime - startTime);
        {
            rt.anchoredPosition = Vector2.Lerp(rt.anchoredPosition, toPos, 0.2f);

            // Snaps and removes this component once within 2 units of the target.
            if (Vector2.Distance(toPos, rt.anchoredPosition) < 2)
            {
                rt.anchoredPosition = toPos;
                Destroy(this);
            }
        }
    }

    public void Setting(Vector2 toPos, float duration)
    {
        rt = transform.GetComponent<RectTransform>();
        startTime = Time.time;
        endTime = startTime + duration;
        this.toPos = toPos;
        startPos = rt.anchoredPosition;
    }
}
