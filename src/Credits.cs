/*
 * Builds a credits panel from a prefab under the form canvas and plays an entry effect on it. Its
 * close button plays an exit effect, which later runs the caller's callback and removes the panel.
 * Create it through Show, because Show stores the callback that Close hands on.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class Credits : MonoBehaviour
{
    /// <summary>
    /// Set by Show and passed to the exit effect in Close. It may be null, and then nothing is
    /// called on close.
    /// </summary>
    public UnityAction callback_Closed;

    // Use this for initialization
    void Start ()
    {
        Transform trsBut_Close = transform.FindChild("Panel/But_Close");
        trsBut_Close.GetComponent<Button>().onClick.AddListener(() =>
        {
            UtilityClass.SoundButtonClicked();
            Close();
        });
    }
	
	// Update is called once per frame
	void Update () {
	}

    public static void Show(UnityAction callback_Closed)
    {
        GameObject prefab = Resources.Load<GameObject>("UI/Credits");
        GameObject obj = Instantiate(prefab);
        obj.transform.SetParent(GameObject.Find("FormCanvas").transform);
        obj.AddComponent<Effect_FormIn>();
        obj.SetActive(true);
        RectTransform rectTrs = obj.GetComponent<RectTransform>();
        rectTrs.localScale = Vector3.one;
        // With sizeDelta at zero, the panel's size equals the area spanned by its anchors.
        rectTrs.sizeDelta = Vector2.zero;

        obj.GetComponent<Credits>().callback_Closed = callback_Closed;

    }

    public void Close()
    {
        Effect_FormOut effect = this.gameObject.AddComponent<Effect_FormOut>();
        effect.Setting(callback_Closed);
    }
}
