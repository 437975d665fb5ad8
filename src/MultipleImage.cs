using UnityEngine;
using UnityEngine.UI;

public class MultipleImage : MonoBehaviour {

    public Sprite[] Images;
    int lastType;

	// Use this for initialization
	void Start () {
        RefreshImage();
	}
    /// <summary>
    /// Shows the sprite of the saved language: Images holds one per language type, in its order.
    /// </summary>
    void RefreshImage()
    {
        Image image = transform.GetComponent<Image>();

        image.overrideSprite = Images[MainData.Instance.gameSave.curLanguageType];
    }
    // Update is called once per frame
    void Update () {
        // lastType starts at 0, so the first frame refreshes only if the saved language is not 0.
        if(lastType!= MainData.Instance.gameSave.curLanguageType)
        {
            RefreshImage();
            lastType = MainData.Instance.gameSave.curLanguageType;
        }
    }
}
