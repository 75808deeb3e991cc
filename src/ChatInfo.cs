using UnityEngine;

public enum ChatT
{
    Guild,//길드 채팅
    Team,//파티 채팅
    World,//월드 채팅

    /// <summary>
    /// Kept as a value so that the entries after it, up to Max, keep their positions.
    /// </summary>
    ALL,//all 채팅은 현재 쓰이는 곳이 없다. 
    Log,//월드 채팅에 로그형식으로 나오는 Dismantle같은거.
    Announce,//월드채팅에 공지사항으로 붙어서 나오는 Dismantle 같은거. 수정이 가능한거이고.
    AnnounceTrigger,//월드 채팅에 항상 붙어서 나오는 필수적인놈들. 수정은 불가능인것들

    SystemPopup,
    /// <summary>
    /// Count marker; it is not a real channel.
    /// </summary>
    Max
}

public class ChatInfo
{
    public ChatT m_ChatT;

    public int m_iChatLine;
    public int m_iItem;
    public string m_strNick;
    public string m_strMsg;
}
