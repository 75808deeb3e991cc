using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The friend screen of the lobby (GeneralDefine.m_FriendUI_PrefabName). Its tabs hold the game
/// friend list, the requests and recommendations, and the platform invite list; the HTTP handlers
/// hand their replies to it and it passes them on to the panel concerned.
/// </summary>
public class FriendUI : MonoBehaviour {
    /// <summary>
    /// Tab values double as indexes into the tab arrays below.
    /// </summary>
    public enum TabT {
        None = -1,
        Min = 0,
        GAMELIST = Min,
        MAKEFRIEND,
        PLATFORM,
        Max,
    }

    public Friend_GameListUI m_GameListUI;
    public Friend_GameMakeFriendUI m_GameMakeFriendUI;
    public Friend_PlatformInviteUI m_PlatformInviteUI;

    public GameObject[] m_TabActive;
    public GameObject[] m_TabDeactive;

    TabT m_CurTabT = TabT.None;

    void OnDestroy() {
        m_GameListUI = null;
        m_GameMakeFriendUI = null;
        m_PlatformInviteUI = null;
        m_TabActive = null;
        m_TabDeactive = null;
    }

    void OnEnable() {
        UIHelper.SetObjForBackBtn(null, null, this.gameObject, "PushBackBtn");

        // The screen always opens on the friend list.
        m_CurTabT = TabT.None;
        ChangeTab(TabT.GAMELIST);
    }

    /// <summary>
    /// Shows the panel of the tab and hides the others; every tab index is set each time. The friend
    /// list is rebuilt as it comes back, for friends accepted meanwhile.
    /// </summary>
    void ChangeTab(TabT tabT) {
        if(m_CurTabT == tabT) {
            return;
        }
        m_CurTabT = tabT;
        if(tabT == TabT.GAMELIST) {
            Friend_GameListUI.SetRefreshAcceptInfo();
        }

        m_GameListUI.gameObject.SetActive(tabT == TabT.GAMELIST);
        m_GameMakeFriendUI.gameObject.SetActive(tabT == TabT.MAKEFRIEND);
        m_PlatformInviteUI.gameObject.SetActive(tabT == TabT.PLATFORM);

        for(int i = 0; i < m_TabActive.Length && i < m_TabDeactive.Length; ++i) {
            m_TabActive[i].SetActive(i == (int)tabT);
            m_TabDeactive[i].SetActive(i != (int)tabT);
        }
    }

    public void PushGameListTab() {
        ChangeTab(TabT.GAMELIST);
    }

    public void PushMakeFriendTab() {
        ChangeTab(TabT.MAKEFRIEND);
    }

    public void PushPlatformTab() {
        ChangeTab(TabT.PLATFORM);
    }

    public void PushBackBtn() {
        UIHelper.BackRemove();

        GameObject lobbyScene = GameObject.Find("_LobbyScene");
        if(lobbyScene != null) {
            lobbyScene.SendMessage("ShowMainUI");
        }
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// The platform friend list arrived: friends found on the platform were taken off the game
    /// friend list, so both lists are rebuilt.
    /// </summary>
    public void RefeshListInfo() {
        Friend_GameListUI.SetRefreshAcceptInfo();

        if(m_PlatformInviteUI.gameObject.activeInHierarchy) {
            m_PlatformInviteUI.SetListInfo();
        }
    }

    /// <summary>
    /// New recommendations or a found nickname arrived for the make-friend list.
    /// </summary>
    public void RecvGameMakeFriend() {
        Friend_GameMakeFriendUI.SetRefreshMakeFriendInfo();
    }

    public void RecvDeleteGameRecommendUnit(int id) {
        m_GameMakeFriendUI.RecvDeleteGameRecommendUnit(id);
    }

    public void RecvDeleteGameMakeFriendUnit(int id) {
        m_GameMakeFriendUI.RecvDeleteGameMakeFriendUnit(id);
    }

    public void RecvDeleteGameFriendListUnit(int id) {
        m_GameListUI.RecvDeleteUnit(id);
    }

    public void RecvGiveAllFSPtInGameList(List<int> idList, int coolTime) {
        m_GameListUI.recvGiveFSPointToAllFriend(idList, coolTime);
    }

    /// <summary>
    /// Every platform friend in idList (sorted ascending) received a point: each gets the new
    /// cooldown and counts once toward the social point mission.
    /// </summary>
    public void RecvGiveAllFSPtInPlatformList(List<int> idList, int coolTime) {
        List<PlayerDataManager.PlatformFriendInfo> platformFriends = PlayerDataManager.GetPlatformFriendInfoList();
        for(int i = 0; i < platformFriends.Count; ++i) {
            if(idList.BinarySearch(platformFriends[i].m_Id) < 0) {
                continue;
            }
            platformFriends[i].m_FriendShipCoolTime = coolTime;
            PlayerDataManager.MissionCheck(EnumDefine.MissionCategoryT.SOCIALPOINT, 1);
        }

        RefeshListInfo();
    }

    /// <summary>
    /// A row's visit button stored the player in FriendUserInfo; the lobby is told where the visit
    /// comes from and the player's heroes are asked for. The reply opens the visit view.
    /// </summary>
    public void PushFriendVisit() {
        GameObject lobbyScene = GameObject.Find("_LobbyScene");
        if(lobbyScene != null) {
            lobbyScene.SendMessage("SetVisitState", eVisitState.Friend);
        }

        if(DebugForTestUI.IsLocalTest() == false) {
            HttpSendHelper.Instance.SendMsg_PlayerInfo(FriendUserInfo.GetUID(), (int)eVisitState.Friend);
        }
    }
}
