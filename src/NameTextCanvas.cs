/*
 * On Awake, rebuilds PlayerNameList from NameListSet's direct children, one Text per child in
 * hierarchy order. A child without a Text leaves a null slot.
 */
using UnityEngine;
using UnityEngine.UI;

public class NameTextCanvas : MonoBehaviour
{
    public Text[] PlayerNameList = null;
    public Transform NameListSet = null;

    private void Awake()
    {
        PlayerNameList  = new Text[ NameListSet.childCount];
        for(int i=0; i< PlayerNameList.Length; i++)
        {
            PlayerNameList[i] = NameListSet.GetChild(i).GetComponent<Text>();
        }
    }
}
