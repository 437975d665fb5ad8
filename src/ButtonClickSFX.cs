/*
 * Adds a click listener in Start that plays audioClip through UtilityClass.PlaySound, but only
 * when both button and audioClip are assigned.
 */
using UnityEngine;
using UnityEngine.UI;
[RequireComponent(typeof(Button))]
[ExecuteInEditMode]
//按钮音效
public class ButtonClickSFX : MonoBehaviour
{
    public Button button;
    public AudioClip audioClip;

    void Start()
    {
        if (button != null && audioClip != null)
        {
            button.onClick.AddListener(() =>
            {
				UtilityClass.PlaySound(audioClip);
            });
        }
    }
}
