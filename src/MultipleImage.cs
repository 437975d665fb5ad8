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
    /// Always shows the first sprite, whatever the language, so a language switch only re-applies
    /// Images[0].
    /// </summary>
    void RefreshImage()
    {
        Image image = transform.GetComponent<Image>();

        image.overrideSprite = Images[0];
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
