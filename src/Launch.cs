/*
 * Loads the Cover scene once more than 5 s have passed since start, or 0.4 s after the button is
 * clicked.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Launch : MonoBehaviour
{
	void Update()
	{
		if( Time.time > 5f)
		{
            ToCover();
		}
	}

	public void Btn_OnClicked()
	{
		Invoke( "ToCover", 0.4f);
	}

    public void ToCover()
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene("Cover");
    }
}
