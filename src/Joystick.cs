using UnityEngine;

/// <summary>
/// A touch control, the joystick or the camera pad; in the tutorial each drag counts.
/// </summary>
public class Joystick : MonoBehaviour
{
    public TutorialManager TempTutorialManager;

    public void OnDrag()
    {
        if (TempTutorialManager != null)
        {
            TempTutorialManager.CheckControllerCount();
        }
    }
}
