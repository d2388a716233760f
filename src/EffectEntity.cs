using UnityEngine;

/// <summary>
/// An effect played in a match.
/// </summary>
public class EffectEntity : MonoBehaviour
{
}
