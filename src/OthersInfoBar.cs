/*
 * Shows one FragmentData's level, stage and position in three Text fields, rereading them every
 * frame. The callbacks edit that same object in place, keeping level and stage at zero or above
 * and advancing pos by one modulo 3. Show sets the data before it activates the bar, because
 * Update reads it.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The fragment editor's bar for a fragment's difficulty level, stage and position in the stage.
/// </summary>
public class OthersInfoBar : MonoBehaviour
{
    public Text textLevel;
    public Text textStage;
    public Text textPos;
    FragmentData fdata;

    void Update()
    {
        textLevel.text = fdata.level.ToString();
        textStage.text = fdata.stage.ToString();
        textPos.text = ((StagePos)fdata.pos).ToString();
    }

    public void Show(FragmentData data)
    {
        fdata = data;
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void Callback_Level(int add)
    {
        fdata.level = Mathf.Max(0, fdata.level + add);
    }

    public void Callback_Stage(int add)
    {
        fdata.stage = Mathf.Max(0, fdata.stage + add);
    }

    public void Callback_Pos()
    {
        fdata.pos = (fdata.pos + 1) % 3;
    }
}
