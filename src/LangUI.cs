/*
 * On Start, replaces the content of every child Text, inactive ones included, that begins with
 * "UI." with MultipleLanguage.GetText's result for it. This runs once, so a later language change
 * does not update these texts.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class LangUI : MonoBehaviour {

    Dictionary<string, Text> texts;
    
    void Start()
    {
        Text[] regions = transform.GetComponentsInChildren<Text>(true);
        for (int i = 0; i < regions.Length; i++)
        {
            if (regions[i].text.StartsWith("UI."))
            {
                regions[i].text = MultipleLanguage.GetText(regions[i].text);
            }
        }
    }
}
