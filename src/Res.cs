using UnityEngine;

public class Res : MonoBehaviour
{
    public Sprite[] res;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    public static Sprite GetSprite(ResEnum index)
    {
        // Canvas/Res is looked up on every call, and the enum value must index inside the res
        // array.
        return GameObject.Find("Canvas/Res").GetComponent<Res>().res[(int)index];
    }
}
