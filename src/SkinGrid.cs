using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A cell of the fragment editor's board: a click paints the current brush, or toggles the
/// selection while the brush is Select. The label shows the cell's brush, and * when selected.
/// </summary>
public class SkinGrid : MonoBehaviour
{
    public byte brushID;
    public bool selected;
    public Text textBrush;

    void Update()
    {
        textBrush.text = brushID + (selected ? "*" : "");
    }

    public void Clear()
    {
        brushID = 0;
    }

    public void Callback_Click()
    {
        if (SkinEditor.instance.curGridType == (byte)BrushType.Select)
        {
            selected = !selected;
        }
        else
        {
            brushID = SkinEditor.instance.curGridType;
        }
    }
}
