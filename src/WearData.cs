using UnityEngine;

/// <summary>
/// A wear: the material put on the character's body, its icon, and whether it is locked by
/// default.
/// </summary>
public class WearData : ScriptableObject
{
    public Material Mat;
    public Texture iconTexture;
    public bool isLock;
}
