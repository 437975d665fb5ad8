/*
 * On Start, sets MainData.IS_MakeBytesFile and then asks each listed data manager and
 * MultipleLanguage to create its bytes file, in the order shown. The Example coroutine reads
 * filePath into result, through WWW when the path contains "://" and with File.ReadAllText
 * otherwise. Nothing in this class starts the coroutine.
 */
using UnityEngine;
using System.Collections;
using System.IO;

public class ReadStage : MonoBehaviour
{

    public string filePath;
    public string result = string.Empty;

    // Use this for initialization
    void Start()
    {
        MainData.IS_MakeBytesFile = true;
        MainData.Instance.dataManager_CharacterSeed.CreateBytesFile();
        MainData.Instance.dataManager_StageSeed.CreateBytesFile();
        MainData.Instance.dataManager_CreatureSeed.CreateBytesFile();
        MainData.Instance.dataManager_PropSeed.CreateBytesFile();
        MainData.Instance.dataManager_AllRules.CreateBytesFile();
        MainData.Instance.dataManager_Shop.CreateBytesFile();
        MainData.Instance.dataManager_SkillSeed.CreateBytesFile();
        MainData.Instance.dataManager_StarToProduction.CreateBytesFile();
        MultipleLanguage.CreateBytesFile();
    }

    IEnumerator Example()
    {
        Debug.Log("Example()");

        if (filePath.Contains("://")) // 如果文件放在服务器上  
        {
            WWW www = new WWW(filePath);

            yield return www;

            result = www.text;
        }
        else  // 如果读取放在手机上的文件  
        {
            result = File.ReadAllText(filePath);
        }
    }


    // Update is called once per frame
    void Update()
    {

    }
}
