using UnityEngine;

/// <summary>
/// The lobby menu: its canvas and the current choices, which start from the saved ones.
/// </summary>
public class UIMainMenu : MonoBehaviour
{
    public Canvas TempCanvas;
    public int SelectCharacter;
    public int SelectWear;
    public int SelectHead;

    void Awake()
    {
        SelectCharacter = PlayerSave.GetCharacter();
        SelectWear = PlayerSave.GetWear();
        SelectHead = PlayerSave.GetHead();
    }
}
