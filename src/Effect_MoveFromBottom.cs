/*
 * Slides its object in from the Canvas's RectBottom position to where it stands, over 0.55 s. It
 * then runs the optional callback from Setting and removes itself, so Setting must come before the
 * slide ends.
 */
using UnityEngine;
using System.Collections;

public class Effect_MoveFromBottom : Effect {
	private UnityEngine.Events.UnityAction Callback;
	// Use this for initialization
	void Start () {
		Transform rectBottom=GameObject.Find("Canvas/RectBottom").transform;
		
		
		Hashtable ht=new Hashtable();
		ht.Add("position",rectBottom.position);
		ht.Add("time",0.55f);
		ht.Add("oncomplete","Callback_Complete");
		
		iTween.MoveFrom(gameObject,ht);
	}
	
	private void Callback_Complete()
	{
		if (Callback != null) {
			Callback();
		}
		Destroy (this);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void Setting(UnityEngine.Events.UnityAction Callback)
	{
		this.Callback = Callback;
	}
}
