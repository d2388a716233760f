/*
 * At Start, moves its object 5 units above the world point of the InputFieldName object's screen
 * position, keeping its own z.
 */
using UnityEngine;

public class NameBarPos : MonoBehaviour
{

    void Start()
    {
        Vector3 TempPos = Camera.main.ScreenToWorldPoint(GameObject.Find("InputFieldName").transform.position);

        Debug.Log("변환좌표" + TempPos);

        transform.position = new Vector3(TempPos.x, TempPos.y + 5, transform.position.z);
    }
}
