/*
 * Spawns a UI sprite over a world point, flies it to the oxygen bar anchor, and fades it toward
 * translucent grey. It destroys itself when the move ends, or at once if the anchor is missing.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class Effect_OxyFlyToBar : MonoBehaviour
{
    void To消失()
    {
        GameObject.Destroy(this.gameObject);
    }

    void Init(Vector3 pos)
    {
        // The point goes from world to screen through the main camera, then back to world through
        // UICamera, so the sprite sits over the same on-screen spot on the UI.
        var v2 = Camera.main.WorldToScreenPoint(pos);
        var helperCamera = GameObject.Find("UICamera").GetComponent<Camera>();
        v2 = helperCamera.ScreenToWorldPoint(v2);
        this.transform.position = v2;
        transform.localScale = Vector3.one * 0.8f;
        GameObject o = GameObject.Find("TopView/Oxygen/Bar/anchor");
        if (o != null)
        {
            Hashtable ht = new Hashtable();
            ht.Add("position", o.transform.position);
            // A random 1 to 1.2 seconds gives several sprites spawned together slightly different
            // arrival times.
            ht.Add("time", Random.Range(1f, 1.2f));
            // iTween calls To消失 by name on this object once the move finishes.
            ht.Add("oncomplete", "To消失");
            iTween.MoveTo(gameObject, ht);
        }
        else
        {
            // Destroy takes effect at the end of the frame, so the ColorTo below still runs on
            // this object.
            this.To消失();
        }
        Image img = this.transform.GetComponentInChildren<Image>();
        iTween.ColorTo(img.gameObject, new Color32(128, 128, 128, 32), 0.8f);
     }

    // Static
    static public void Show(Vector3 pos)
    {
        GameObject prefab = Resources.Load<GameObject>("UI/EffectOxyToBar");
        GameObject obj = GameObject.Instantiate(prefab);
        obj.transform.SetParent(GameObject.Find("Canvas/Effect").transform);
        obj.SetActive(true);
        // Init is private but reachable here because Show belongs to the same class.
        obj.GetComponent<Effect_OxyFlyToBar>().Init(pos);
    }
}
