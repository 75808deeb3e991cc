/*
 * Shows the player's game friend list in a sortable grid, with a title line holding the friend
 * count and limits and a send-to-all friendship button that is enabled when any friend can receive
 * points. Start fills the labels and builds the grid. After that, the static m_bRefreshAcceptInfo
 * flag makes Update rebuild the grid on the next frame; SetRefreshAcceptInfo or
 * recvGiveFSPointToAllFriend raise it. Server replies arrive through RecvDeleteUnit and
 * recvGiveFSPointToAllFriend. Each edits the shared PlayerDataManager friend list before touching
 * the grid, so the rows follow the data.
 */
using UnityEngine;
using System.Collections.Generic;

public class Friend_GameListUI : MonoBehaviour {
    public GameObject Item;
    public GameObject m_GridObj;
    public UIGridGameFriend m_GridScript;
    public GameObject m_ScrollViewObj;
    public UIScrollView m_ScrollView;

    public UILabel m_LabelTitle;
    public UILabel m_LabelSortNameBtn;
    public UILabel m_LabelSortConnectBtn;
    public UILabel m_LabelSendAllFSPt;
    public UIButton m_SendAllFSPtBtn;

    /// <summary>
    /// Passed into the title text as its third argument; nothing in this class changes it.
    /// </summary>
    private int m_LimitDayFriendDel = 1;

    void Awake() {
        UIHelper.ResetUILabelContent(m_LabelTitle);
        UIHelper.ResetUILabelContent(m_LabelSortNameBtn);
        UIHelper.ResetUILabelContent(m_LabelSortConnectBtn);
        UIHelper.ResetUILabelContent(m_LabelSendAllFSPt);
    }

    void OnDestroy() {
        Item = null;
        m_GridObj = null;
        m_GridScript = null;
        m_ScrollViewObj = null;
        m_ScrollView = null;

        m_LabelTitle = null;
        m_LabelSortNameBtn = null;
        m_LabelSortConnectBtn = null;
        m_LabelSendAllFSPt = null;

        m_SendAllFSPtBtn = null;
    }

    void OnEnable() {
        // Each time the panel is shown, the scroll view snaps back to its start before the button
        // state is recomputed.
        m_ScrollView.ResetPosition();

        //! 친구 친밀도 보내기가 활성화되어 있는지 체크.
        GiveAllFriendShipCheck();
    }

    void Start() {
        SetTitleInfo();

        UIHelper.SetLabelContent(m_LabelSortNameBtn, 173, false);
        UIHelper.SetLabelContent(m_LabelSortConnectBtn, 173, true);
        UIHelper.SetLabelContent(m_LabelSendAllFSPt, 5461, false);

        SetListInfo();
    }

    /// <summary>
    /// Static, so every instance shares it and it can be raised without a reference to this panel;
    /// Update polls it and SetListInfo clears it.
    /// </summary>
    private static bool m_bRefreshAcceptInfo = false;
    public static void SetRefreshAcceptInfo() {
        m_bRefreshAcceptInfo = true;
    }

    void SetTitleInfo() {
        List<PlayerDataManager.GameFriendInfo> GameFriendInfoList = PlayerDataManager.GetGameFriendInfoList();

        // 친구관리 타이틀 임시..
        GlobalRefData CharMaxData = FileManager.findGlobalRefFromId("GFMN");
        GlobalRefData GoodsMaxData = FileManager.findGlobalRefFromId("GFMD");
        // Fills text 186 with four values in order: the current friend count, the Max of the GFMN
        // entry, m_LimitDayFriendDel, and the Max of the GFMD entry, with both Max values cast to
        // int.
        UIHelper.SetContentArgs(m_LabelTitle, 186, false, GameFriendInfoList.Count, (int)CharMaxData.Max, m_LimitDayFriendDel, (int)GoodsMaxData.Max);
    }

    public void SetListInfo() {
        if(m_GridObj == null) {
            return;
        }

        // Cleared before the rebuild so one raise of the flag gives one rebuild; the null-grid
        // return above leaves it set.
        m_bRefreshAcceptInfo = false;

        List<PlayerDataManager.GameFriendInfo> tempList = PlayerDataManager.GetGameFriendInfoList();

        // With no friends it returns here, leaving the grid and the title as they were.
        if(tempList.Count <= 0) {
            return;
        }

        // The loop reads child i for every entry, so the grid must hold at least tempList.Count
        // children once MakeGridNum returns.
        UIHelper.MakeGridNum(m_GridObj, tempList.Count, Item);
        for(int i = 0; i < tempList.Count; ++i) {
            GameObject Obj = m_GridObj.transform.GetChild(i).gameObject;
            Obj.SetActive(true);
            Obj.transform.localScale = new Vector3(1f, 1f, 1f);
            // SendMessage calls the named method on every component of the row; the row gets its
            // friend data and this panel's object so it can call back here.
            Obj.SendMessage("SetInfo", tempList[i]);
            Obj.SendMessage("SetParentObj", this.gameObject);
        }

        // Layout runs once after all rows are filled. Then the scroll view returns to its start
        // and the title is refreshed with the new count.
        m_GridScript.Reposition();
        m_ScrollView.ResetPosition();

        SetTitleInfo();
    }

    //! 친구들 친밀도 주기.
    public void PushGiveFSPointToAllFriend() {
        HttpSendHelper.Instance.SendMsg_GiveFriendAllPt(EnumDefine.FriendListT.Min);
    }

    //! 소팅 이름.
    public void PushSortNameBtn() {
        // Pressing the active sort again does nothing. Otherwise the grid's sort kind changes, the
        // grid is laid out again, and SpringPanel eases the scroll view back to its origin with
        // strength 8.
        if(m_GridScript.sortKind == UIGridGameFriend.eSortT.Name) {
            return;
        }

        m_GridScript.ChangeSortKind(UIGridGameFriend.eSortT.Name);
        m_GridObj.GetComponent<UIGridGameFriend>().Reposition();

        SpringPanel.Begin(m_ScrollView.gameObject, Vector3.zero, 8.0f);
    }

