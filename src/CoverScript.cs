using UnityEngine;

/// <summary>
/// Startup screen that sets the language from the device language, saves it, starts the SDK and
/// then opens either the cover or the role screen.
/// </summary>
public class CoverScript : MonoBehaviour
{
    public static bool FirstComeIn = true;

    private void Awake()
    {
        // The device language is taken only on a first start, while the save holds no language;
        // after that the language picked in the menu stands.
        if (!PlayerPrefs.HasKey("curLanguageType"))
        switch (Application.systemLanguage)
        {
            case SystemLanguage.Chinese:
            case SystemLanguage.ChineseSimplified:
                // Language indices 0 to 3 must match the sibling order of the rows in the language
                // selector list.
                MainData.Instance.gameSave.curLanguageType = (int)LanguageType.Chinese_S;
                break;
            case SystemLanguage.Russian:
                MainData.Instance.gameSave.curLanguageType = (int)LanguageType.Russian;
                break;
            case SystemLanguage.Portuguese:
                MainData.Instance.gameSave.curLanguageType = (int)LanguageType.Portuguese;
                break;
            default:
                // Any language not listed above falls back to index 1.
                MainData.Instance.gameSave.curLanguageType = (int)LanguageType.English;
                break;
        }
        MainData.Instance.gameSave.Save();
        AnySdkSetting();
    }

    //AnySDK 设置
    private void AnySdkSetting()
    {
        // 请将如下内容改为开发者自己申请的appKey、appSecret、privateKey
        string appKey = "YOUR_APP_KEY";
        string appSecret = "YOUR_APP_SECRET";
        string privateKey = "YOUR_PRIVATE_KEY";
        // 请将如下地址改为开发者自己的oauthLoginServer网站对应的访问地址。
        string oauthLoginServer = "http://oauth.anysdk.com/api/OauthLoginDemo/Login.php";
        anysdk.AnySDK.getInstance().init(appKey, appSecret, privateKey, oauthLoginServer);
        anysdk.AnySDK.getInstance().loadALLPlugin();
    }

	// Use this for initialization
	void Start ()
    {
        // FirstComeIn is static, so it lasts across scene loads: the cover shows once per process
        // and later visits go to the role screen.
        if (FirstComeIn)
        {
            FirstComeIn = false;
            Cover.Show();
        }
        else
        {
            RoleSelector.Show( true);            
        }        
    }

    
    
    // Update is called once per frame
    void Update ()
    {
	}
}
