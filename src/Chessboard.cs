/*
 * Edits a board of SkinGrid cells, `column` (8) per row, and converts between those cells and the
 * byte matrix of a FragmentData. Setting fdata loads a given matrix, or a new empty 4 × 8 one, and
 * resizes the cells through ChangeLine. Reading fdata rebuilds the matrix from the cells' brushID
 * values. Update calls ChangeLine whenever `lines` changes, so other code resizes the board just
 * by assigning lines. Callback_Move first shifts the selection flags with TryMove, then moves the
 * selected brush IDs by the returned offset in MoveSelectedGrids.
 */
using UnityEngine;
using System.Collections.Generic;

public class Chessboard : MonoBehaviour {

    /// <summary>
    /// Parent of the cell objects, set lazily in ChangeLine from this object's first child; every
    /// index below is a sibling index inside it.
    /// </summary>
    Transform trsLayout;
    public GameObject gridItemSeed;
    /// <summary>
    /// 当前显示出来的行数
    /// </summary>
    public int lines;
    //当前显示出来的行数
    int backupLines = -1; 
    /// <summary>
    /// Cells per row, in row-major order: cell (row i, column j) is child i * column + j, so child
    /// 11 is row 1, column 3.
    /// </summary>
    int column = 8;
    /// <summary>
    /// The setter must run before the getter, since the getter writes its rebuilt matrix into this
    /// object.
    /// </summary>
    FragmentData _fdata;
    public FragmentData fdata
    {
        get
        {
            // Each read allocates a fresh lines × column matrix from the cells and replaces
            // _fdata.data, so callers always get the board's current contents.
            byte[,] data = new byte[lines, column];
            for (int i = 0; i < lines; i++)
            {
                for (int j = 0; j < column; j++)
                {
                    data[i, j] = trsLayout.GetChild(i * column + j).GetComponent<SkinGrid>().brushID;
                }
            }
            _fdata.data = data;
            return _fdata;
        }

        set
        {
            // A null value starts a new fragment with a new id and an empty 4 × 8 matrix, whose
            // width matches column.
            if (value == null)
            {
                _fdata = new FragmentData(null);
                _fdata.id = DataManager_SkinSeed.instance.GetNewID();
                _fdata.pos = (int)StagePos.Stage_Recruit;
                Debug.Log("new fragment.id = " + _fdata.id);
                _fdata.data = new byte[4, 8]; 
            }
            else
            {
                _fdata = value;
            }

            // The row count comes from the matrix, and ChangeLine grows or trims the cells before
            // they are filled, so every GetChild index below exists.
            lines = _fdata.data.GetLength(0); ;
            ChangeLine();
            for (int i = 0; i < lines; i++)
            {
                for (int j = 0; j < _fdata.data.GetLength(1); j++)
                {
                    trsLayout.GetChild(i * column + j).GetComponent<SkinGrid>().brushID = _fdata.data[i, j]; 
                }
            }
        }

    }

    // Use this for initialization
    void Start () {
	}
	
	// Update is called once per frame
	void Update () {
        // backupLines starts at -1, so the first frame always resizes, and later frames resize
        // only when lines has changed.
        if (backupLines != lines)
        {
            ChangeLine();
            backupLines = lines;
        }
    }

     public void ChangeLine()
    {
        if (trsLayout == null)
            trsLayout = transform.GetChild(0);
        // Adds cells until there are lines × column of them; new ones are appended, so the
        // row-major order of existing cells is kept.
        for (int i = trsLayout.childCount; i < lines * column; i++)
        {
            GameObject obj = Instantiate(gridItemSeed);
            obj.transform.SetParent(trsLayout);
        }
        // Destroy is deferred to the end of the frame, so childCount stays the same during this
        // loop and every extra cell is removed; until then the old cells are still children.
        for (int i = lines * column; i < trsLayout.childCount; i++)
        {
            Destroy(trsLayout.GetChild(i).gameObject);
        }
    }

     public void SelectedCancel()
     {
         foreach(Transform t in trsLayout)
         {
             t.GetComponent<SkinGrid>().selected = false;
         }
     }

     public bool HasSelectedGrid()
     {
         foreach (Transform t in trsLayout)
         {
            if( t.GetComponent<SkinGrid>().selected)
                return true ;
         }
         return false;
     }

     public void DeleteSelectedGrids()
     {
         foreach (Transform t in trsLayout)
         {
             SkinGrid grid = t.GetComponent<SkinGrid>();
             if (grid.selected)
             {
                 grid.selected = false;
                 grid.Clear();
             }
         }
     }

