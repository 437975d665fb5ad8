/*
 * Editing panel for one fragment on SkinEditor's shared chessboard. Show loads a FragmentData, or
 * a new one when given null. The left and right buttons change the board's row count within 1–100,
 * and Save writes the board's current matrix into DataManager_SkinSeed's list. isSelecting shows a
 * mask and swaps SkinEditor's current brush for the Select brush, restoring the earlier brush when
 * turned off. Update mirrors the row count into a label every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class NewView : MonoBehaviour {

    public Transform trsBrushLayout;
    public GameObject brushItemSeed;
    public Text textLines;
    public Text textTitle;
    public OthersInfoBar othersBar;
    public Transform trsMaskSelecting;
    /// <summary>
    /// Brush that was active when selecting began; restored when selecting ends.
    /// </summary>
    byte backupCurGridType;
    bool _isSelecting;
    public bool isSelecting
    {
        get { return _isSelecting; }
        set { 
            _isSelecting = value;
            trsMaskSelecting.gameObject.SetActive(value);
            if (_isSelecting)
            {
                backupCurGridType = SkinEditor.instance.curGridType;
                SkinEditor.instance.curGridType = (byte)BrushType.Select; 
            }
            else
            {
                SkinEditor.instance.curGridType = backupCurGridType; 
            }
        }
    }

	// Use this for initialization
	void Start () {
        // Assigns the field, not the property, so the current brush is not swapped at startup.
        _isSelecting = false;
        trsMaskSelecting.gameObject.SetActive(false);
        // Fills the brush layout with 32 copies of the brush prefab.
        for (int i = 0; i < 32; i++) 
        {
            GameObject obj = Instantiate(brushItemSeed);
            obj.transform.SetParent(trsBrushLayout);
        }
	}
	
	// Update is called once per frame
	void Update () {
        textLines.text = SkinEditor.instance.chessboard.lines.ToString();
	}

    public void Show(FragmentData fdata = null)
    {
        SkinEditor.instance.curGridType = (byte)BrushType.Normal;
        // Must run before the title is built: for a null argument, the id exists only after the
        // Chessboard setter creates the fragment.
        SkinEditor.instance.chessboard.fdata = fdata;
        this.gameObject.SetActive(true);
        textTitle.text = ((fdata == null) ? "新建" : "修改") + ":" + SkinEditor.instance.chessboard.fdata.id;
        othersBar.Hide();
    }

   public void Hide()
    {
        SkinEditor.instance.curGridType = (byte)BrushType.Select;
        this.gameObject.SetActive(false);
    }


    public void Callback_BtnLeft()
    {
        // Pre-decrement then clamp: 1 becomes 0 and is reset to 1. The board resizes on
        // Chessboard's next Update.
        if (--SkinEditor.instance.chessboard.lines < 1)
        {
            SkinEditor.instance.chessboard.lines = 1;
        }
    }

    public void Callback_BtnRight()
    {
        if (++SkinEditor.instance.chessboard.lines > 100)
        {
            SkinEditor.instance.chessboard.lines = 100;
        }
    }
    public void Callback_BtnSave()
    {
        // Reading fdata rebuilds the matrix from the cells, so the save captures the current
        // edits.
        FragmentData data = SkinEditor.instance.chessboard.fdata;
        //查找是否要替换原有的
        int index = DataManager_SkinSeed.instance.sd_Skins.FindIndex(f => { return f.id == data.id; });
        if (index >= 0)
        {
            DataManager_SkinSeed.instance.sd_Skins[index] = data;
        }
        else
        {
            DataManager_SkinSeed.instance.sd_Skins.Add(data);
        }
        Debug.Log("when save"+data.level+"/"+data.stage+"/"+data.pos);
        DataManager_SkinSeed.instance.Save();
    }

    public void Callback_Back()
    {
        // Returns to the browse view only when at least one fragment exists.
        if (DataManager_SkinSeed.instance.sd_Skins.Count > 0)
        {
            SkinEditor.instance.broseView.Show();
            this.Hide();
        }
        else
        {
            Debug.Log("一条片段没，你想退到哪儿去？");
        }
    }

    public void Callback_Select()
    {
        isSelecting = !isSelecting;
    }

    public void Callback_Others()
    {
        othersBar.Show(SkinEditor.instance.chessboard.fdata);
    }

}
