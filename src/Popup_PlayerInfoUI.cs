/*
 * Drives a player-info popup for another player. A caller stores the target's job, nickname,
 * account ID and guild name through SetInfo, and every button handler reads those stored fields.
 * Each handler first hides the panels through SetInfoState, and which panel that touches depends
 * on the loaded scene's name. The kick, group, guild and friend actions open a confirm popup and
 * hand it a private callback, so their network request goes out only when that callback runs.
 * SetInfo must therefore run before any button is pressed, or the handlers act on 0 and null.
 */
using UnityEngine;

public class Popup_PlayerInfoUI : MonoBehaviour {

    /// <summary>
    /// Account ID of the shown player, used as the target of the character-info, kick, guild and
    /// friend requests.
    /// </summary>
    private int m_UID;
    private EnumDefine.JobT m_JobT;
    private string m_Name;

    /// <summary>
    /// Compared with the sender's own guild name in InviteGuild to refuse inviting a member of the
    /// same guild.
    /// </summary>
    private string m_Guildname;
    public GameObject m_PlayerInfo; //All Info 정보
    public GameObject m_HostPlayerInfo; //HostPlayer 경우 info
    public GameObject m_TownPlayerInfo; //TownScene에서 info

    public UILabel[] m_LabelInviteGroup;
    public UILabel[] m_LabelInviteGuild;
    public UILabel[] m_LabelInviteFriend;
    public UILabel[] m_LabelMiniProfile;
    public UILabel m_LabelUserKick;
    public UILabel m_LabelChangeJob;

    public void SetUID(int uid){
        m_UID = uid;
    }

    public void SetJobT(EnumDefine.JobT jobT){
        m_JobT = jobT;
    }

    public void SetName(string name){
        m_Name = name;
    }

    public void SetGuildName(string strguildname)
    {
        m_Guildname = strguildname;
    }

    void Awake()
    {
        // Every array must be assigned in the inspector, because its Length is read in the loops
        // below.
        UIHelper.ResetUILabelContentArray(m_LabelInviteGroup);
        UIHelper.ResetUILabelContentArray(m_LabelInviteGuild);
        UIHelper.ResetUILabelContentArray(m_LabelInviteFriend);
        UIHelper.ResetUILabelContentArray(m_LabelMiniProfile);
        UIHelper.ResetUILabelContent(m_LabelUserKick);
        UIHelper.ResetUILabelContent(m_LabelChangeJob);

        // Label pairs share a text ID and are told apart by the flag: group and guild invite use
        // 989, friend invite and mini profile 990, kick and job change 991, with the second of
        // each pair passing true.
        for (int i=0; i<m_LabelInviteGroup.Length; i++)
        {
            UIHelper.SetLabelContent(m_LabelInviteGroup[i], 989, false);
        }
        for (int i = 0; i < m_LabelInviteGuild.Length; i++)
        {
            UIHelper.SetLabelContent(m_LabelInviteGuild[i], 989, true);
        }
        for (int i = 0; i < m_LabelInviteFriend.Length; i++)
        {
            UIHelper.SetLabelContent(m_LabelInviteFriend[i], 990, false);
        }
        for (int i = 0; i < m_LabelMiniProfile.Length; i++)
        {
            UIHelper.SetLabelContent(m_LabelMiniProfile[i], 990, true);
        }
        UIHelper.SetLabelContent(m_LabelUserKick, 991, false);
        UIHelper.SetLabelContent(m_LabelChangeJob, 991, true);
    }

    void OnDestroy()
    {
        m_HostPlayerInfo = null;
        m_PlayerInfo = null;
        m_TownPlayerInfo = null;
        
        for (int i = 0; i < m_LabelInviteGroup.Length; i++)
        {
            m_LabelInviteGroup[i] = null;
        }
        m_LabelInviteGroup = null;

        for (int i = 0; i < m_LabelInviteGuild.Length; i++)
        {
            m_LabelInviteGuild[i] = null;
        }
        m_LabelInviteGuild = null;

        for (int i = 0; i < m_LabelInviteFriend.Length; i++)
        {
            m_LabelInviteFriend[i] = null;
        }
        m_LabelInviteFriend = null;

        for (int i = 0; i < m_LabelMiniProfile.Length; i++)
        {
            m_LabelMiniProfile[i] = null;
        }
        m_LabelMiniProfile = null;

        m_LabelUserKick = null;
        m_LabelChangeJob = null;
    }

    //여기서 정보값 날려준다.
    public void SetInfoState(bool bshow, bool bhost=false){
        // Matches exact scene names; in any other scene the call does nothing, and in the town
        // scene bhost is ignored.
        if(Application.loadedLevelName == "03_LobbyScene"){ //Lobby Scene입장
            if(bshow){ //true 보인다.
                if(bhost){//true면 hosy다.
                    // Showing toggles rather than sets, so a second show call with the same bhost
                    // hides the panel again.
                    m_HostPlayerInfo.SetActive(!m_HostPlayerInfo.activeSelf);
                }else{
                    m_PlayerInfo.SetActive(!m_PlayerInfo.activeSelf);
                }
            }else{ //false 숨긴다.
                // Hiding in the lobby closes both lobby panels whatever bhost is.
                m_HostPlayerInfo.SetActive(false);
                m_PlayerInfo.SetActive(false);
            }
        }else if(Application.loadedLevelName == "08_TownScene"){ //Town Scene입장
            m_TownPlayerInfo.SetActive(bshow); //true/ false
        }
    }

