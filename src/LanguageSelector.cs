/*
 * Lets the player pick a language from a list whose rows map, by sibling index, to the saved
 * language number. A pick is held in tmpType and only marked on screen. Close writes the choice
 * into the save, saves it, and plays the exit effect, which then runs the caller's callback.
 * Create the form through Show so that the callback is set.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class LanguageSelector : MonoBehaviour
{
    private UnityAction callback_closed;
    private int tmpType;

    // Use this for initialization
    void Start ()
    {
        // The working choice starts from the saved language, so closing without a pick saves the
        // same value.
        tmpType = MainData.Instance.gameSave.curLanguageType;
        Transform trsBut_Close = transform.FindChild("Panel/But_Close");
        trsBut_Close.GetComponent<Button>().onClick.AddListener(() =>
        {
            UtilityClass.SoundButtonClicked();
            Close();
        });
        RefreshButton();
    }

    private void RefreshButton()
    {
        Transform trsListView = transform.FindChild("Panel/ListView/Layout");
        for (int i = 0; i < trsListView.childCount; i++)
        {
            Transform each = trsListView.GetChild(i);
            Transform trsIcon = each.FindChild("flag");
            // Row order must match the language numbers, with row i standing for value i. The
            // chosen row's flag is opaque, and every other flag is fully transparent.
            if(each.GetSiblingIndex() != tmpType)
            {
                trsIcon.GetComponent<Image>().color = new Color(1, 1, 1, 0);
            }
            else
            {
                trsIcon.GetComponent<Image>().color = new Color(1, 1, 1, 1);
            }

            Button btn = each.GetComponent<Button>();
            // Listeners are removed first because this method runs again after every pick. Without
            // this, each row would gain one more listener per click.
            btn.onClick.RemoveAllListeners();
            btn.onClick.AddListener(() =>
            {
                UtilityClass.SoundButtonClicked();
                // each is declared inside the loop body, so every listener reads its own row.
                tmpType = each.GetSiblingIndex();
                RefreshButton();
            });
        }
    }

    // Update is called once per frame
    void Update ()
    {
	}

    public static void Show(UnityAction callback_closed)
    {
        GameObject prefab = Resources.Load<GameObject>("UI/LanguageSelector");
        GameObject obj = Instantiate(prefab);
        obj.transform.SetParent(GameObject.Find("FormCanvas").transform);
        obj.AddComponent<Effect_FormIn>();
        obj.SetActive(true);
        obj.GetComponent<LanguageSelector>().callback_closed = callback_closed;
        RectTransform rectTrs = obj.GetComponent<RectTransform>();
        rectTrs.localScale = Vector3.one;
        rectTrs.sizeDelta = Vector2.zero;
    }

    public void Close()
    {
        // The choice is saved only on closing, not on each pick.
        MainData.Instance.gameSave.curLanguageType = tmpType;
        Effect_FormOut effect = this.gameObject.AddComponent<Effect_FormOut>();
        effect.Setting(callback_closed);
        MainData.Instance.gameSave.Save();
        Debug.Log("language save~~~~");
    }
}
