/*
 * On its button, starts the iOS login, closes the option menu and shows the menu view of the
 * sub-screen found from this transform.
 */
using UnityEngine;
using ws.winx.platform;
using ws.winx.devices;

public class OptionItem_GameCenter : MonoBehaviour
{
	public void Btn_GameCenter()
    {
        IOSManager.Login();
		OptionMenu.Close();

		// 展示
		SubScreen subScreen = SubScreen.GetSubScreen( transform);
		subScreen.ShowMenuView();
    }
    
}
