/*
 * Persists one integer version in a binary file under the path from PathKit.GetOSDataPath.
 * Constructing the object loads the file if it exists; otherwise it takes valueDevelop and writes
 * it, so the file exists after the first construction. Load, Save and Remove catch exceptions and
 * log them instead of throwing, so after a failed Load, value keeps whatever it held before (0 for
 * a new object).
 */
using UnityEngine;
using System.IO;
using System;

/// <summary>
/// 所有种子的版本号
/// </summary>
[Serializable]
public class DataManager_SeedVersion:IDataManager {
    #region 字段
    /// <summary>
    /// Used only when no file exists yet; an existing file keeps its stored value.
    /// </summary>
    public static int valueDevelop = 26;//开发版的版本号；每次手动转一下种子，要改这个值＋1
    static string fileName = PathKit.GetOSDataPath("SeedVersion_II");
    public int value;
    #endregion
    #region 构造函数
    public DataManager_SeedVersion() {
        if (File.Exists(fileName))
        {
            Load();
        }
        else
        {
            // The first run stores the build's value so later runs read it back.
            value = DataManager_SeedVersion.valueDevelop;
            Save();
        }
    }
    #endregion
    #region 方法
    public void Load()
    {
        FileStream fs = null;
        try
        {
            fs = new FileStream(fileName, FileMode.Open);
            BinaryReader reader = new BinaryReader(fs);
            // Reads the 4-byte little-endian int that BinaryWriter.Write(int) writes in Save.
            int v = reader.ReadInt32();
            fs.Close();
            this.value = v;
            UnityEngine.Debug.Log(fileName + " read ok " + this.value);
        }
        catch (Exception e)
        {
            // Closes the stream on failure too.
            if (fs != null) fs.Close();
            UnityEngine.Debug.Log(fileName + " 读取失败！！！\n" + e.ToString());
        }
    }
    public void Save()
    {
        FileStream fs = null;
        try
        {
            // FileMode.Create replaces any existing file.
            fs = new FileStream(fileName, FileMode.Create);
            BinaryWriter writer = new BinaryWriter(fs);
            writer.Write(this.value);
            // Flushes the writer's buffered data before the stream is closed.
            writer.Flush();
            fs.Close();
            UnityEngine.Debug.Log(fileName + " save ok");
        }
        catch (Exception e)
        {
            if (fs != null) fs.Close();
            UnityEngine.Debug.Log(fileName + " 保存失败~~~~~~~~~~\n" + e.ToString());
        }
    }
    public void Remove() {

        try
        {
            // After deletion, the next construction writes valueDevelop again.
            if (File.Exists(fileName))
            {
                File.Delete(fileName);
            }
            UnityEngine.Debug.Log(fileName + " delete ok");
        }
        catch (Exception e)
        {
            UnityEngine.Debug.Log(fileName + " delete 失败~~~~~~~~~~\n" + e.ToString());
        }
    }
    #endregion
}
