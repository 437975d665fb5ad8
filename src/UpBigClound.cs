/*
 * Spawns a cloud overlay under the Canvas and slides it vertically with iTween: in from below, or
 * out upward, after which it is destroyed.
 */
using UnityEngine;
using System.Collections;

public class UpBigClound : MonoBehaviour
{

	public static void ShowIn ()
	{
		GameObject res;
		
		res = Resources.Load<GameObject> ("UI/BigClound");
		GameObject obj = GameObject.Instantiate (res);
		GameObject canvas = GameObject.Find ("Canvas");
		if (canvas != null) {
			obj.transform.SetParent (canvas.transform);
		}
		obj.layer = 5;
		obj.SetActive (true);
		
		Hashtable args = new Hashtable ();
		args.Add ("position", Vector3.down * 8500);
		args.Add ("time", 0.8f);
		args.Add ("easetype", iTween.EaseType.linear);
		// MoveFrom starts the cloud at (0, -8500, 0) and brings it back to its spawn position over
		// 0.8 seconds.
		iTween.MoveFrom (obj, args);
		
	}

	public static void ShowOut ()
	{
		GameObject res;
		
		res = Resources.Load<GameObject> ("UI/BigClound");
		GameObject obj = GameObject.Instantiate (res);
		GameObject canvas = GameObject.Find ("Canvas");
		if (canvas != null) {
			obj.transform.SetParent (canvas.transform);
		}
		obj.layer = 5;
		obj.SetActive (true);
		
		Hashtable args = new Hashtable ();
		args.Add ("position", Vector3.up * 8500);
		args.Add ("time", 0.4f);
		args.Add ("easetype", iTween.EaseType.linear);
		args.Add ("oncompletetarget", obj);
		// iTween sends this message to obj at the end of the move, so the prefab needs an
		// UpBigClound component to receive it.
		args.Add ("oncomplete", "Callback_ShipInToFly");
		iTween.MoveTo (obj, args);
		
	}

	void Callback_ShipInToFly()
	{
		Destroy (this.gameObject);
	}
}
