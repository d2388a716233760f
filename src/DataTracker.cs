using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// class for setting player count as text in main menu
/// </summary>
public class DataTracker : MonoBehaviour
{
    // key of playerprefs
    public string KeyName;
    // text componenet
    public Text Display;
    // Type of data being displayed
    public string Type;
    // inserted word after numbers
    public string EndWord;

    private void OnEnable()
    {
        //if display is empty cache
        if (Display == null)
        {
            // Falls back to the Text on this object if none is assigned.
            Display = GetComponent<Text>();
        }
    }

    // Update is called once per frame
    /// <summary>
    /// set texts
    /// </summary>
    void Update()
    {
        //if display is empty return
        if (Display == null)
        {
            return;
        }
        //set text as playerprefs key based on the type 
        if (Type == "int")
        {
            Display.text = PlayerSave.GetIntValue(KeyName).ToString() + EndWord;
        }
        else if(Type == "string")
        {
            Display.text = PlayerSave.GetStrValueForNonElite(KeyName) + EndWord;
        }
    }
}
