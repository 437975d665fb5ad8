/*
 * Flies a sprite from a start point to an end point along a curve. It starts with a random heading
 * and speed, turns toward the target at a rate that grows every frame, and within 10 units of the
 * target calls onFinished and destroys its GameObject. MakeOxyToBarEffect spawns 15 copies of the
 * image. MakeGoldToBarEffect puts the behaviour on the given object itself, with higher speeds.
 */
using UnityEngine;

public class UIEffect_GemCrystal : UIEffect {
	UnityEngine.Events.UnityAction onFinished;
	Vector3 endPos;
	float curAngle;
	float curSpeed;
	float curAngleSpeed;
	void Update () {
		// Squared distance is compared with 10 squared, so no square root is needed.
		if (Mathf.Pow (endPos.y - transform.position.y, 2) + Mathf.Pow(endPos.x - transform.position.x, 2) < 10*10){
			if (onFinished != null) {
				onFinished ();
			}
			Destroy (gameObject);
			return;
		}
		// The turn rate starts at 16 degrees per frame and grows by 0.5 each frame, so the path
		// tightens until it reaches the target. Movement is per frame and is not scaled by frame
		// time.
		curAngleSpeed += Mathf.Deg2Rad * 0.5f;
		float angleShould = Mathf.Atan2(endPos.y - transform.position.y, endPos.x - transform.position.x);
		float delta = angleShould - curAngle;
		// delta is wrapped into (-π, π] so the turn takes the shorter way: with the heading at 10°
		// and the target at 350°, delta is -20°.
		for (; delta <= -Mathf.PI; delta += Mathf.PI * 2){}
		for (; delta > Mathf.PI; delta -= Mathf.PI*2){}
		if (delta > 0) {
			curAngle += Mathf.Min(curAngleSpeed, delta);
		} else if (delta < 0) {
			curAngle -= Mathf.Min(curAngleSpeed, -delta);
		}

		float x = transform.position.x + curSpeed * Mathf.Cos (curAngle);
		float y = transform.position.y + curSpeed * Mathf.Sin (curAngle);
		transform.position = new Vector3 (x, y, transform.position.z);
	}


	public void Setting(Vector3 startPos, Vector3 endPos, UnityEngine.Events.UnityAction onFinished = null, float spdMin = 14f, float spdMax = 18f){
		transform.position = startPos;
		gameObject.SetActive (true);
		this.endPos = endPos;
		this.onFinished = onFinished;
		curAngle = Random.Range (0, Mathf.PI * 2);
		curSpeed = Random.Range (spdMin, spdMax);
		curAngleSpeed = Mathf.Deg2Rad * 16f ;
	}

	static void Create(UIEffectManager uiEffectManager, GameObject image, Vector3 startPos, Vector3 endPos, UnityEngine.Events.UnityAction onFinished = null){
		UIEffect_GemCrystal uiEffect = Instantiate (image).AddComponent<UIEffect_GemCrystal> ();
		uiEffectManager.Add (uiEffect);
		uiEffect.Setting (startPos, endPos, onFinished, 14f, 18);
	}

	public static void MakeOxyToBarEffect(UIEffectManager uiEffectManager, GameObject image, Vector3 startPos, Vector3 endPos, UnityEngine.Events.UnityAction onFinished = null){
		for (int i = 0; i < 15; i++) {
			// Every copy gets the same onFinished, so it runs once per crystal, 15 times in total.
			Create(uiEffectManager, image, startPos, endPos, onFinished);
		}
	}

	public static void MakeGoldToBarEffect(UIEffectManager uiEffectManager, GameObject image, Vector3 startPos, Vector3 endPos, UnityEngine.Events.UnityAction onFinished = null){
		UIEffect_GemCrystal uiEffect = image.AddComponent<UIEffect_GemCrystal> ();
		uiEffectManager.Add (uiEffect);
		uiEffect.Setting (startPos, endPos, onFinished, 28, 34);
	}
}
