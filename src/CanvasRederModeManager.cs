/*
 * While this object is enabled, the main menu's TempCanvas renders in screen-space camera mode,
 * and disabling returns it to overlay mode. Nothing changes when TempCanvas is null.
 */
using UnityEngine;

public class CanvasRederModeManager : MonoBehaviour {
    public UIMainMenu UIMainMenuScript;

    private void OnEnable()
    {
        if (UIMainMenuScript.TempCanvas != null)
        {
            UIMainMenuScript.TempCanvas.renderMode = RenderMode.ScreenSpaceCamera;
        }
    }
    private void OnDisable()
    {
        if (UIMainMenuScript.TempCanvas != null)
        {
            UIMainMenuScript.TempCanvas.renderMode = RenderMode.ScreenSpaceOverlay;
        }
    }
}
