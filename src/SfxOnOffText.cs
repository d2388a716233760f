/*
 * Each frame, the label shows Off while SFX volume is above 0 and On while it is muted.
 */
using UnityEngine;
using UnityEngine.UI;

public class SfxOnOffText : MonoBehaviour {
	public Text label;

	void Start () {
		if (label == null) {
			label = GetComponent<Text>();
		}
	}
	
	void Update () {
		if (AudioController.GetCategoryVolume("SFX") > 0f) {
			label.text = "Off";
		} else {
			label.text = "On";
		}
	}
}
