using UnityEngine;
using BelneVia;

/// <summary>
/// Base for full-screen panels that can rebuild their MenuView after an overlay closes.
/// </summary>
public class SubScreen : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public virtual void ShowMenuView() {
	}

	/// <summary>
	/// Returns the first SubScreen in the scene; the argument has no effect on the result.
	/// </summary>
	public static SubScreen GetSubScreen(Transform curTransform) {
		return FindObjectOfType<SubScreen>();
	}
}
