/*
 * Each physics step, turns this object about z to 0, 90, 180 or 270 degrees by comparing paired
 * edge points.
 */
using UnityEngine;

public class GuideMaskHandAnim : MonoBehaviour
{

    public Transform centerTrs;
    public Transform pointTrs;
    public Transform G下边缘点;
    public Transform G右边缘点;
    public Transform M下边缘点;
    public Transform M右边缘点;
    public Transform G上边缘点;
    public Transform M上边缘点;

    public void FixedUpdate()
    {
        int deg = 0;
        if( G下边缘点.position.y > M下边缘点.position.y)
        {
            deg += 90;
        }
        if( G右边缘点.position.x < M右边缘点.position.x)
        {
            // This overwrites rather than adds, so when both the lower-edge and right-edge tests
            // are true the result is 180, not 270.
            deg = 180;
        }
        if( G上边缘点.position.y < M上边缘点.position.y && deg == 180 )
        {
            deg += 90;
        }
        transform.rotation = Quaternion.Euler( 0, 0, deg);
    }
}
