using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ChatTests : SceneTest
{
    [Fact]
    public void AChatCellWithNoScoreStaysHidden()
    {
        ChatMsgCell cell = Make<ChatMsgCell>(FillSettings);
        cell.RefreshData();
        Assert.False(cell.gameObject.activeSelf);

        cell.gameObject.SetActive(true);
        cell.ScoreData = "12";
        cell.NickNameData = "Rider";
        cell.RefreshData();
        Assert.True(cell.gameObject.activeSelf);
        Assert.Equal("Rider :", cell.NickName.text);
    }
}
