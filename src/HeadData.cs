using UnityEngine;

/// <summary>
/// A helmet: its model, its icon, and whether it is locked by default.
/// </summary>
public class HeadData : ScriptableObject
{
    public GameObject modelObject;
    public Texture iconTexture;
    public bool isLock;
}
