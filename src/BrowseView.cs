/*
 * A Unity panel that pages through the skin fragments of one difficulty level, showing each on the
 * shared chessboard and in the labels, and lets the user change level, step between pieces,
 * reorder or delete them, or open the editor view with a piece, a copy or nothing. Setting Level
 * rebuilds the filtered list, the list setter resets the index, and the index setter pushes the
 * current piece to the board and text, so one assignment refreshes the whole display. Reorders and
 * removals are written straight into the shared skin list and then saved.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;

public class BrowseView : MonoBehaviour
{
    int _level;
    int Level
    {
        get
        {
            return _level;
        }
        set
        {
            _level = value;
            // Assigning datasource resets curIndex to 0, so switching level always shows that
            // level's first piece.
            datasource = DataManager_SkinSeed.instance.sd_Skins.Where(s => s.level == _level).ToList();
        }
    }
    List<FragmentData> _datasource;
    List<FragmentData> datasource
    {
        get
        {
            if (_datasource == null)
            {
                // Built lazily; Show clears the cache so the next read filters the shared list
                // again.
                _datasource = DataManager_SkinSeed.instance.sd_Skins.Where(s => s.level == _level).ToList();
            }

            return _datasource;
        }

        set
        {
            _datasource = value;
            curIndex = 0;
        }
    }
    int _curIndex;
    public int curIndex
    {
        get
        {
            return _curIndex;
        }
        set
        {
            _curIndex = value;
            Debug.Log(_curIndex + "/" + datasource.Count);

            // An index outside the list, such as 0 on an empty level, yields null, which clears
            // the board and blanks the labels below.
            FragmentData fdata = (_curIndex >= 0 && _curIndex < datasource.Count) ? datasource[_curIndex] : null;
            SkinEditor.instance.chessboard.fdata = fdata;
            if (fdata != null)
            {
                text难度.text = text难度.gameObject.name + ":" + fdata.level.ToString();
                text所属关卡.text = text所属关卡.gameObject.name + ":" + fdata.stage.ToString();
                // A pos other than 0, 1 or 2 leaves the previous position text in place.
                switch (fdata.pos)
                {
                    case 0:
                        text关内位置.text = "关首";
                        break;
                    case 1:
                        text关内位置.text = "关中";
                        break;
                    case 2:
                        text关内位置.text = "关尾";
                        break;
                }
            }
            else
            {
                text难度.text = string.Empty;
                text所属关卡.text = string.Empty;
                text关内位置.text = string.Empty;
            }
        }
    }

    public Text textPage;
    public Text text难度级别;
    public Text text难度;
    public Text text所属关卡;
    public Text text关内位置;

    void Start()
    {
    }

    void Update()
    {
        textPage.text = (curIndex + 1) + "/" + datasource.Count();
        text难度级别.text = _level.ToString();
    }

    public void Show()
    {
        Debug.Log("when show()" + _curIndex);
        _datasource = null;//每次显示都刷新一次
        // Re-assigning the same index reruns the setter so the board and labels match the freshly
        // filtered list.
        curIndex = _curIndex;
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void Callback_Btn_难度left()
    {
        // The bounds come from all pieces, so a level between min and max that has no pieces can
        // still be reached and shows an empty list.
        int min = DataManager_SkinSeed.instance.sd_Skins.Min(s => s.level);
        if (_level > min)
        {
            Level = _level - 1;
        }
    }

    public void Callback_Btn_难度Right()
    {
        int max = DataManager_SkinSeed.instance.sd_Skins.Max(s => s.level);
        if (_level < max)
        {
            Level = _level + 1;
        }
    }

    public void Callback_BtnLeft()
    {
        if (_curIndex > 0)
        {
            curIndex = _curIndex - 1;
        }
    }

    public void Callback_BtnRight()
    {
        if (_curIndex < datasource.Count - 1)
        {
            curIndex = _curIndex + 1;
        }
    }

    public void Callback_BtnNew()
    {
        SkinEditor.instance.newView.Show(null);
        Hide();
    }

    public void Callback_BtnEdit()
    {
        // With no piece on this difficulty there is nothing to edit, copy or remove.
        if (datasource.Count == 0) return;
        SkinEditor.instance.newView.Show(datasource[curIndex]);
        Hide();
    }

    public void Callback_BtnRemove()
    {
        if (datasource.Count == 0) return;
        // Removed by reference from the shared list, not from the filtered copy.
        DataManager_SkinSeed.instance.sd_Skins.Remove(datasource[_curIndex]);
        // Rebuilding the list resets the index to 0, so after a removal the view returns to the
        // level's first piece.
        Level = _level;
        if (datasource.Count == 0)
        {
            SkinEditor.instance.newView.Show(null);
            Hide();
        }
        else
        {
            curIndex = Mathf.Clamp(curIndex, 0, datasource.Count - 1);
        }
        DataManager_SkinSeed.instance.Save();
    }

    public void Callback_BtnCopy()
    {
        if (datasource.Count == 0) return;
        FragmentData clone = new FragmentData(datasource[curIndex]);
        SkinEditor.instance.newView.Show(clone);
        Hide();
    }

    public void Callback_MoveLeft()
    {
        if (curIndex > 0)
        {
            // Only the filtered list is swapped here; SaveOrder writes the new order back.
            FragmentData temp = datasource[curIndex - 1];
            datasource[curIndex - 1] = datasource[curIndex];
            datasource[curIndex] = temp;
            curIndex--;
        }
        // Runs even when the piece is already first, rewriting the same order.
        SaveOrder();
    }

    public void Callback_MoveRight()
    {
        if (curIndex < datasource.Count - 1)
        {
            FragmentData temp = datasource[curIndex + 1];
            datasource[curIndex + 1] = datasource[curIndex];
            datasource[curIndex] = temp;
            curIndex++;
        }
        SaveOrder();
    }

    /// <summary>
    /// Puts this level's pieces back into the saved list in the order shown, then saves it.
    /// </summary>
    void SaveOrder()
    {
        List<FragmentData> all = DataManager_SkinSeed.instance.sd_Skins;
        int k = 0;
        // Each slot holding this level takes the next piece in display order, leaving other levels
        // in place; e.g. all [A1, B2, C1] with datasource [C1, A1] becomes [C1, B2, A1].
        for (int i = 0; i < all.Count; i++)
        {
            if (all[i].level == _level)
                all[i] = datasource[k++];
        }
        DataManager_SkinSeed.instance.Save();
    }

    public void Callback_BtnGoToPlay()
    {
        // The flag is set before the Cover scene loads so that scene can read it.
        CoverScript.FirstComeIn = true;
        UnityEngine.SceneManagement.SceneManager.LoadScene("Cover");
    }

    public void Callback_SendEmail()
    {
        // Saves first, then starts an asynchronous send whose completion arrives in
        // SendCompletedCallback.
        DataManager_SkinSeed.instance.Save();
        SimpleAsynchronousExample.SendMessage(SendCompletedCallback);
    }

    private void SendCompletedCallback(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
    {
        // A cancelled send is logged and then also falls into the error or success branch, so with
        // no error it still logs "Message sent."
        string userState = (string)e.UserState;
        if (e.Cancelled)
        {
            Debug.Log("[" + userState + "]sender Canceled.");
        }

        if (e.Error != null)
        {
            Debug.LogFormat("[{0}] {1}", userState, e.Error.ToString());
        }
        else
        {
            Debug.LogFormat("Message sent.");
        }
    }
}
