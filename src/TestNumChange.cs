using UnityEngine;
using UnityEngine.UI;

public class TestNumChange : MonoBehaviour {

    public Text text;
    public AudioClip clip;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	    if(Input.GetMouseButtonUp(0))
        {    
            // The left button tests with 2, the right with 0; the other values are identical.
            Effect_NumChange.AddEffect(text.transform, 2f, 1.2f, null, clip, null);
        }
        if (Input.GetMouseButtonUp(1))
        {
            Effect_NumChange.AddEffect(text.transform, 0f, 1.2f, null, clip, null);
        }
	}
}
