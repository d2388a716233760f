/*
 * Each time it is enabled, it clears its check flag and resets the saved DOUBLE currency to 0.
 */
using UnityEngine;

public class CheckDoubleReward : MonoBehaviour
{
	public bool IsStartCheck = false;

	private void Start()
	{

	}

	// Use this for initialization
	void OnEnable ()
    {
		IsStartCheck = false;

		MonetizationManager.Save.SetCurrency("DOUBLE", 0);
	}
}
