/*
 * Connects the game to ads and sharing. AnySDK ad results arrive as strings at AdsExternalCall,
 * while interstitials and videos go through talralixad. showAds sets 请求广告后是否执行回调 to false before a
 * request, and AdsExternalCall sets it to true on every result, so the flag stays false from a
 * request until the next result. A dismissed ad, a network error, an unknown error or an unlisted
 * code loads the Cover scene. Do截图分享 shares the captured screenshot with localized text through
 * the scene's ShareSDK object.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System;
using System.Collections;
using System.Collections.Generic;
using cn.sharesdk.unity3d;


/// <summary>
/// 参考教程：http://www.mob.com/#/abstract/share/Development_Guide/Unity3d_SDK
/// 截图分享
/// 
/// </summary>
public class MyPlatform : MonoBehaviour {

    public static bool 请求广告后是否执行回调 = false;
    void Start()
    {
        // Registers this component and the method name AdsExternalCall as the receiver of AnySDK
        // ad results.
        anysdk.AnySDKAds.getInstance().setListener(this, "AdsExternalCall");
    }

    /// <summary>
    /// 广告回调函数,需要在这个回调函数中实现相关的奖励措施和回调边界
    /// </summary>
    /// <param name="msg">Message.</param>
    void AdsExternalCall(string msg)
    {
        Debug.Log("AdsExternalCall(" + msg + ")");
        // Both the "code" and "msg" entries must be present, or the indexer throws; a non-numeric
        // code makes Convert.ToInt32 throw.
        Dictionary<string, string> dic = anysdk.AnySDKUtil.stringToDictionary(msg);
        int code = Convert.ToInt32(dic["code"]);
        string resultMsg = dic["msg"];
        bool bCancel = false;
        switch (code)
        {
            case 0:
                Debug.Log("AdsResultCode.kAdsReceived://广告接受成功回调");
                break;
            case 1:
                Debug.Log("AdsResultCode.kAdsShown://广告展示回调");
                break;
            case 2:
                Debug.Log("AdsResultCode.kAdsDismissed://广告消失回调");
                bCancel = true;
                break;
            case 3:
                Debug.Log("AdsResultCode.kPointsSpendSucceed://积分设置成功回调");
                break;
            case 4:
                Debug.Log("AdsResultCode.kPointsSpendFailed://积分设置失败回调");
                break;
            case 5:
                Debug.Log("AdsResultCode.kNetworkError://网络错误回调调");
                bCancel = true;
                break;
			case 6:
                Debug.Log("AdsResultCode.kUnknownError://未知错误回调");
                bCancel = true;
                break;
            case 7:
                Debug.Log("AdsResultCode.kOfferWallOnPointsChanged://积分改变回调");
                break;
            default:
                Debug.Log("default//未知回调");
                bCancel = true;
                break;
        }
        // Codes 0, 1, 3, 4 and 7 only log; every other code leaves the current scene for Cover.
        if (bCancel == true)
        {
            UnityEngine.SceneManagement.SceneManager.LoadScene("Cover");
        }
        // Set for every result code, including those that reload the scene.
        请求广告后是否执行回调 = true;
	}

    void OnDestroy() { }


    public static void Show谷歌全屏广告()
    {
		// Calls the same interstitial as ShowVidoAD.
		talralixad.showOtherInsert ();
    }

    public static void HideNShake1AD()
    {
        // Hides AnySDK full-screen slot 1, if that ad type is supported.
        hideAds(anysdk.AdsType.kFullScreen, 1);
    }
    //一次性不能展示两个AD视频
    //展示视频广告
    public static void ShowVidoAD()
    {
		talralixad.showOtherInsert ();
    }
    //展示背景广告
    public static void ShowBannerAD()
    {
    }
    /// <summary>
    /// 积分墙调用方法
    /// </summary>
    void OnGUI()
    {
    }
    /// <summary>
    /// 调用广告
    /// </summary>
    static public void showAds(anysdk.AdsType type, int idx)
    {
		// Unsupported types are ignored, and the callback flag is left as it was.
		if (anysdk.AnySDKAds.getInstance().isAdTypeSupported(type))
		{
			请求广告后是否执行回调 = false;
			anysdk.AnySDKAds.getInstance().showAds(type, idx);
		}
    }
    /// <summary>
    /// 关闭广告
    /// </summary>
    static public void hideAds(anysdk.AdsType type, int idx)
    {
        if (anysdk.AnySDKAds.getInstance().isAdTypeSupported(type))
        {
            anysdk.AnySDKAds.getInstance().hideAds(type, idx);
        }
    }
    /// <summary>
    /// 提前加载广告
    /// </summary>
    static public void preloadAds(anysdk.AdsType type, int idx)
    {
        if (anysdk.AnySDKAds.getInstance().isAdTypeSupported(type))
        {
            anysdk.AnySDKAds.getInstance().preloadAds(type, idx);
        }
    }

    // Update is called once per frame
    void Update()
    {
    }

	/// <summary>
	/// 分享回调
	/// </summary>
	public static void ShareResultHandler (int reqID, ResponseState state, PlatformType type, Hashtable result)
	{
		if (state == ResponseState.Success)
		{
			MonoBehaviour.print ("share result :");
			MonoBehaviour.print (MiniJSON.jsonEncode (result));
		}
		else if (state == ResponseState.Fail)
		{
			// Fail results are read for their error_code and error_msg entries; a Hashtable
			// returns null for a missing key.
			UnityEngine.MonoBehaviour.print("fail! error code = " + result["error_code"] + "; error msg = "+ result["error_msg"]);
		}
		else if (state == ResponseState.Cancel)
		{
			UnityEngine.MonoBehaviour.print ("cancel !");
		}
	}

	static ShareSDK.EventHandler shareHandler=null;
    public static bool ShareOpen = true;
    //截图分享
    public static void Do截图分享(int style = 0)
    {
        // The style argument does not change what is shared.
        string picPath = CaptureScreen.instance.GetFilePath(false); //分享截图
        string url = "https://itunes.apple.com/us/app/funny-drillers/id1080099326?mt=8";
        // Needs a GameObject named ShareSDK; if none exists, Find returns null and GetComponent
        // throws.
        ShareSDK ss = GameObject.Find("ShareSDK").GetComponent<ShareSDK>();
        ss.shareHandler = ShareResultHandler;
        ShareContent content = new ShareContent();

        content.SetText(MultipleLanguage.GetText("分享文字"));
        content.SetImagePath(picPath);
        content.SetTitle("《Funy Drilles》");
        content.SetShareType(2);
        // Opens the platform chooser for this content, and results come back to ShareResultHandler
        // set above.
        ss.ShowPlatformList(null, content, 100, 100);
    }
}
