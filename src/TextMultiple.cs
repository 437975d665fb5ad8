/*
 * One localized text entry, parsed from a backtick-separated line into a key and four language
 * fields, each trimmed. GetText returns the field for the saved language type, and string.Empty
 * for any other type.
 */
using System;
using System.Xml.Serialization;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class TextMultiple
{
    public string key;
    public string cn;
    public string en;
    public string ru;
    public string po;
    public TextMultiple(string text)
    {
        // Fewer than five fields throws IndexOutOfRangeException. The order in the line is key,
        // Chinese, English, Portuguese, Russian, which differs from the field declaration order.
        string[] keys = text.Split('`');
        key = keys[0].Trim();
        cn = keys[1].Trim();
        en = keys[2].Trim();
        po = keys[3].Trim();
        ru = keys[4].Trim();

    }

    public string GetText()
    {
        switch ((LanguageType)MainData.Instance.gameSave.curLanguageType)
        {
            case LanguageType.Chinese_S:
                return cn;
            case LanguageType.English:
                return en;
            case LanguageType.Russian:
                return ru;
            case LanguageType.Portuguese:
                return po;
        }
        return string.Empty;
    }
}
