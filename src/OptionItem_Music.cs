/*
 * Toggles the saved music setting from an options entry and keeps its icon in step. Start shows
 * the saved state, and each click flips IsMusic, saves it and redraws the icon.
 */
using UnityEngine;
using UnityEngine.UI;

public class OptionItem_Music : MonoBehaviour
{
    public Sprite imgMusicOpen, imgMusicClose;

    void Start()
    {
        RefreshImage();
        Button bt = transform.FindChild("Image").GetComponent<Button>();
        bt.onClick.AddListener(() =>
        {
            MainData.Instance.gameSave.IsMusic = !MainData.Instance.gameSave.IsMusic;
            MainData.Instance.gameSave.Save();
            // The click sound depends on IsSound, not on the music flag that was just changed.
            if (MainData.Instance.gameSave.IsSound)
            {
                UtilityClass.SoundButtonClicked();
            }
            RefreshImage();
        });
    }


    public void RefreshImage()
    {
        // Takes the first Image on this object or its children; overrideSprite changes what is
        // shown without replacing that Image's own sprite.
        Image im = transform.GetComponentInChildren<Image>();
        im.overrideSprite = MainData.Instance.gameSave.IsMusic ? imgMusicOpen : imgMusicClose;

    }
}
