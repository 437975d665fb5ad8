/*
 * Opens the credits screen from an options entry. Clicking the child "Image" button plays the
 * click sound, hides the menu view and the option menu, and gives Credits a callback that restores
 * this entry's SubScreen menu view.
 */
using UnityEngine;
using UnityEngine.UI;

public class OptionItem_Info : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        Button bt = transform.FindChild("Image").GetComponent<Button>();
        bt.onClick.AddListener(() =>
        {
            UtilityClass.SoundButtonClicked();
            SubScreen ss = SubScreen.GetSubScreen(transform);
            Credits.Show(() =>
            {
                ss.ShowMenuView();
            });
            MenuView.Hide();
            OptionMenu.Close();
        });
    }

    // Update is called once per frame
    void Update()
    {

    }
}
