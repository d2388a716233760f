using UnityEngine;

/// <summary>
/// A character's model: the body that takes the wear, and the places for the helmet and the face.
/// </summary>
public class CharacterModel : MonoBehaviour
{
    public GameObject wearContainer;
    public Transform headContainer;
    public Transform faceContainer;
    private GameObject headModel;

    /// <summary>
    /// Puts a copy of the helmet on the model, in place of the last one.
    /// </summary>
    public void SetHeadModel(GameObject headPrefab)
    {
        if (headModel != null)
            Destroy(headModel);
        headModel = Instantiate(headPrefab, headContainer);
    }

    public void AddFace(GameObject face)
    {
        Instantiate(face, faceContainer);
    }
}
