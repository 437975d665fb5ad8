/*
 * Empty MonoBehaviour base that UIEffect_GemCrystal derives from.
 */
using UnityEngine;

public class UIEffect : MonoBehaviour {
	
}
