/*
 * Drives the end-of-run results screen. Show pauses the scene and builds the form. Init fills the
 * texts, settles the best score and reward gold, and starts a coroutine that reveals depth, share,
 * gold, gems and Continue at half-second steps. Continue adds the rewards to the save once, shows
 * an ad, and loads Cover after 5 seconds unless the platform flag says otherwise.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.UI;

public class ResultsForm : MonoBehaviour
{
    public static string _class_name = "ResultsForm";
    public Transform trs新纪录;
    public Text text新纪录;
    public Transform trsGoldItem;
    public Transform trsShare;
    public Transform trsGemItem;
    public Text textCurScore;
    public Text textGold;
    public Text textGem;
    public Text text最好成绩;
    public Transform trsBtnContuinue;

    private int endGold;
    public AudioClip clip点数;
    public AudioClip clip发财了;
    public AudioClip clip收宝石;
    public AudioClip clip新记录;
    public AudioClip clip按钮;
    public AudioClip clip宝石出现;

    private bool is已经结算;

    // Use this for initialization
    void Start()
    {

    }

    public void Btn_Countinue()//继续
    {
        if (!is已经结算)
        {
            // The flag stops repeated taps from adding the rewards to the save more than once.
            is已经结算 = true;
            //回收结算
            MainData.Instance.gameSave.gold += endGold;
            MainData.Instance.gameSave.diamond += MainData.Instance.player.getGem;
            // This Save also persists the best score updated in Init.
            MainData.Instance.gameSave.Save();

            MyPlatform.Show谷歌全屏广告();
            // Invoke calls ADSTimeOut by name after 5 seconds of scaled time.
            Invoke("ADSTimeOut", 5f);
        }
    }

    private void ADSTimeOut()//超时
    {
        // When the platform flag is set, nothing happens here and the scene change is left to the
        // platform side.
        if (!MyPlatform.请求广告后是否执行回调)
        {
            MyPlatform.HideNShake1AD();
            UnityEngine.SceneManagement.SceneManager.LoadScene("Cover");
        }
    }

    public void Init()
    {
        trsShare.gameObject.SetActive(false);

        // The score text starts at 0m and counts up in the coroutine.
        textCurScore.text = "0m";
        string str最好成绩 = MultipleLanguage.GetText("UI.最好成绩");
        // The best score shown is read before it is updated below, so a new record displays the
        // previous best.
        str最好成绩 = str最好成绩.Replace("$0", (MainData.Instance.gameSave.highestScore.ToString()));
        text最好成绩.text = str最好成绩;

        textGold.text = MainData.Instance.player.getGold.ToString();
        textGem.text = MainData.Instance.player.getGem.ToString();
        // The comparison is strict, so matching the best score is not a new record.
        bool is新纪录 = SceneManager.singleTon.depth > MainData.Instance.gameSave.highestScore;
        if (is新纪录)
            UtilityClass.PlaySound(clip新记录);
        trs新纪录.gameObject.SetActive(is新纪录);

        MainData.Instance.gameSave.highestScore = is新纪录 ? SceneManager.singleTon.depth : MainData.Instance.gameSave.highestScore;

        // Example: 30 gold, a depth of 250 with CheckGold 50, and a bonus of 1.5 give 30 + 5 = 35,
        // then 52.5, truncated to 52.
        endGold = MainData.Instance.player.getGold;
        endGold += Mathf.FloorToInt(SceneManager.singleTon.depth / MainData.Instance.player.curCharacter.seed.CheckGold);//通过检查点得到的金币
        endGold = (int)(endGold * MainData.Instance.player.curCharacter.金币获得数量加成);

        //结算分享区
        StartCoroutine(Callback_Exchange());
    }

    public void Do结算分享()
    {
        CaptureScreen.instance.Setting(() => { MyPlatform.Do截图分享(0); });
        CaptureScreen.instance.captureToImg();
    }

    IEnumerator Callback_Exchange()
    {
        yield return new WaitForSeconds(0.5f);

        //结算：深度
        Effect_NumChange.AddEffect(textCurScore.transform, SceneManager.singleTon.depth, 1.4f, () => { }, clip点数, "$0m");
        // The share step adds half a second only when sharing is on, which shifts the later
        // reveals.
        if (MyPlatform.ShareOpen)
        {
            //分享按钮出现
            yield return new WaitForSeconds(0.5f);
            trsShare.gameObject.SetActive(true);
        }

        //结算：金币
        yield return new WaitForSeconds(0.5f);
        trsGoldItem.gameObject.SetActive(true);
        Effect_NumChange.AddEffect(textGold.transform, endGold, 1.4f, null, clip发财了, null);
        iTween.ScaleFrom(trsGoldItem.gameObject, Vector3.one * 1.2f, 0.2f);

        //结算：宝石

        yield return new WaitForSeconds(0.5f);
        trsGemItem.gameObject.SetActive(true);
        // With no gems, only the appear sound plays and no count-up runs.
        if (MainData.Instance.player.getGem > 0)
        {
            Effect_NumChange.AddEffect(trsGemItem.GetComponentInChildren<Text>().transform, MainData.Instance.player.getGem, 1.4f, null, clip收宝石, null);
        }
        else
        {
            UtilityClass.PlaySound(clip宝石出现);
        }
        iTween.ScaleFrom(trsGemItem.gameObject, Vector3.one * 1.2f, 0.2f);

        //结算：继续
        yield return new WaitForSeconds(0.5f);
        UtilityClass.PlaySound(clip按钮);
        trsBtnContuinue.gameObject.SetActive(true);
        iTween.ScaleFrom(trsBtnContuinue.gameObject, Vector3.one * 1.2f, 0.2f);

    }


    // Static
    public static void Show()
    {
        // The pause is set before the form is built, so MainRoot switches to the paused views.
        SceneManager.singleTon.isPaused = true;
        GameObject prefab = Resources.Load<GameObject>("UI/" + _class_name);
        GameObject obj = GameObject.Instantiate(prefab);
        obj.transform.SetParent(GameObject.Find("Canvas").transform);
        obj.name = _class_name;
        obj.SetActive(true);
        RectTransform rt = obj.GetComponent<RectTransform>();
        rt.localScale = Vector3.one;
        rt.sizeDelta = Vector2.zero;
        obj.GetComponent<ResultsForm>().Init();
        // Init runs before the fade is added, so the coroutine starts alongside it.
        obj.transform.GetChild(0).gameObject.AddComponent<Effect_FadeIn>();
    }
}
