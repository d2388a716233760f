/*
 * Shows AddText followed by the saved int under KeyName. The value is read once at start and is
 * not refreshed.
 */
using UnityEngine;
using UnityEngine.UI;

public class ValueDisplay : MonoBehaviour {
	public int value;
	public string KeyName;
	public string AddText;
	// Use this for initialization
	void Start () {
		value = PlayerSave.GetIntValue(KeyName);
		this.GetComponent<Text>().text = AddText + value.ToString();
	}
}
