using UnityEngine;

/// <summary>
/// Page dots of a page view: one child dot per page, made from child 0; the current dot's child 0
/// (its mark) is shown.
/// </summary>
public class TogglePoints : MonoBehaviour
{
    public void SetCount(int count)
    {
        for (int i = transform.childCount; i < count; i++)
        {
            Instantiate(transform.GetChild(0).gameObject).transform.SetParent(transform);
        }
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).gameObject.SetActive(i < count);
        }
    }

    public void SetCurrentIdx(int idx)
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).GetChild(0).gameObject.SetActive(i == idx);
        }
    }
}