    /// <summary>
    /// Fills the four fields that the Push handlers and the confirm callbacks read.
    /// </summary>
    public void SetInfo(EnumDefine.JobT jobT, string nickName, int accountID, string strguildname){
        SetJobT(jobT);
        SetName(nickName);
        SetUID(accountID);
        SetGuildName(strguildname);
    }

    public void PushPlayerInfoBtn(){
        // In the lobby this hides both lobby panels, and in the town it hides the town panel.
        SetInfoState(false);

        // In local UI test mode the handler stops after hiding, so no cooldown is set and no
        // request is sent.
        if (DebugForTestUI.IsLocalTest()) return;

        //.. TownMode인경우 터치 쿨타임 세팅 ..
        if (PlayHelper.IsTownMode())
        {
            // The one-second touch cooldown is set only when the own hero exists and carries a
            // TownHeroCtrl; otherwise it is skipped and the request is still sent.
            if (CtrlManager.m_MyHeroCtrl != null)
            {
                var townHeroCtrl = CtrlManager.m_MyHeroCtrl.GetComponent<TownHeroCtrl>();
                if (townHeroCtrl != null)
                    townHeroCtrl.SetCharTouchCoolTime(1.0f);
            }
        }

        // The job enum is sent as its int value, together with the stored account ID and name.
        HttpSendHelper.Instance.SendMsg_CharacterInfo(m_UID, (int)m_JobT, m_Name);
    }
    
    //추방하기 인경우 //추방당함!!
    public void PushDeportationPlayerBtn(){
        SetInfoState(false);

        // The confirm popup shows m_Name. Its confirm callback is DeportUser and its other
        // callback is null.
        UIHelper.PopupUI_SmallSell(956, DeportUser, null, m_Name);
    }

    void DeportUser()
    {
        //방장만 추방할수있다. // 유저의 계정을 넘겨준다.
        // ID는 DB의 Online_account_id의 값이다.
        if (PlayerDataManager.GetHostAccountID() == PlayerDataManager.GetAccountID())
        {
            // Sends the room's mode and ID, the sender's own account ID and the target's m_UID.
            TcpSendHelper.Instance.sendMsg_DeportRoom(PlayerDataManager.GetGameModeT(), PlayerDataManager.GetRoomID(), PlayerDataManager.GetAccountID(), m_UID);
        }
        else
        {
            // A player who is not the room host gets message 946, and nothing is sent.
            UIHelper.PopupUI_SmallOk(946);
        }
    }
    
    //그룹채팅초대하기
    public void PushGroupChatInviteBtn(){
        SetInfoState(false);

        UIHelper.PopupUI_SmallSell(954, InviteGroup, null, m_Name);
    }

    void InviteGroup()
    {
        // The target is addressed by nickname rather than m_UID; the current group ID and the
        // sender's active job are cast to uint. GetCurrentGroup must return a group here.
        TcpSendHelper.
            Instance.sendMsg_InviteGroupReq((uint)PlayerDataManager.GetCurrentGroup().m_iGroupID,
            m_Name, (uint)PlayerDataManager.GetActiveJobT());
    }

    //길드초대
    public void PushGuildInviteBtn()
    {
        SetInfoState(false);
        UIHelper.PopupUI_SmallSell(955, InviteGuild, null, m_Name);
    }

    void InviteGuild()
    {
        // There are three outcomes. A sender who has not joined a guild gets 650. A target whose
        // guild name equals the sender's gets 984. Otherwise the join request is sent with the
        // sender's guild ID and m_UID.
        if (GuildManager.GetGuildState() == GuildManager.GuildState.JOIN)
        {
            if (m_Guildname != GuildManager.GetGuildName())
            {
                //길드인경우 길드 초대
                HttpSendHelper.Instance.SendMsg_JoinGuildMember(GuildManager.GetGuildID(), m_UID);
            }
            else
            {
                UIHelper.PopupUI_SmallOk(984);
            }
        }
        else
        {
            UIHelper.PopupUI_SmallOk(650);
        }
    }

    //친구초대
    public void PushFriendInviteBtn(){
        SetInfoState(false);

        var gameFriendList = PlayerDataManager.GetGameFriendInfoList();
        // The friend limit is the Max of the global reference entry with ID "GFMN".
        GlobalRefData fimnData = FileManager.findGlobalRefFromId("GFMN");

        // For example, with Max 30 and 30 friends already listed, 30 >= 30 holds and the invite is
        // refused with message 438.
        if (gameFriendList.Count >= fimnData.Max)
        {
            UIHelper.PopupUI_SmallOk(438);
        }
        else
        {
            //이미 초대한경우 체크
            for (int i = 0; i < gameFriendList.Count; i++)
            {
                // The duplicate check is an exact nickname match. The first hit shows 5216 and
                // ends the handler before any confirm popup opens.
                if (gameFriendList[i].m_Name == m_Name)
                {
                    UIHelper.PopupUI_SmallOk(5216);
                    return;
                }
            }

            UIHelper.PopupUI_SmallSell(194, FriendInvite, null, m_Name);
        }
    }

    public void FriendInvite()
    {
        // Called as the confirm callback of the popup opened above.
        HttpSendHelper.Instance.SendMsg_InviteFriend(m_UID, m_Name);
    }

    //All hide!~~
    public void AllInfoHide()
    {
        // Deactivates all three panels regardless of scene, unlike SetInfoState.
        m_HostPlayerInfo.SetActive(false);
        m_PlayerInfo.SetActive(false);
        m_TownPlayerInfo.SetActive(false);
    }
}
