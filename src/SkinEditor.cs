using UnityEngine;

public class SkinEditor : MonoBehaviour {

    public static SkinEditor instance;
    public BrowseView broseView;
    public NewView newView;
    public Chessboard chessboard;
    /// <summary>
    /// 格子的类型就是刷子的颜色ID，除了0表示清空，其他就是画笔号码（0 99除外）
    /// </summary>
    public byte curGridType;

	// Use this for initialization
	void Start () {
        instance = this;
        curGridType = (byte)BrushType.Normal;

        // With no saved fragments, the editor opens straight into the new-fragment view.
        if (DataManager_SkinSeed.instance.sd_Skins.Count == 0)
        {
            newView.Show();
            broseView.Hide();
        }
        else
        {
            newView.Hide();
            broseView.Show();
        }
	}
	
	// Update is called once per frame
	void Update () {
	}
}