    //! 소팅 시간.
    public void SortConnetBtn() {
        // Same flow as PushSortNameBtn, for last connect time.
        if(m_GridScript.sortKind == UIGridGameFriend.eSortT.LastConnectTime) {
            return;
        }

        m_GridScript.ChangeSortKind(UIGridGameFriend.eSortT.LastConnectTime);
        m_GridObj.GetComponent<UIGridGameFriend>().Reposition();

        SpringPanel.Begin(m_ScrollView.gameObject, Vector3.zero, 8.0f);
    }

    //! 친구 데이터로 친구 제거.
    public void RecvDeleteUnit(int id) {
        List<PlayerDataManager.GameFriendInfo> listGameFriendInfo = PlayerDataManager.GetGameFriendInfoList();
        // Only the first entry with a matching id is removed from the shared list.
        for(int i = 0; i < listGameFriendInfo.Count; i++) {
            if(listGameFriendInfo[i].m_Id == id) {
                listGameFriendInfo.Remove(listGameFriendInfo[i]);
                break;
            }
        }

        int count = m_GridObj.transform.childCount;
        // Rows are hidden, not destroyed. Inactive rows are skipped, and the first active row
        // whose friend id matches is deactivated.
        for(int index = 0; index < count; index++) {
            Transform child = m_GridObj.transform.GetChild(index);
            GameObject child_obj = child.gameObject;
            if(!child_obj.activeSelf) {
                continue;
            }
            GameFriend_UnitUI unitInfo = child_obj.GetComponent<GameFriend_UnitUI>();

            PlayerDataManager.GameFriendInfo info = unitInfo.GetGameFriendInfo();
            if(info.m_Id == id) {
                child_obj.SetActive(false);
                break;
            }
        }

        // The new layout closes the gap left by the hidden row, and the title picks up the smaller
        // count from the list edited above.
        m_GridScript.Reposition();
        SetTitleInfo();
    }

    /// <summary>
    /// Comparison for List.Sort: ascending by friendship cool time, with ties broken by ascending
    /// id; a null on either side compares equal. Example: cool times 0 and 30 put the 0 first, and
    /// two friends both at 0 with ids 7 and 3 put id 3 first.
    /// </summary>
    public static int sortForGiveAllFPt(PlayerDataManager.GameFriendInfo t1, PlayerDataManager.GameFriendInfo t2) {
        if(t1 == null || t2 == null) {
            return 0;
        }

        if(t1 == null) { return 1; }
        if(t2 == null) { return -1; }
        if(t1.m_FriendShipCoolTime < t2.m_FriendShipCoolTime) { return -1; }
        if(t1.m_FriendShipCoolTime > t2.m_FriendShipCoolTime) { return 1; }
        if(t1.m_Id < t2.m_Id) { return -1; }
        if(t1.m_Id > t2.m_Id) { return 1; }

        return 0;
    }

    //! 친구 친밀도 보내기.
    public void recvGiveFSPointToAllFriend(List<int> idList, int coolTime) {
        List<PlayerDataManager.GameFriendInfo> GameFriendInfoList = PlayerDataManager.GetGameFriendInfoList();

        // Sorting
        GameFriendInfoList.Sort(sortForGiveAllFPt);

        // Walks the sorted friends and idList together. idIndex advances only on a match, so
        // idList must give its ids in the same order as the sorted friends. Example: sorted ids 3,
        // 5, 9 with idList 3, 9 matches 3, logs at 5, then matches 9.
        int idIndex = 0;
        for(int i = 0; i < GameFriendInfoList.Count; ++i) {
            if(idIndex >= idList.Count) {
                break;
            }

            if(GameFriendInfoList[i].m_Id == idList[idIndex]) {
                // The new cool time is written into the shared friend data, and each matched
                // friend counts once toward the SOCIALPOINT mission.
                GameFriendInfoList[i].m_FriendShipCoolTime = coolTime;

                // Mission
                PlayerDataManager.MissionCheck(EnumDefine.MissionCategoryT.SOCIALPOINT, 1);

                idIndex++;
            }
            else {
                SDebug.Log("TH's Log Error : 소팅이 잘못됐어요.");
            }
        }

        // Raises the rebuild flag so Update redraws the rows with the new cool times, then
        // rechecks the button at once.
        m_bRefreshAcceptInfo = true;
        GiveAllFriendShipCheck();
    }

    public void GiveAllFriendShipCheck() {
        List<PlayerDataManager.GameFriendInfo> GameFriendInfoList = PlayerDataManager.GetGameFriendInfoList();
        foreach(PlayerDataManager.GameFriendInfo info in GameFriendInfoList) {
            // The button turns on as soon as one friend has a cool time of exactly zero and is not
            // in the delete-request state. If none qualify, including on an empty list, it turns
            // off and the label takes the disabled color.
            if(info.m_FriendShipCoolTime == 0f && info.m_FriendState != (int)EnumDefine.FriendStateT.DeleteRequest) {
                m_SendAllFSPtBtn.isEnabled = true;
                m_LabelSendAllFSPt.color = m_SendAllFSPtBtn.defaultColor;
                return;
            }
        }

        m_SendAllFSPtBtn.isEnabled = false;
        m_LabelSendAllFSPt.color = m_SendAllFSPtBtn.disabledColor;
    }

    void Update() {
        // Polled each frame, so a refresh requested anywhere happens at most one frame later.
        if(m_bRefreshAcceptInfo) {
            SetListInfo();
        }
    }
}
