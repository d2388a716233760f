/// <summary>
/// Holds one chat entry's date, nickname and text in public fields that JsonUtility serializes for
/// the chatmsg node.
/// </summary>
public class ChatMsgSaveSet
{
    public string date;
    public string nickname;
    public string msg;

    public ChatMsgSaveSet()
    {
    }
    public ChatMsgSaveSet(string date, string nickname, string msg)
    {
        this.date = date;
        this.nickname = nickname;
        this.msg = msg;
    }
}
