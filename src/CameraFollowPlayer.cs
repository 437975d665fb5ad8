/*
 * Keeps this transform at the player's height every frame, leaving x and z alone, and holds still
 * while a story sequence plays.
 */
using UnityEngine;

public class CameraFollowPlayer : MonoBehaviour {

	public Transform myTF;
	public Transform playerTF;

	void Awake ()
	{
	}

	// Use this for initialization
	void Start ()
	{
	

	}
	
	// Update is called once per frame
	void LateUpdate ()
	{
		followPlayer ();
	}

	public void followPlayer()
	{
		if (Story.NowPlaying) {
			return;
		}

		if (playerTF == null) {
			// Looked up by name once, then cached.
			playerTF = GameObject.Find ("Player").transform;
		}
		Vector3 pos = myTF.position;
		pos.y = playerTF.position.y;
		myTF.position = pos; 
	}
}
