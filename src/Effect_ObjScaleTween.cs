/*
 * Pulses the object's scale to 放大倍数 times and back, looping. Setting only takes effect if called
 * before Start.
 */
using UnityEngine;
using System.Collections;

public class Effect_ObjScaleTween : MonoBehaviour {

	public float 放大倍数 = 1.2f;
	public float 时间周期 = 0.3f;
	void Start () {
		var ht = new Hashtable();
		ht.Add ("scale", Vector3.one * 放大倍数);
		ht.Add ("loopType", "pingPong");
		ht.Add ("time", 时间周期);
		iTween.ScaleTo (gameObject, ht);
	}

	public void Setting(float 放大倍数, float 时间周期)
	{
		this.放大倍数=放大倍数;
		this.时间周期=时间周期;
	}
}
