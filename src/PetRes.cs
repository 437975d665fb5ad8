/*
 * Holds a sprite array on the AmazingCreatures object under FormCanvas, found by path on first
 * access and cached, and returns a sprite by index.
 */
using UnityEngine;
using UnityEngine.UI;

public class PetRes : MonoBehaviour {


    static PetRes _instance;
    public static PetRes Instance
    {
        get
        {
            // Unity's null check is also true once the cached object is destroyed, so the object
            // is found again.
            if (_instance == null)
            {
                _instance = GameObject.Find("FormCanvas/AmazingCreatures").GetComponent<PetRes>();

            }
            return _instance;
        }
    }
	public Sprite[] res;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public static Sprite GetSprite(int index){
		// An index outside res throws.
		return Instance.res [index];
	}
}
