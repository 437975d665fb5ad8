/*
 * Shared helpers. They cover a button click sound loaded on first use and played only when the
 * save's sound flag is on, timestamps in seconds or milliseconds, reading text from
 * StreamingAssets, and binary serialization. Saves and loads use different places: saves go to the
 * path from PathKit or to a given path, while loads read from Resources under Bytes.
 */
using UnityEngine;
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using ws.winx.devices;

public class UtilityClass
{
    #region 全局静态属性
    static AudioClip _clip点击;
    #endregion

    #region 全局静态属性
    public static AudioClip clip点击
    {
        get
        {
            // The clip is loaded lazily. If the asset is missing, the load is tried again on each
            // access.
            if(_clip点击 == null)
            {
                _clip点击 = Resources.Load<AudioClip>("Sound/Button");
            }
            return _clip点击;
        }
    }
    #endregion

    #region 全局静态方法
    public static void SoundButtonClicked()
    {
        // Without a clip, the click is silent rather than failing.
        if(clip点击 != null)
        {
            PlaySound(clip点击);
        }
    }

    public static void PlaySound(AudioClip clip)
    {
        if(MainData.Instance.gameSave.IsSound)
        {
            // PlayClipAtPoint plays the clip at the camera, or at the origin when there is no main
            // camera, so overlapping calls can play at the same time.
            Vector3 cameraPosition = Camera.main != null ? Camera.main.transform.position : Vector3.zero; 
            AudioSource.PlayClipAtPoint(clip, cameraPosition, 1f);
        }        
    }

    /// 播放2D声音
    public static void PlaySoundOnCamera(AudioClip clip)
    {
        // Reuses one source on the main camera, so a new clip stops the one already playing.
        // spatialBlend 0 makes it play as 2D.
        if(MainData.Instance.gameSave.IsSound && Camera.main != null)
        {
            AudioSource audioSource = Camera.main.gameObject.GetComponent<AudioSource>();
            if(audioSource == null)
            {
                audioSource = Camera.main.gameObject.AddComponent<AudioSource>();
            }
            if(audioSource.isPlaying)
            {
                audioSource.Stop();
            }            
            audioSource.clip = clip;
            audioSource.spatialBlend = 0;
            audioSource.loop = false;
            audioSource.Play();
        }
    }
    #endregion


    #region 获得当前的时间戳，单位：秒
    /// <summary>
    /// 获得当前的时间戳，单位：秒
    /// </summary>
    /// <returns></returns>
    public static string GetTimeStampString(bool bflag = true)
    {
        TimeSpan ts = DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0);

        string ret = string.Empty;
        // Convert.ToInt64 rounds the fractional value to the nearest whole number, so 1.6 s gives
        // 2.
        if (bflag)
            ret = Convert.ToInt64(ts.TotalSeconds).ToString();
        else
            ret = Convert.ToInt64(ts.TotalMilliseconds).ToString();
        return ret;
    }
    #endregion

    #region //获得当前的时间戳，以秒为单位
    public static long GetTimeStampInt(bool bflag = true)
    {
        TimeSpan ts = DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0);

        long ret = 0;
        if (bflag)
            ret = Convert.ToInt64(ts.TotalSeconds);
        else
            ret = Convert.ToInt64(ts.TotalMilliseconds);
        return ret;
    }
    #endregion

    #region 获得本地化的文本
    public static string GetSourceText(string fileName)
    {
        // For example, "help" reads StreamingAssets/TXT/help.txt. File.ReadAllText throws if the
        // file is missing.
        fileName = "TXT/" + fileName + ".txt";        
        string filePath = Path.Combine(Application.streamingAssetsPath, fileName);
        return File.ReadAllText(filePath);
    }
    #endregion

    #region 将二进制数据保存到临时文件中
    public static void SaveToTempFile<T>(T data, string fileName, string 编辑器状态文件路径 = null)
    {
        // A given path replaces the default built from fileName, and FileMode.Create overwrites
        // any existing file.
        string filePath = 编辑器状态文件路径 != null ? 编辑器状态文件路径 : PathKit.GetOSDataPath( fileName + ".bytes");
        FileStream file = null;
        try
        {
            // If Serialize throws, the stream is closed below and the failure is only logged.
            file = new FileStream(filePath, FileMode.Create );
            BinaryFormatter binFormat = new BinaryFormatter();
            binFormat.Serialize(file, data);
            file.Close();
            
            Debug.Log(filePath + " save ok");
        }
        catch(Exception e)
        {
            if (file != null) file.Close();
            Debug.Log(filePath + " 保存失败~~~~~~~~~~\n" + e.ToString());
        }
    }
    #endregion

    #region 读取二进制数据
    public static T LoadFormStream<T>(string fileName)
    {
		if( fileName == "skill")
		{
			Debug.Log( "aaa");
		}
        try
        {
            fileName = "Bytes/" + fileName;
            TextAsset textAsset1 = Resources.Load<TextAsset>(fileName);
            // A missing asset makes textAsset1 null. The access then throws, and the catch returns
            // default(T), which is null for reference types.
            byte[] b = textAsset1.bytes;

            Stream ms = new MemoryStream(b);
            BinaryFormatter binFormat = new BinaryFormatter();
            // The cast throws if the stored object is not a T, which also ends in default(T).
            T data = (T)binFormat.Deserialize(ms);

            ms.Close();
            Debug.Log(fileName + " read ok");
            return data;
        }
        catch(Exception e)
        {
            Debug.Log(e);
            Debug.Log(fileName + " 读取失败！！！\n" + e.ToString());
        }
        return default(T);
    }
    #endregion

}
