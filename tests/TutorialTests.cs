/*
 * Runs a four-step tutorial chain: drag, then move, then speed up, then a score target that ends
 * the match. It checks that each step hands off to the next and that reaching the score saves the
 * tutorial as done. It also checks that a step made after that save turns itself off.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TutorialTests : SceneTest
{
    /// <summary>
    /// Builds a step inactive, links it to the next step's object and gives it one block image and
    /// a score text; only the first step in the chain is made active.
    /// </summary>
    static TutorialManager Step(int type, float target, TutorialManager next, bool active = false)
    {
        TutorialManager step = Inactive("Step" + type).AddComponent<TutorialManager>();
        step.TutorialType = type;
        step.TargetCount = target;
        step.NextTutorialSet = next == null ? null : next.gameObject;
        step.BlockImage = new[] { step.gameObject.AddComponent<Image>() };
        step.TargetScoreText = step.gameObject.AddComponent<Text>();
        step.gameObject.SetActive(active);
        return step;
    }

    [Fact]
    public void StepsAdvanceByDragsMovementAndSpeedUpUntilTheScoreTargetEndsTheTutorial()
    {
        UIGameplay gameplay = Make<UIGameplay>(FillSettings);
        CharacterEntity player = MakeCharacter("Rider");
        TutorialManager score = Step(-1, 10, null);
        TutorialManager speedUp = Step(3, 2, score);
        TutorialManager move = Step(2, 1, speedUp);
        TutorialManager drag = Step(0, 1, move, true);
        Engine.Step();

        player.Joystick.OnDrag();
        // After one drag the drag step must still be active, with its block image alpha at 0.85
        // minus 1; the second drag moves on to the move step.
        Assert.Equal(0.85f - 1f, drag.BlockImage[0].color.a, 3);
        Assert.True(drag.gameObject.activeSelf);
        player.Joystick.OnDrag();
        Assert.False(drag.gameObject.activeSelf);
        Assert.True(move.gameObject.activeSelf);

        Engine.Step();
        // Two frames of changed position are what complete the move step.
        for (int i = 1; i <= 2; i++)
        {
            player.transform.position = new Vector3(i, 0, 0);
            Engine.Step();
        }
        Assert.True(speedUp.gameObject.activeSelf);

        Engine.Step();
        // Holding speed up for half a second reaches the score step and plays the end-match sound.
        player.IsSpeedUp = true;
        Engine.Run(0.5f);
        Assert.True(score.gameObject.activeSelf);
        Assert.Contains("AudioController.Play EndMatch", Log);

        // 11 boosters beat the target of 10, so the score step closes, the text reads "11  /  10",
        // SaveTutorial becomes "1" and the player dies with the death panel shown.
        player.ChangeBoosterNum = 11;
        Engine.Run(0.05f);
        Assert.False(score.gameObject.activeSelf);
        Assert.Equal("11  /  10", score.TargetScoreText.text);
        Assert.Equal("1", PlayerSave.GetStrValueForElite("SaveTutorial"));
        Assert.True(player.isDead && gameplay.DeathPanel.activeSelf);

        // With the tutorial already saved, a new active drag step is expected to disable itself.
        Assert.False(Step(0, 1, null, true).gameObject.activeSelf);
    }
}
