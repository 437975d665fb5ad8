/*
 * Provides the pause form. TryShow either builds it directly or first takes a screenshot and
 * builds it in the capture callback. Menu opens the results form and removes this one, and Resume
 * clears the scene's pause flag and plays an exit effect. The cover button opens OptionMenu, which
 * returns to ShowMenuView to re-arm the cover.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class PausedForm : SubScreen
{
    public static string _class_name = "PausedForm";
    public Transform trsBtn_回到游戏;
    public Transform trsBtn_分享;

    // Use this for initialization
    void Start()
    {
        if (!MyPlatform.ShareOpen)
        {
            // With sharing off, Resume takes over the share button's spot and the share button is
            // hidden.
            trsBtn_回到游戏.position = trsBtn_分享.position;
            trsBtn_分享.gameObject.SetActive(false);
        }

        // Start arms the same cover handler that ShowMenuView re-arms later.
        MenuView.ShowCover(() =>
        {
            UtilityClass.SoundButtonClicked();
            OptionMenu.Show(transform, ShowMenuView);
            MenuView.Hide();
        });

    }

    void OnDestroy()
    {
    }

    //Menu按下时
    public override void ShowMenuView()
    {
        MenuView.ShowCover(() =>
        {
            UtilityClass.SoundButtonClicked();
            // Passing ShowMenuView as the return action lets the cover-to-options cycle repeat
            // indefinitely.
            OptionMenu.Show(transform, ShowMenuView);
            MenuView.Hide();
        });
    }

    public void Do暂停分享(int style)
    {
        MyPlatform.Do截图分享(style);
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void Init()
    {
        transform.FindChild("Panel/Menu").GetComponent<Button>().onClick.AddListener(() =>
        {
            // ResultsForm.Show sets the scene paused again, and this form is destroyed right
            // after.
            ResultsForm.Show();
            MenuView.Hide();
            GameObject.Destroy(this.gameObject);
        });
        transform.FindChild("Panel/Resume").GetComponent<Button>().onClick.AddListener(() =>
        {
            // MainRoot's LateUpdate sees the flag change and shows the top and depth views again.
            SceneManager.singleTon.isPaused = false;
            this.gameObject.AddComponent<Effect_FormOut>();
            MenuView.Hide();
        });
    }

    // Static
    static void Show()
    {
        // Show is private, so it is reached only through TryShow.
        GameObject prefab = Resources.Load<GameObject>("UI/PausedForm");
        GameObject obj = GameObject.Instantiate(prefab);
        obj.transform.SetParent(GameObject.Find("Canvas").transform);
        obj.name = _class_name;
        obj.SetActive(true);
        RectTransform rt = obj.GetComponent<RectTransform>();
        rt.localScale = Vector3.one;
        rt.sizeDelta = Vector2.zero;
        obj.GetComponent<PausedForm>().Init();
        // The fade targets the first child, the panel.
        obj.transform.GetChild(0).gameObject.AddComponent<Effect_FadeIn>();
    }

    static public void TryShow()
    {
        if (!MyPlatform.ShareOpen)
        {
            Show();
        }
        else
        {
            // The form is built only after capture completes, so the screenshot does not include
            // it.
            CaptureScreen.instance.Setting(() => { Show(); });
            CaptureScreen.instance.captureToImg();
        }
    }
}
