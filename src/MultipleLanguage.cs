/*
 * Looks up localized text by key in a dictionary that is loaded lazily from the
 * MultipleLanguage_II data on first access. CreateBytesFile rebuilds that dictionary line by line
 * from the source text and saves it. The typed helpers form keys by adding an offset to an id: a
 * name uses the offset number, and a description uses that number joined to itself with an
 * underscore.
 */
using UnityEngine;
using System.Collections.Generic;

public class MultipleLanguage  
{
    static Dictionary<string,TextMultiple> allText;
    public static Dictionary<string, TextMultiple> AllText
    {
        get
        {
            if(allText == null)
            {
                // Loaded once; later reads return the cached dictionary, including one rebuilt by
                // CreateBytesFile.
                allText = UtilityClass.LoadFormStream<Dictionary<string, TextMultiple>>("MultipleLanguage_II");
            }

            return allText;
        }
    }

    public static void CreateBytesFile()
    {
        string[] splits = UtilityClass.GetSourceText("MultipleLanguage_II").Trim().Split('\n');
        allText = new Dictionary<string, TextMultiple>();
        // Starts at 1, so the first line of the source text is skipped; a repeated key makes
        // Dictionary.Add throw.
        for (int i = 1; i < splits.Length; i++)
        {
            TextMultiple text = new TextMultiple(splits[i]);
            allText.Add(text.key, text);
        }
        UtilityClass.SaveToTempFile(allText, "MultipleLanguage_II");
    }

    public static string GetText(string key)
    {
        if(AllText != null && AllText.ContainsKey(key))
        {
            return AllText[key].GetText();
        }

        // A missing key falls back to the key itself, so untranslated text shows its key.
        return key;
    }

    public static string Get角色名字(int cid)
    {
        return GetText(cid.ToString());
    }
    public static string Get角色描述(int cid)
    {
        string cid_s = cid.ToString();
        // For example, cid 3 gives the key "3_3".
        return GetText(cid_s + "_" + cid_s);
    }

    public static string Get技能名字(int cid)
    {
        // Skills are offset by 10: skill 3 uses "13" for its name and "13_13" for its description.
        return GetText((cid + 10).ToString());
    }

    public static string Get技能描述(int cid)
    {
        string cid_s = (cid + 10).ToString();
        return GetText(cid_s + "_" + cid_s);
    }
    public static string Get道具名字(int cid)
    {
        // Items are offset by 100, so item 5 uses "105".
        return GetText((cid+100).ToString());
    }
    public static string Get道具描述(int cid)
    {
        string cid_s = (cid + 100).ToString();
        return GetText(cid_s + "_" + cid_s);
    }
    public static string Get内购名字(int cid)
    {
        // Purchases are offset by 1000, so id 2 uses "1002" and "1002_1002".
        return GetText((cid + 1000).ToString());
    }
    public static string Get内购描述(int cid)
    {
        string cid_s = (cid + 1000).ToString();
        return GetText(cid_s + "_" + cid_s);
    }
}
