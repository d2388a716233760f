using UnityEngine;

public class FakeCharCollider : MonoBehaviour
{
	public CharacterEntity CharacterEntityObj = null;
	Transform TempTrans = null;
	Rigidbody TempRig = null;
	private bool IsOn = true;
	public GameObject[] Effects = null;

	// Use this for initialization
	void Start ()
	{
		TempTrans = transform;
		TempRig = GetComponent<Rigidbody>();
	}

	void FixedUpdate()
	{

		// A destroyed CharacterEntity compares equal to null in Unity, so this also catches a
		// character removed from the scene.
		if(CharacterEntityObj == null)
		{
			for (int i = 0; i < Effects.Length; i++)
			{
				if (Effects[i] != null)
				{
					Debug.Log("흘리고간 이펙트들전부제거");
					Destroy(Effects[i]);
				}
			}
			Debug.Log("페이크콜리더 제거");
			Destroy(gameObject);
		}

		// Destroy takes effect only at the end of the frame, so this second check stops the rest
		// of this step from using the missing character.
		if(CharacterEntityObj == null)
		{
			return;
		}

		if(TempRig == null)
		{
			return;
		}

		// Lerp with t = 1 returns the target, so this moves straight to the character's rigidbody
		// position every physics step.
		Vector3 TempVec = Vector3.Lerp(TempRig.position, CharacterEntityObj.TempRigidbody.position, 1f);
		TempRig.MovePosition(TempVec);
	}

	protected virtual void OnCollisionEnter (Collision collision)
	{
		// Only the owner's client applies sounds, messages, scores and kills. Other clients ignore
		// these collisions, so each event is handled once.
		if (!CharacterEntityObj.photonView.isMine)
		{
			return;
		}

		Debug.Log("collis  name >>" + collision.transform.name);

		if (collision.transform.tag == "Wall")
		{
            AudioController.Play("Wall");
            CharacterEntityObj.OpenMessageBox("막힘");
		}
		else if(collision.transform.tag == "TopWall")
		{
			// A top-wall hit adds RuleTopWallMinusScore to ChangeBoosterNum and to the match's
			// top-wall total shown on the results screen, and floats the same amount.
			CharacterEntityObj.ChangeBoosterNum = CharacterEntityObj.ChangeBoosterNum + CharacterEntityObj.RuleTopWallMinusScore;
			CharacterEntityObj.TopWallMinusForMatch = CharacterEntityObj.TopWallMinusForMatch + CharacterEntityObj.RuleTopWallMinusScore;
			CharacterEntityObj.FloatItemText(CharacterEntityObj.RuleTopWallMinusScore);
            AudioController.Play("Wall");
            CharacterEntityObj.OpenMessageBox("감점 " + CharacterEntityObj.RuleTopWallMinusScore.ToString());
		}
		else if (collision.transform.tag == "DieBox")
		{
			Debug.Log("테스트용다이박스");
			CharacterEntityObj.KillPlayer("다이박스");
		}
		else if (collision.gameObject.layer == 10)
		{
			Debug.Log("킬1");
			if (collision.gameObject.GetComponent<CharacterEntity>() == CharacterEntityObj)
			{
				return;
			}

			Debug.Log("킬2");

			CharacterEntity EnermyTarget = collision.gameObject.GetComponent<CharacterEntity>();


			// The victim is told that this character's playerName killed it.
			EnermyTarget.KillPlayer(CharacterEntityObj.playerName);
		    
			CharacterEntityObj.KillHitText.enabled = true;
			CharacterEntityObj.KillHitText.GetComponent<DG.Tweening.DOTweenAnimation>().DOPlay();
			// KillEffect is optional; when set, it is moved to the victim's position before it
			// plays.
			if (CharacterEntityObj.KillEffect != null)
			{
				CharacterEntityObj.KillEffect.transform.position = collision.transform.position;
				CharacterEntityObj.KillEffect.Play();
			}

			// A kill adds RuleKillScore to ChangeBoosterNum and raises the match kill count that
			// the results screen reads.
			CharacterEntityObj.ChangeBoosterNum = CharacterEntityObj.ChangeBoosterNum + CharacterEntityObj.RuleKillScore;
			CharacterEntityObj.KillCountForMatch++;
			AudioController.Play("Kill");
			AudioController.Play("Balloon");
            CharacterEntityObj.OpenMessageBox("ㅅㄱ");
		}
	}
}
