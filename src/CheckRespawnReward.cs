/*
 * Handles a rewarded respawn. StartCheck arms a per-frame poll of the RESPAWN currency. Once that
 * currency reaches 1, the poll stops, the currency is zeroed and Respawn is called on the scene's
 * UIGameplay.
 */
using UnityEngine;

public class CheckRespawnReward : MonoBehaviour
{
	private UIGameplay tempUIGamePlay = null;

	public bool IsStartCheck = false;

	// Use this for initialization
	void OnEnable ()
    {
		// The UIGameplay lookup runs only while none is cached, so later enables reuse the first
		// one found.
		if(tempUIGamePlay == null)
		{
			tempUIGamePlay = FindObjectOfType<UIGameplay>();
		}
		IsStartCheck = false;

		Debug.Log("이게두번실행되는지혹시");

		// Zeroing RESPAWN here means only a value set after this enable can trigger Respawn.
		MonetizationManager.Save.SetCurrency("RESPAWN", 0);
	}

	public void StartCheck()
	{
		Debug.Log("광고시작");
		IsStartCheck = true;
	}

	private void Update()
	{
		if(IsStartCheck)
		{
			if(MonetizationManager.Save.GetCurrency("RESPAWN") < 1)
			{
				Debug.Log("부활실패");
				return;
			}
			else
			{
				IsStartCheck = false;

				Debug.Log("부활실행");

				MonetizationManager.Save.SetCurrency("RESPAWN", 0);

				tempUIGamePlay.Respawn();
			}
		}
	}
}
