/*
 * Tests the profile board's paid edits of the nickname and win comment, the music and effects
 * switches with their labels, the button sound player and the components that display saved
 * values. The nickname and comment edits each spend one TAG, and with no TAG they open the in-app
 * purchase popup instead. Audio calls are checked through "AudioController.Play" lines in the
 * captured log. Engine.Step gives components that refresh per frame a chance to update before
 * their text is checked.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ProfileAndSettingsTests : SceneTest
{
    [Fact]
    public void NicknameChangeNeedsATagThenSavesTheNameShowsItInTheLobbyAndSpendsTheTag()
    {
        Make<GooglePlayManager>();
        ProfileBoard profile = Make<ProfileBoard>(p =>
        {
            FillSettings(p);
            p.charatertrans = new GameObject("Model").transform;
            p.outrans = new GameObject("Out").transform;
            p.outrans.position = new Vector3(20, 0, 0);
            p.ComebackTrans = new GameObject("Back").transform;
        });

        // With no TAG, both edits open the purchase popup and neither edit popup.
        profile.ChangeNickName();
        profile.ChangeWinComment();
        Assert.True(profile.GoToInAppPopUp.activeSelf);
        Assert.False(profile.NickNameChangePopUp.activeSelf || profile.WinCommentChangePopUp.activeSelf);

        // Two TAGs cover exactly the two edits that follow; each confirmed change spends one.
        MonetizationManager.Save.SetCurrency("TAG", 2);
        profile.ChangeNickName();
        Assert.True(profile.NickNameChangePopUp.activeSelf);
        profile.InputFieldNickName.text = "Rider";
        profile.ConfirmNickNameChanging();
        Assert.Equal("Rider", PlayerSave.GetPlayerName());
        Assert.Equal("Rider", profile.LobbyNickName.text);
        Assert.Equal(1, MonetizationManager.Save.GetCurrency("TAG"));

        profile.ChangeWinComment();
        profile.InputFieldWinComment.text = "gg";
        profile.ConfirmWinCommentChanging();
        Assert.Equal("gg", PlayerSave.GetWincomment());
        Assert.Equal(0, MonetizationManager.Save.GetCurrency("TAG"));
        Assert.Contains("AudioController.Play NewPlay", Log);

        // MoveToOut moves the model to outrans (20,0,0), and MoveToSave moves it back to the
        // origin, where ComebackTrans sits.
        profile.MoveToOut();
        Assert.Equal(new Vector3(20, 0, 0), profile.charatertrans.position);
        profile.MoveToSave();
        Assert.Equal(Vector3.zero, profile.charatertrans.position);
    }

    [Fact]
    public void MusicAndSfxSwitchesMuteAndUnmuteWithTheirLabelsFollowing()
    {
        MakeGameInstance();
        Make<GooglePlayManager>();
        SettingManager settings = Make<SettingManager>();
        // MusicOnOffText gets its label assigned directly, while SfxOnOffText finds its Text on
        // the same object.
        Text music = Make<MusicOnOffText>(t => t.label = t.gameObject.AddComponent<Text>()).label;
        Text sfx = Make<SfxOnOffText>(t => t.gameObject.AddComponent<Text>()).GetComponent<Text>();
        Engine.Step();
        // The labels name the switch's next action: "Off" while the Bg volume is up, "On" after
        // muting sets it to 0.
        Assert.Equal("Off", music.text);

        settings.switchBg();
        settings.switchSfx();
        Engine.Step();
        Assert.Equal(0f, AudioController.GetCategoryVolume("Bg"));
        Assert.Equal("On", music.text);
        Assert.Equal("On", sfx.text);

        settings.switchBg();
        Engine.Step();
        Assert.Equal(1f, AudioController.GetCategoryVolume("Bg"));
        Assert.Equal("Off", music.text);
    }

    [Fact]
    public void ButtonSoundsPlayOnPressAndTypeOnePlaysOnShow()
    {
        AudioPlayForButton button = Make<AudioPlayForButton>(b => b.AudioName = "Click");
        Assert.DoesNotContain("Click", Log);
        button.PlayAudio();
        Assert.Contains("AudioController.Play Click", Log);

        // Type 1 plays its sound as soon as the object becomes active; the default type plays only
        // when PlayAudio is called.
        Make<AudioPlayForButton>(b => { b.AudioName = "Popup"; b.Type = 1; });
        Assert.Contains("AudioController.Play Popup", Log);
    }

    [Fact]
    public void SavedValuesAreShownByKeyAndType()
    {
        MonetizationManager.Save.SetCurrency("GOLD", 350);
        PlayerSave.SetPlayerName("Rider");
        // ValueDisplay puts AddText before the value.
        Text gold = Make<ValueDisplay>(v => { v.gameObject.AddComponent<Text>(); v.KeyName = "GOLD"; v.AddText = "x"; }).GetComponent<Text>();
        // DataTracker reads the key as an int or a string according to Type and appends EndWord.
        // After AddCurrency and one step it shows the new total, 400.
        DataTracker tracked = Make<DataTracker>(d => { d.gameObject.AddComponent<Text>(); d.KeyName = "GOLD"; d.Type = "int"; d.EndWord = " coins"; });
        DataTracker name = Make<DataTracker>(d => { d.gameObject.AddComponent<Text>(); d.KeyName = "PlayerName"; d.Type = "string"; });
        // DefaultRoomName fills the room field with the saved player name.
        InputField room = Make<DefaultRoomName>(d => d.gameObject.AddComponent<InputField>()).GetComponent<InputField>();
        Engine.Step();
        Assert.Equal("x350", gold.text);
        Assert.Equal("350 coins", tracked.Display.text);
        Assert.Equal("Rider", name.Display.text);
        Assert.Equal("Rider", room.text);

        MonetizationManager.Save.AddCurrency("GOLD", 50);
        Engine.Step();
        Assert.Equal("400 coins", tracked.Display.text);
    }
}
