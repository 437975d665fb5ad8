/*
 * Returns skill icons by index from the sprites on the panel that Upgrade.Show creates, which is
 * found by path on first use.
 */
using UnityEngine;

public class UpgradeRes : MonoBehaviour
{
	private static UpgradeRes _instance;
	public static UpgradeRes Instance
	{
		get {
			if (_instance == null) {
				_instance = GameObject.Find ("FormCanvas/Upgrade").GetComponent<UpgradeRes>();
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
		return Instance.res [index];
	}
}
