/*
 * Toggles the saved sound-effect setting from an options entry and swaps its icon to match. Start
 * first shows the saved state.
 */
using UnityEngine;
using UnityEngine.UI;

public class OptionItem_Sound : MonoBehaviour
{
    public Sprite imgSoundOpen, imgSoundClose;
    void Start()
    {
        RefreshImage();
        Button bt = transform.FindChild("Image").GetComponent<Button>();
        bt.onClick.AddListener(() =>
        {
            // The flag is flipped and saved before the click call, so that call runs under the new
            // setting.
            MainData.Instance.gameSave.IsSound = !MainData.Instance.gameSave.IsSound;
            MainData.Instance.gameSave.Save();
            UtilityClass.SoundButtonClicked();
            RefreshImage();
        });
    }
    public void RefreshImage()
    {
        Image im = transform.GetComponentInChildren<Image>();
        im.overrideSprite = MainData.Instance.gameSave.IsSound ? imgSoundOpen : imgSoundClose;
    }
    // Update is called once per frame
    void Update()
    {

    }
}
