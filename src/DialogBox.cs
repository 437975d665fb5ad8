/*
 * Shows text one page at a time. Show creates a single instance named by ClassName, and Setting
 * splits the text on '|' into pages and slides the box up into place. Update then moves to the
 * next page on each mouse release after a short delay. When the pages run out, the box destroys
 * itself and then calls the end callback.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.Events;

public class DialogBox : MonoBehaviour
{
    public static string ClassName = "DialogBox";
    public Text textContext;
    public UnityAction callback_end;

    private string[] scripts;
    private int index;

    private int curState;
    private int nextState;
    private float stateStartTime;

    // Use this for initialization
    void Start ()
    {
    }
	
	// Update is called once per frame
	void Update ()
    {
        // A nextState of -1 means no pending change; any other value is entered once here and
        // resets the state timer. The field starts at 0, so the first Update shows page 0.
        if (nextState != -1)
        {
            curState = nextState;
            nextState = -1;
            stateStartTime = Time.time;

            switch (curState)
            {
                case 0:

                    if( index >= scripts.Length )
                    {
                        // The object is destroyed before the callback runs, so a callback that
                        // calls Show again is not blocked by the name check.
                        DestroyImmediate(gameObject);
                        if( callback_end != null )
                        {
                            callback_end();
                        }                        
                        return;
                    }
                    textContext.text = scripts[index];
                    break;
            }

        }

        switch (curState)
        {
            case 0:
                // A release only counts 0.5 s after the current page appeared, so quick clicks
                // cannot skip pages faster than that.
                if (Time.time - stateStartTime > 0.5f && Input.GetMouseButtonUp(0))
                {
                    index ++;
                    nextState = 0;
                }
                break;
        }
    }

    public void Setting( string text , UnityAction callback_end )
    {
        this.callback_end = callback_end;
        // For example, "Hi|Bye" gives two pages, and an empty string still gives one empty page.
        scripts = text.Split( new char[] { '|' });
        Hashtable ht = new Hashtable();
        // MoveFrom starts the box 1100 units below its place and tweens it back over 0.55 s.
        ht.Add("position", transform.position + Vector3.down * 1100);
        ht.Add("time", 0.55f);
        iTween.MoveFrom(gameObject, ht);
        textContext.text = string.Empty;
    }

    public static void Show(string text , UnityAction callback_end = null )
    {
        // Only one dialog can exist at a time. A second Show while one is up is ignored, and its
        // callback is never called.
        if( GameObject.Find( ClassName ) != null )
        {
            return;
        }
        GameObject prefab = Resources.Load("UI/DialogBox") as GameObject;
        GameObject obj = GameObject.Instantiate(prefab);
        obj.SetActive(true);
        obj.transform.SetParent(GameObject.Find("Canvas").transform);
        obj.name = ClassName;
        obj.transform.localScale = Vector3.one;

        RectTransform rt = obj.transform as RectTransform;
        rt.anchoredPosition = Vector2.zero;
        rt.sizeDelta = Vector2.zero;

        obj.GetComponent<DialogBox>().Setting(text, callback_end);
    }
}
