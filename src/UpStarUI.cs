/*
 * Spawns a star under the Canvas that places itself at a random spot along the bottom, shoots
 * upward and then destroys itself.
 */
using UnityEngine;
using System.Collections;

public class UpStarUI : MonoBehaviour
{
	Vector3 upSpeed;
	RectTransform rt;
		// Use this for initialization
	void Start ()
	{
		rt = transform.GetComponent<RectTransform> ();
		// x is drawn from -600 to 600 and scale from 1 to 6, so each star differs.
		rt.anchoredPosition = new Vector3(Random.Range(-600f,600f),-1205,-10);
		rt.localScale = Vector3.one * Random.Range (1f,6f);

		Hashtable args = new Hashtable ();
		// The target is 1500 world units above the start and is reached in 0.2 seconds.
		args.Add ("position", new Vector3(transform.position.x,transform.position.y+1500,transform.position.z));
		args.Add ("time", 0.2f);
		args.Add ("easetype", iTween.EaseType.linear);
		args.Add ("oncompletetarget", gameObject);
		args.Add ("oncomplete", "Callback_Oncomplate");
		iTween.MoveTo (gameObject, args);
	}

	void Callback_Oncomplate()
	{
		Destroy (gameObject);
	}

	public static void Show()
	{
		GameObject res;
		
		res = Resources.Load<GameObject> ("UI/UpStarUI");
		GameObject obj = GameObject.Instantiate (res);
		GameObject canvas = GameObject.Find ("Canvas");
		if (canvas != null) {
			obj.transform.SetParent (canvas.transform);
		}
		obj.layer = 5;
		obj.SetActive (true);
	}
		
}
