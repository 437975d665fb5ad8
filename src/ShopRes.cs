/*
 * Holds the shop icon sprites and returns them by index through a singleton found on first use on
 * the object named Shop.
 */
using UnityEngine;

public class ShopRes : MonoBehaviour
{
	private static ShopRes _instance;
	public static ShopRes Instance { 
		get {
			if (_instance == null) {
				_instance = GameObject.Find ("Shop").GetComponent<ShopRes>();
			}
			return _instance;
		} 
	}

	public Sprite[] res;

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	public static Sprite GetSprite(int index)
	{
		// These checks only log; the array lookup below runs in every case.
		if (Instance == null) {
			Debug.Log ("aaaaaaaa");
		} else if (Instance.res == null) {
			Debug.Log("bbbbbbbb");
		}
		return Instance.res [index];
	}
}
