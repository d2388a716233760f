using Firebase.Database;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// class for basic format of cells for rankboards and contains icons and indexs
/// </summary>
public class ItemCell : MonoBehaviour
{
    public int index;
    public bool IsSelect;
    public bool IsLock = true;
    public RawImage ItemIcon;
    public Image BgImg;
    public Image SelectIcon;
    public Image NotHaveIcon;
    public Text IndexText;
    public UIMainMenu UIMainMenuObj;

    void Start()
    {
    }
    void OnEnable()
    {


    }

    /// <summary>
    /// cell setting and initializing
    /// </summary>
    public virtual void Init()
    {
        IsSelect = false;
        // Callers must set index after Init.
        index = 0;
    }


    /// <summary>
    /// cell refresh
    /// </summary>
    public virtual void RefreshCell()
    {
        SelectIcon.gameObject.SetActive(IsSelect);
        NotHaveIcon.gameObject.SetActive(IsLock);
    }
    /// <summary>
    /// cell select if not locked
    /// </summary>
    public virtual void SelectCell()
    {

        // Locked cells ignore taps, so SelectExcute and saving never run for them.
        if (IsLock)
        {
            return;
        }

        IsSelect = true;

        SelectExcute();
    }

    public virtual void SelectExcute()
    {
        RefreshCell();
    }
}
