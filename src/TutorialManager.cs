/*
 * Runs one tutorial step chosen by TutorialType and shows the next step object when done. Types 0
 * to 2 attach this manager to the player's joystick, camera pad or move object, and type 3 starts
 * a repeating speed-up check. Type 4 advances after five seconds, and type -1 ends the tutorial
 * once the score passes TargetCount. The count checks fade BlockImage as ControllerCount rises.
 */
using UnityEngine;
using UnityEngine.UI;
public class TutorialManager : MonoBehaviour
{
    public int TutorialType;
    public GameObject NextTutorialSet;
    public Image[] BlockImage;
    public CharacterEntity TempCharacterEntity;
    public Vector3 SavePos;
    public Text TargetScoreText;
    public float TargetCount;
	public float ControllerCount = 1f;
    private void Awake()
    {
        // SaveTutorial is set to 1 only by the type -1 step, so after the tutorial is finished,
        // step objects disable themselves when they wake.
        if (PlayerSave.GetStrValueForElite("SaveTutorial","0") == "1")
        {
            this.gameObject.SetActive(false);

        }
    }

    // Use this for initialization
    void Start()
    {
        

    }
    public void NextTutorial() {
        AudioController.Play("NewPlay");
        this.gameObject.SetActive(false);
        if (NextTutorialSet != null)
        {
            NextTutorialSet.SetActive(true);
        }
    }
    

    // Update is called once per frame
    void Update()
    {
        if (TutorialType == -1)
        {
            if (TempCharacterEntity == null)
            {
                // The player is looked up by tag until found, and the score check starts on the
                // next frame.
                TempCharacterEntity = GameObject.FindGameObjectWithTag("Player").GetComponent<CharacterEntity>();
            }
            else
            {
                TargetScoreText.text = TempCharacterEntity.score.ToString() + "  /  " + TargetCount.ToString();
                // The score must exceed TargetCount; for example, with TargetCount 10 a score of
                // 10 is not enough, but 11 is.
                if (TempCharacterEntity.score > TargetCount)
                {
                    this.gameObject.SetActive(false);
                    PlayerSave.SetStrValueForElite("SaveTutorial", "1");
                    FindObjectOfType<UIGameplay>().DirectKill();
                    return;
                }
            }
        }
        
        if (TutorialType == 0)
        {
            if (TempCharacterEntity == null)
            {
                //컨트롤러 움직인 카운트를 변경시킨다.
                TempCharacterEntity = GameObject.FindGameObjectWithTag("Player").GetComponent<CharacterEntity>();
                // The player is found only while TempCharacterEntity is null, so this assignment
                // is not repeated.
                TempCharacterEntity.Joystick.TempTutorialManager = this.GetComponent<TutorialManager>();
            }
        }
        if (TutorialType == 1)
        {
            if (TempCharacterEntity == null)
            {
                //컨트롤러 움직인 카운트를 변경시킨다.
                TempCharacterEntity = GameObject.FindGameObjectWithTag("Player").GetComponent<CharacterEntity>();
                TempCharacterEntity.CamPad.TempTutorialManager = this.GetComponent<TutorialManager>();
            }
        }
        if (TutorialType == 2)
        {
            if (TempCharacterEntity == null)
            {
                //컨트롤러 움직인 카운트를 변경시킨다.
                TempCharacterEntity = GameObject.FindGameObjectWithTag("Player").GetComponent<CharacterEntity>();
                TempCharacterEntity.PlayerMoveObj.TempTutorialManager = this.GetComponent<TutorialManager>();
            }
        }
        if (TutorialType == 3)
        {
            if (TempCharacterEntity == null)
            {
                TempCharacterEntity = GameObject.FindGameObjectWithTag("Player").GetComponent<CharacterEntity>();
            }
            else
            {
                // A ControllerCount of 1 means nothing has been counted yet. Once
                // CheckSpeedUpCount raises it, Update stops starting new repeats.
                if (TempCharacterEntity.IsSpeedUp&&ControllerCount==1)
                {
                    InvokeRepeating("CheckSpeedUpCount", 0f, 0.1f);
                }
            }

        }
        if (TutorialType == 4)
        {

            if (ControllerCount == 1)
            {
                // Set to -1 so the five-second NextTutorial call is scheduled a single time.
                ControllerCount = -1;
                Invoke("NextTutorial", 5);
            }
        }
    }
        public void CheckControllerCount() {
        // Advances once ControllerCount exceeds TargetCount. Starting from 1 with TargetCount 10,
        // ten calls fade and count, and the eleventh call finishes the step.
        if (ControllerCount > TargetCount){
            // A call that arrives after the step was hidden does nothing.
            if (this.gameObject.activeInHierarchy == false) {
                return;
            }
            AudioController.Play("NewPlay");
            this.gameObject.SetActive(false);
				if(NextTutorialSet!=null){
                NextTutorialSet.SetActive(true); 
				}
            return;
        }else
        {
            for (int a = 0; a < BlockImage.Length; a++)
            {
                // Alpha is 0.85 minus the progress fraction; for example, with TargetCount 10 it
                // is 0.75 at count 1 and 0.35 at count 5.
                BlockImage[a].color = new Color(BlockImage[a].color.r, BlockImage[a].color.g, BlockImage[a].color.b, 0.85f- ControllerCount/TargetCount);
            }
            
            ControllerCount += 1;
            
        }
    }
    public void CheckSpeedUpCount()
    {
        // Counts the same way as CheckControllerCount. Repeating every 0.1 s with TargetCount 10,
        // it finishes after about one second and plays the EndMatch sound.
        if (ControllerCount > TargetCount)
        {
            if (this.gameObject.activeInHierarchy == false)
            {
                return;
            }
            AudioController.Play("EndMatch");
            this.gameObject.SetActive(false);
            if (NextTutorialSet != null)
            {
                NextTutorialSet.SetActive(true);
            }
            return;
        }
        else
        {
            for (int a = 0; a < BlockImage.Length; a++)
            {
                BlockImage[a].color = new Color(BlockImage[a].color.r, BlockImage[a].color.g, BlockImage[a].color.b, 0.85f - ControllerCount / TargetCount);
            }

            ControllerCount += 1;

        }
    }
    private void OnDisable()
    {
    }
}
