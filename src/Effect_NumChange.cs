/*
 * Counts a Text from the number it currently shows to a target. The text grows by factor while
 * counting and shrinks back when the count ends. AddEffect replaces any running instance and calls
 * Setting, which parses the start number out of the text, using an optional format whose "$0"
 * marks the number. Update steps the number, plays the clip at a paced interval, and writes the
 * floored value through the format. At the end it calls the handler and removes itself.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Effect_NumChange : Effect {
	public Text textMain;
	public float numStart;
	public float numEnd;
	public float numCur;
	float dir;
	float factor;
	UnityEngine.Events.UnityAction handler;
	AudioClip ac;
	float lastTime;
	string format;
	int audioTimes;
	string formatHeading;
	string formatTrailing;


	void Start(){
		{
			Hashtable iTweenScaleToParams = new Hashtable();
			iTweenScaleToParams.Add ("scale", Vector3.one*factor);
			iTweenScaleToParams.Add ("time", 0.2f);
			iTweenScaleToParams.Add ("easetype", iTween.EaseType.easeOutCubic);
			iTween.ScaleTo (textMain.gameObject, iTweenScaleToParams);
		}

		lastTime = Time.time;
	}

	// Update is called once per frame
	void Update () {
		if (ac != null) {
			// The interval is 0.5 / audioTimes, and audioTimes is clamped to 1 to 10: counting 0
			// to 3 plays about every 0.167 seconds, and 0 to 500 every 0.05 seconds.
			if (Time.time - lastTime >= 0.5f / audioTimes) {
				lastTime = Time.time;
				UtilityClass.PlaySound (ac);
			}
		}
		// Each step is the full difference times twice the frame time, so any count takes about
		// half a second: 0 to 100 rises at 200 per second.
		numCur += (numEnd - numStart) * Time.deltaTime *2.0f;
		// The sign of dir picks the comparison. A zero difference counts as decreasing, so it ends
		// on the first frame.
		bool isEnd = (dir > 0f && numCur >= numEnd) || (dir <= 0f && numCur <= numEnd);
		if (isEnd) {
			if(handler != null){
				handler ();
			}
			{
				Hashtable iTweenScaleToParams = new Hashtable();
				iTweenScaleToParams.Add ("scale", Vector3.one);
				iTweenScaleToParams.Add ("time", 0.2f);
				iTweenScaleToParams.Add ("easetype", iTween.EaseType.easeOutCubic);
				iTween.ScaleTo (textMain.gameObject, iTweenScaleToParams);
			}
			// numCur snaps to the target so the text written below this frame shows the exact end
			// value. Destroy only takes effect after the frame.
			numCur = numEnd;
			Destroy (this);
		}
		string numStr = Mathf.FloorToInt (numCur).ToString ();
		if (string.IsNullOrEmpty (format)) {
			textMain.text = numStr;
		}else{
			textMain.text = format.Replace("$0",numStr);
		}
	}

	public void Setting(float numEnd, float factor, UnityEngine.Events.UnityAction handler = null, AudioClip ac = null, string format = null){
		textMain = this.transform.GetComponent<Text> ();
		this.handler = handler;
		this.ac = ac;
		this.format = format;
		if(!string.IsNullOrEmpty(format)){
			// A non-empty format must contain "$0". For "Score: $0 pts" the heading is "Score: "
			// and the trailing part is " pts".
			int indexOfnum = format.IndexOf ("$0");
			formatHeading = format.Substring (0, indexOfnum);
			formatTrailing = format.Substring (indexOfnum + 2);
		}
		string text = transform.GetComponent<Text> ().text;
		float textnum = 0;
		if(!string.IsNullOrEmpty(format)){
			if(!string.IsNullOrEmpty(formatHeading) && text.StartsWith(formatHeading)){
				text = text.Substring (formatHeading.Length);
			}
			if(!string.IsNullOrEmpty(formatTrailing)){
				int indexOfTrailing = text.IndexOf(formatTrailing);
				if(indexOfTrailing >= 0){
					text = text.Substring(0, indexOfTrailing);
				}
			}
		}
		// If the text does not parse, TryParse leaves zero, so the count starts from 0.
		float.TryParse (text, out textnum);
		numStart = textnum;
		this.numEnd = numEnd;
		numCur = numStart;
		dir = numEnd - numStart;
		this.factor = factor;
		audioTimes = Mathf.Clamp (Mathf.Abs((int)(numEnd - numStart)), 1, 10);
	}

	public static void AddEffect(Transform trs, float numEnd, float factor = 1.2f, UnityEngine.Events.UnityAction handle = null, AudioClip ac = null, string format = null){
		Destroy (trs.GetComponent<Effect_NumChange> ());
		Effect_NumChange evt = trs.gameObject.AddComponent<Effect_NumChange> ();
		evt.Setting (numEnd, factor, handle, ac, format);
	}
}
