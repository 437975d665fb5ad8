/*
 * Moves an Image's fillAmount in a straight line from its current value to a target over 0.3
 * seconds. AddEffect replaces any running instance and calls Setting, which reads the start value.
 * When the time is up, the handler runs, the fill is set exactly to the target, and the component
 * removes itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class Effect_WidthChange : Effect {
	public float numStart;
	public float numEnd;
	public float numCur;
	UnityEngine.Events.UnityAction handler;
	float startTime;
	float fullTime = 0.3f;
	Image image;

	void Start(){
		startTime = Time.time;
	}

	// Update is called once per frame
	void Update () {
		// Going from 0.2 to 0.8, at 0.15 seconds the fill is 0.5. On the last frame the fraction
		// can pass 1, and then numEnd overwrites it.
		float cur = numStart + (numEnd - numStart)*((Time.time - startTime) / fullTime);
		image.fillAmount = cur;
		if (Time.time >= startTime + fullTime) {
			if(handler != null){
				handler ();
			}
			image.fillAmount = numEnd;
			Destroy (this);
		}
	}

	public void Setting(Image image, float numEnd, UnityEngine.Events.UnityAction handler = null){
		this.image = image;
		this.handler = handler;
		numStart = image.fillAmount;
		this.numEnd = numEnd;
		numCur = numStart;
	}

	public static void AddEffect(Image image, float numEnd, UnityEngine.Events.UnityAction handler = null){
		Destroy (image.gameObject.GetComponent<Effect_WidthChange> ());
		Effect_WidthChange evt = image.gameObject.AddComponent<Effect_WidthChange> ();
		evt.Setting (image, numEnd, handler);
	}
}
