/*
 * Keeps this object's Button enabled by switching it back on in any frame it is found disabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonActivateFix : MonoBehaviour {
	Button button;
	
	void Awake () {
		button = GetComponent<Button> ();
	}
	
	void Update () {
		if (!button.enabled) {
			button.enabled = true;
		}
	}
}
