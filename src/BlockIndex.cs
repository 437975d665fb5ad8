/*
 * Serializable column/row pair used as a grid address; y grows downward, since BlockDown moves one
 * row lower by incrementing it.
 */
using UnityEngine;

[System.Serializable]
public class BlockIndex  {
    public int x;
    public int y;
    public BlockIndex(int _x, int _y) {
        x = _x;
        y = _y;
    }
    public void BlockDown(){
        ++y ;
    }
    public void DebugLog() {
        Debug.Log("x:" + x + " y:" + y );
    }
    /// <summary>
    /// True only for the four orthogonal neighbours: (3,1) and (3,2) match, but the diagonal pair
    /// (3,1) and (4,2) does not, and neither does an index compared with itself.
    /// </summary>
    public bool IsNeigbor (BlockIndex other)
    {
        if (x == other.x && Mathf.Abs(y - other.y) == 1)
        {
            return true;
        }
        else if (y == other.y && Mathf.Abs(x - other.x) == 1)
        {
            return true;
        }
        return false;
    }
}
