using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A brush button of the fragment editor: its index is the cell type it paints.
/// </summary>
public class BrushItem : MonoBehaviour
{
    public Text textBrush;

    void Start()
    {
        textBrush.text = transform.GetSiblingIndex().ToString();
    }

    public void Callback_Click()
    {
        SkinEditor.instance.curGridType = (byte)transform.GetSiblingIndex();
    }
}