     /// <summary>
     /// 获取被选择的格子，返回：格子编号（行+列），格子类型
     /// </summary>
     /// <returns></returns>
     public List<Vector2> GetSelectedGrids()
     {
         // Each entry stores the cell's sibling index in x and its brushID in y; both are small
         // integers, so the float Vector2 holds them exactly.
         List<Vector2> listSelected = new List<Vector2>();
         SkinGrid[] grids = trsLayout.GetComponentsInChildren<SkinGrid>();
         int columns = fdata.data.GetLength(1);
         int row = fdata.data.GetLength(0);
         foreach (SkinGrid grid in grids)
         {
             if (grid.selected)
             {
                 int index = grid.transform.GetSiblingIndex();
                 Vector2 container = new Vector2(index, grid.brushID);
                 listSelected.Add(container);
             }
         }
         return listSelected;
     }

     /// <summary>
     /// 移动指定格子
     /// </summary>
     /// <param name="dir"></param>
     /// <returns>是否移动成功</returns>
     public Vector2 TryMove(int dir)
     {
         // Only the selection moves here, not brush IDs; the result is the applied offset, or
         // Vector2.zero when any selected cell would leave the board, in which case nothing
         // changes.
         List<Vector2> listSelected = new List<Vector2>();
         SkinGrid[] grids = trsLayout.GetComponentsInChildren<SkinGrid>();
         // columns holds the column count, GetLength(1), so index / columns is the row and
         // index % columns the column.
         int columns = fdata.data.GetLength(1);
         int row = fdata.data.GetLength(0);
         int offsetX = 0;
         int offsetY = 0;
         // dir is a clock direction: 12 up, 3 right, 6 down, 9 left; any other value leaves both
         // offsets at 0.
         switch (dir)
         {
             case 12: offsetY = -1; break;
             case 3: offsetX = 1; break;
             case 6: offsetY = 1; break;
             case 9: offsetX = -1; break;
         }

         foreach (SkinGrid grid in grids)
         {
             if (grid.selected)
             {
                 int index = grid.transform.GetSiblingIndex();
                 int line = index / columns;
                 int column = index % columns;
                 int targetColumn = column + offsetX;
                 int targetLine = line + offsetY;
                 // this.column equals columns because the getter always builds column-wide
                 // matrices. Example: with 4 rows, index 31 (row 3, column 7) moving right gives
                 // targetColumn 8, so the whole move is refused before any flag changes.
                 if (targetColumn < 0 || targetColumn >= this.column || targetLine < 0 || targetLine >= row)
                 {
                     return Vector2.zero;
                 }
                 listSelected.Add(new Vector2(index, grid.brushID));
             }
         }
         // All sources are deselected before any target is selected; in one pass, a cell that is
         // both a source and another cell's target could be deselected after being set.
         foreach (Vector2 container in listSelected)
         {
             SkinGrid grid = trsLayout.GetChild((int)container.x).GetComponent<SkinGrid>();
             grid.selected = false;
         }
         foreach (Vector2 container in listSelected)
         {
             int line = (int)container.x / columns;
             int column = (int)container.x % columns;
             int targetColumn = column + offsetX;
             int targetLine = line + offsetY;
             // Example: index 10 (row 1, column 2) moved with dir 6 goes to row 2, index 18.
             int targetIndex = columns * targetLine + targetColumn;
             {
                 SkinGrid grid = trsLayout.GetChild(targetIndex).GetComponent<SkinGrid>();
                 grid.selected = true;
             }
         }
         return new Vector2(offsetX, offsetY);
     }

     /// <summary>
     /// Moves the selected cells one step towards dir (12, 3, 6 or 9), if they all stay on the board.
     /// </summary>
     public void Callback_Move(int dir)
     {
         // The selection must be captured before TryMove shifts it, since the list keeps the
         // original indices and brush IDs that MoveSelectedGrids moves.
         List<Vector2> listSelected = GetSelectedGrids();
         // When TryMove returns zero, each brush ID is written back to its own cell.
         MoveSelectedGrids(listSelected, TryMove(dir));
     }

     /// <summary>
     /// Expects an offset that keeps every listed cell on the board, as TryMove checks; otherwise
     /// GetChild fails for the target index.
     /// </summary>
     public void MoveSelectedGrids(List<Vector2> listSelected, Vector2 offset)
     {
         int columns = fdata.data.GetLength(1);
         // Sources are cleared in a first pass so a cell receiving another's brush is not wiped
         // afterwards: moving cells 10 and 11 right, cell 11 gets 10's brush and cell 12 gets
         // 11's.
         foreach (Vector2 container in listSelected)
         {
             SkinGrid grid = trsLayout.GetChild((int)container.x).GetComponent<SkinGrid>();
             grid.brushID = 0;
             grid.selected = false;
         }
         foreach (Vector2 container in listSelected)
         {
             int line = (int)container.x / columns;
             int column = (int)container.x % columns;
             int targetColumn = (int)(column + offset.x);
             int targetLine = (int)(line + offset.y);
             int targetIndex = columns * targetLine + targetColumn;
             {
                 SkinGrid grid = trsLayout.GetChild(targetIndex).GetComponent<SkinGrid>();
                 grid.brushID = (byte)container.y;
                 grid.selected = false;
             }
         }

     }

}
