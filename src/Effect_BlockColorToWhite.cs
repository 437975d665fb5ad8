/*
 * Pulses the sibling BaseBlock's colour between grey 200 and 128 at alpha 128 and passes each
 * value to SetColor. It steps 5 per frame and clamps at the ends, so one sweep takes 15 frames. It
 * starts by darkening, since curState begins at 0.
 */
using UnityEngine;


public class Effect_BlockColorToWhite : MonoBehaviour {
    int timer;
    int curState;
    int value;
    BaseBlock block ;
	// Use this for initialization
	void Start () {
        value = 200;
        block = gameObject.GetComponent<BaseBlock>();
	}
	
	// Update is called once per frame
	void Update () {
        switch (curState)
        {
            case 0:
                value -= 5;
                if (value <= 128) {
                    value = 128;
                    curState = 1;
                }
                break;
            case 1:
                value += 5;
                if (value >= 200) {
                    value = 200;
                    curState = 0;
                }
                break;
        }
        Debug.Log("value = " + value);
        Color32 color = new Color32((byte)value, (byte)value, (byte)value, 128);
        block.SetColor(color);
	}
}
