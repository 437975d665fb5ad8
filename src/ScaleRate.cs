/*
 * Keeps a RectTransform's position and size proportional to its parent's rect. Start records
 * anchoredPosition and rect.x/rect.y as fractions of the parent's width and height. Update
 * reapplies those fractions every frame.
 */
using UnityEngine;

public class ScaleRate : MonoBehaviour {

    RectTransform rtParent;
    RectTransform rtMine;
    Vector2 posRate = Vector2.one;
    Vector2 rectRate = Vector2.one;
	// Use this for initialization
	void Start () {
        rtParent = transform.parent.GetComponent<RectTransform>();
        rtMine = transform.GetComponent<RectTransform>();
        posRate.x = rtMine.anchoredPosition.x / rtParent.rect.width;
        posRate.y = rtMine.anchoredPosition.y / rtParent.rect.height;

        // For a centered pivot, rect.x is minus half the width. Example: width 200 gives rect.x
        // -100; in a parent 400 wide the rate is -0.25, so a parent 800 wide later yields |800 ×
        // -0.25| × 2 = 400.
        rectRate.x = rtMine.rect.x / rtParent.rect.width;
        rectRate.y = rtMine.rect.y / rtParent.rect.height;
        Debug.Log(rtMine.anchoredPosition+"/"+ rtMine.rect+"/"+posRate+"/"+rectRate);
    }
	
	// Update is called once per frame
	void Update () {
        rtMine.anchoredPosition = new Vector2(rtParent.rect.width * posRate.x, rtParent.rect.height * posRate.y);
        rtMine.sizeDelta = new Vector2(Mathf.Abs(rtParent.rect.width * rectRate.x) * 2, Mathf.Abs(rtParent.rect.height * rectRate.y * 2));

    }
}
