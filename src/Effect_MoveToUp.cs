/*
 * Tweens the object with iTween to the position of Canvas/RectUp in a quarter second. When the
 * tween completes, it runs the callback stored by Setting and then destroys the whole GameObject.
 * Setting has to be called before the tween ends, as AmazingCreatures does right after
 * AddComponent.
 */
using UnityEngine;
using System.Collections;

public class Effect_MoveToUp : Effect {
	UnityEngine.Events.UnityAction Callback;

	void Start () {
		Transform trsDest = GameObject.Find ("Canvas/RectUp").transform;
		Hashtable iTweenMoveToParams = new Hashtable();
		iTweenMoveToParams.Add ("position", trsDest.position);
		iTweenMoveToParams.Add ("time", 0.25f);
		iTweenMoveToParams.Add ("oncomplete", "Callback_Complete");
		iTween.MoveTo (gameObject, iTweenMoveToParams);
	}

	void Callback_Complete(){
		if(Callback != null){
			Callback ();
		}
		Destroy (gameObject);
	}

	// Update is called once per frame

	void Update () {
	
	}

	public void Setting(UnityEngine.Events.UnityAction callback){
		Callback = callback;
	}
}
