using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Class that shows the music on/off button text
/// </summary>
public class MusicOnOffText : MonoBehaviour
{
    public Text label;

    private void Start()
    {
        if (label == null)
        {
            label = this.GetComponent<Text>();
        }
    }

    /// <summary>
    /// displays button text if music is on or off
    /// </summary>
    void Update()
    {
        // The label names the action: it reads "Off" while background music is audible.
        if (AudioController.GetCategoryVolume("Bg") > 0)
        {
            this.label.text = "Off";
        }
        else
        {
            this.label.text = "On";
        }
    }
}
