using UnityEngine;
using System.IO;

public static class PathKit
{
    /// <summary>
    /// A file path in the persistent data folder.
    /// </summary>
    public static string GetOSDataPath(string fileName)
    {
        return Path.Combine(Application.persistentDataPath, fileName);
    }
}
