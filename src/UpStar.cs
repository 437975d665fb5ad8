/*
 * Spawns a decorative star under the Story object that rises at a random speed from a random x and
 * destroys itself above y 60.
 */
using UnityEngine;

public class UpStar : MonoBehaviour
{
    private Vector3 upSpeed;

    // Use this for initialization
    void Start()
    {
        upSpeed = new Vector3(0, UnityEngine.Random.Range(100f, 160f), 0);
        // Scale is speed divided by 20, so speeds of 100 to 160 give sizes of 5 to 8, and faster
        // stars are larger.
        transform.localScale = Vector3.one * upSpeed.y / 20.0f;
        // Start sets the spawn position, overriding wherever instantiation placed it.
        transform.position = new Vector3(UnityEngine.Random.Range(-10f, 10f), -6, -10);
    }

    // Update is called once per frame
    void Update()
    {
        // Translate defaults to local space, so any rotation on the star tilts its path.
        this.transform.Translate(upSpeed * Time.deltaTime);
        if (this.transform.position.y >= 60)
        {
            GameObject.Destroy(this.gameObject);
        }
    }

    static public void Show()
    {
        GameObject prefab = Resources.Load<GameObject>("UI/UpStar");
        GameObject obj = GameObject.Instantiate(prefab);
        var pr = GameObject.Find("Story");
        // Without a Story object, the star stays at the scene root.
        if (pr != null)
        {
            obj.transform.SetParent(pr.transform);
        }
        obj.SetActive(true);
    }
}
