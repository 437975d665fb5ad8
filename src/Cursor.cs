/*
 * Shows a grid-cell cursor with two child sprites: child 0 is the green mark and child 1 is the
 * red mark. ShowGreen and ShowRed hide both marks, move the cursor onto a cell at z -50, make one
 * mark opaque and set timeWait. Update then counts timeWait down once per frame to fade the green
 * mark or blink the red one.
 */
using UnityEngine;

public class Cursor : MonoBehaviour {
    public static Cursor instance;
    public int timeWait;
    public bool isGreen;

    void Awake() {
        instance = this;
    }

    void Start() {
        Hide();
    }

    void Update() {
        // Children are told apart by sibling index: index 0 is handled as green and index 1 as
        // red.
        SpriteRenderer[] srs = transform.GetComponentsInChildren<SpriteRenderer>();
        for (int i = 0; i < srs.Length; i++) {
            switch (srs[i].transform.GetSiblingIndex()) {
                case 0:
                    if (isGreen) {
                        // The green mark fades only after timeWait passes zero, then loses 0.15
                        // alpha per frame. From timeWait 20 it stays opaque for 21 frames and is
                        // gone about 7 frames later.
                        if (timeWait-- <= 0) {
                            var iColor = srs[i].color;
                            if (iColor.a > 0) {
                                iColor.a -= 0.15f;
                                iColor.a = Mathf.Max(0, iColor.a);
                            } else {
                                iColor.a = 0;
                            }
                            srs[i].color = iColor;
                        }
                    }
                    break;
                case 1:
                    if (!isGreen) {
                        var iColor = srs[i].color;
                        // From timeWait 9 the red mark is visible while the value is 9 to 6,
                        // hidden at 5 to 3, visible at 2 to 0, and hidden from -1 on.
                        if (timeWait < 0) {
                            iColor.a = 0;
                        } else {
                            iColor.a = ((timeWait >= 3 && timeWait < 6)) ? 0 : 1;
                        }
                        srs[i].color = iColor;
                        timeWait--;
                    }
                    break;
            }
        }
    }
    /// <summary>
    /// Makes every child sprite fully transparent.
    /// </summary>
    public void Hide() {
        SpriteRenderer[] srs = transform.GetComponentsInChildren<SpriteRenderer>();
        for (int i = srs.Length - 1; i >= 0; i--) {
            var iColor = srs[i].color;
            iColor.a = 0;
            srs[i].color = iColor;
        }
    }

    public void ShowGreen(int gx, int gy) {
        isGreen = true;
        Hide();
        SceneManager.singleTon.SetObjOnGrid(gameObject, gx, gy);
        Vector3 position = transform.position;
        position.z = -50;
        transform.position = position;
        SpriteRenderer green = transform.GetChild(0).GetComponent<SpriteRenderer>();
        green.color = Color.white;
        iTween.ScaleFrom(green.gameObject, Vector3.one * 1.2f, 0.2f);
        timeWait = 20;
    }
    public void ShowRed(int gx, int gy) {
        UtilityClass.PlaySound(SceneManager.singleTon.clip不可达);
        isGreen = false;
        Hide();
        SceneManager.singleTon.SetObjOnGrid(gameObject, gx, gy);
        Vector3 position = transform.position;
        position.z = -50;
        transform.position = position;
        SpriteRenderer red = transform.GetChild(1).GetComponent<SpriteRenderer>();
        red.color = Color.white;
        timeWait = 9;
    }
}
