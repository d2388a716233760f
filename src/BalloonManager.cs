/*
 * Holds one public CharacterEntity reference, which stays null until something assigns it.
 */
using UnityEngine;

public class BalloonManager : MonoBehaviour
{
	public CharacterEntity CharacterEntityScript = null;

}
