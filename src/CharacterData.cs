using UnityEngine;

/// <summary>
/// A playable character: its model, its icon, and whether it is locked by default.
/// </summary>
public class CharacterData : ScriptableObject
{
    public CharacterModel modelObject;
    public Texture iconTexture;
    public bool isLock;
}
