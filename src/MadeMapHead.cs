using UnityEngine;

/// <summary>
/// 制作关卡头部（需要清除掉关卡中的方块，以显示方块碎屑）
/// </summary>
public class MadeMapHead : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        // Includes this object's own transform, so its components are removed as well.
        Transform[] trs = transform.GetComponentsInChildren<Transform>();
        foreach (Transform t in trs)
        {
            // Destroy runs at end of frame; with no component, GetComponent returns null and
            // nothing is removed.
            Destroy(t.GetComponent<BlockGroup>());
            Destroy(t.GetComponent<BaseBlock>());
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
