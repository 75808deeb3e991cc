/*
 * Runs the add-friend panel: a grid of pending requests waiting for the player's approval, a
 * second grid of suggested players, and a nickname search box. Nothing is built directly.
 * SetListInfo and the static SetRefresh methods only raise flags, and Update rebuilds each grid on
 * the next frame. Rows get this panel's object through SendMessage so they can call back. The
 * RecvDelete methods remove an entry from the shared PlayerDataManager list and hide its row.
 * OnSubmitNickName checks the typed name locally before asking the server to find it.
 */
using UnityEngine;
using System.Collections.Generic;

public class Friend_GameMakeFriendUI : MonoBehaviour {
    public GameObject m_ReadyAppryItem;
    public GameObject m_ReadyAppryGridObj;
    public GameObject m_ReadyAppryScrollViewObj;
    public UIScrollView m_ReadyAppryScrollView;

    public GameObject m_GameFriendItem;
    public GameObject m_GameFriendGridObj;
    public GameObject m_GameFriendScrollViewObj;
    public UIScrollView m_GameFriendScrollView;

    public UILabel m_LabelTitle;
    public UILabel m_LabelRecommand;
    public UILabel m_LabelInputNickName;

    public UIInput m_UIInputNickName;

    void Awake() {
        UIHelper.ResetUILabelContent(m_LabelTitle);
        UIHelper.ResetUILabelContent(m_LabelRecommand);
        UIHelper.ResetUILabelContent(m_LabelInputNickName);
    }

    void OnDestroy() {
        m_ReadyAppryItem = null;
        m_ReadyAppryGridObj = null;
        m_ReadyAppryScrollViewObj = null;
        m_ReadyAppryScrollView = null;

        m_GameFriendItem = null;
        m_GameFriendGridObj = null;
        m_GameFriendScrollViewObj = null;
        m_GameFriendScrollView = null;

        m_LabelTitle = null;
        m_LabelRecommand = null;
        m_LabelInputNickName = null;

        m_UIInputNickName = null;
    }

    void Start() {
        SetTitleInfo();

        UIHelper.SetLabelContent(m_LabelRecommand, 184, false);
        UIHelper.SetLabelContent(m_LabelInputNickName, 190, false);

        // The nickname box's character limit comes from the Min field of the MNICK global entry,
        // cast to int.
        m_UIInputNickName.characterLimit = (int)FileManager.findGlobalRefFromId("MNICK").Min;

        SetListInfo();
    }

    /// <summary>
    /// Two independent static flags, one per grid, so each list can be refreshed on its own and
    /// from code that holds no reference to this panel.
    /// </summary>
    private static bool m_bRefreshAcceptInfo = false;
    public static void SetRefreshAcceptInfo() {
        m_bRefreshAcceptInfo = true;
    }
    private static bool m_bRefreshMakeFriendInfo = false;
    public static void SetRefreshMakeFriendInfo() {
        m_bRefreshMakeFriendInfo = true;
    }

    void SetTitleInfo() {
        List<PlayerDataManager.GameFriendInfo> GameReadyApproveListInfo = PlayerDataManager.GetGameReadyAcceptInfoList();

        // 친구관리 타이틀 임시..
        GlobalRefData CharMaxData = FileManager.findGlobalRefFromId("GFMW");
        // Text 189 gets the pending-request list count, including any entries with id -1, and the
        // Max of the GFMW entry.
        UIHelper.SetContentArgs(m_LabelTitle, 189, false, GameReadyApproveListInfo.Count, (int)CharMaxData.Max);
    }

    /// <summary>
    /// Defers both rebuilds to Update instead of building now.
    /// </summary>
    public void SetListInfo() {
        SetRefreshAcceptInfo();
        SetRefreshMakeFriendInfo();
    }

    void SetListReadyAcceptInfo() {
        if(m_ReadyAppryGridObj == null) {
            return;
        }

        List<PlayerDataManager.GameFriendInfo> GameReadyApproveListInfo = PlayerDataManager.GetGameReadyAcceptInfoList();

        // 친구관리 타이틀 임시..
        GlobalRefData CharMaxData = FileManager.findGlobalRefFromId("GFMW");
        // The title is written before the empty check, so it shows a count of zero even when there
        // is nothing to list.
        UIHelper.SetContentArgs(m_LabelTitle, 189, false, GameReadyApproveListInfo.Count, (int)CharMaxData.Max);

        if(GameReadyApproveListInfo.Count <= 0) {
            return;
        }

        UIHelper.MakeGridNum(m_ReadyAppryGridObj, GameReadyApproveListInfo.Count, m_ReadyAppryItem);

        for(int i = 0; i < GameReadyApproveListInfo.Count; ++i) {
            // Entries with id -1 are skipped, so the row at that index is neither activated nor
            // filled here; later entries still use their own index.
            if(GameReadyApproveListInfo[i].m_Id == -1) { continue; }
            GameObject Obj = m_ReadyAppryGridObj.transform.GetChild(i).gameObject;
            Obj.SetActive(true);
            Obj.transform.localScale = new Vector3(1f, 1f, 1f);
            Obj.SendMessage("SetInfo", GameReadyApproveListInfo[i]);
            Obj.SendMessage("SetParentObj", this.gameObject);
        }

        // Layout uses the plain UIGrid component on the grid object, then the scroll view goes
        // back to its start.
        m_ReadyAppryGridObj.GetComponent<UIGrid>().Reposition();
        m_ReadyAppryScrollView.ResetPosition();

        SetTitleInfo();
    }

    void SetListMakeFriendInfo() {
        if(m_GameFriendGridObj == null) {
            return;
        }

        // Same steps as the pending grid, but with suggested players and their own item prefab and
        // scroll view; the title is left alone.
        List<PlayerDataManager.GameMakeFriendInfo> tempList = PlayerDataManager.GetGameMakeFriendtInfoList();

        if(tempList.Count <= 0) {
            return;
        }

        UIHelper.MakeGridNum(m_GameFriendGridObj, tempList.Count, m_GameFriendItem);

        for(int i = 0; i < tempList.Count; ++i) {
            if(tempList[i].m_Id == -1) { continue; }
            GameObject Obj = m_GameFriendGridObj.transform.GetChild(i).gameObject;
            Obj.SetActive(true);
            Obj.transform.localScale = new Vector3(1f, 1f, 1f);
            Obj.SendMessage("SetInfo", tempList[i]);
            Obj.SendMessage("SetParentObj", this.gameObject);
        }

        m_GameFriendGridObj.GetComponent<UIGrid>().Reposition();
        m_GameFriendScrollView.ResetPosition();
    }

    public void RecvDeleteGameRecommendUnit(int id) {
        // Removes the first pending entry with this id from the shared list, then deactivates the
        // first active row whose GameRecommend_UnitUI data has that id.
        List<PlayerDataManager.GameFriendInfo> listGameFriendInfo = PlayerDataManager.GetGameReadyAcceptInfoList();
        for(int i = 0; i < listGameFriendInfo.Count; i++) {
            if(listGameFriendInfo[i].m_Id == id) {
                listGameFriendInfo.Remove(listGameFriendInfo[i]);
                break;
            }
        }

        int count = m_ReadyAppryGridObj.transform.childCount;
        for(int index = 0; index < count; index++) {
            Transform child = m_ReadyAppryGridObj.transform.GetChild(index);
            GameObject child_obj = child.gameObject;
            if(!child_obj.activeSelf) {
                continue;
            }
            GameRecommend_UnitUI unitInfo = child_obj.GetComponent<GameRecommend_UnitUI>();

            PlayerDataManager.GameFriendInfo info = unitInfo.GetGameFriendInfo();
            if(info.m_Id == id) {
                child_obj.SetActive(false);
                break;
            }
        }

        // The new layout closes the gap, and the title count drops to match the edited list.
        m_ReadyAppryGridObj.GetComponent<UIGrid>().Reposition();
        SetTitleInfo();
    }

    public void RecvDeleteGameMakeFriendUnit(int id) {
        // Same removal for a suggested player. The title is not refreshed because it counts only
        // pending requests.
        List<PlayerDataManager.GameMakeFriendInfo> listGameMakeFriendInfo = PlayerDataManager.GetGameMakeFriendtInfoList();
        for(int i = 0; i < listGameMakeFriendInfo.Count; i++) {
            if(listGameMakeFriendInfo[i].m_Id == id) {
                listGameMakeFriendInfo.Remove(listGameMakeFriendInfo[i]);
                break;
            }
        }

        int count = m_GameFriendGridObj.transform.childCount;
        for(int index = 0; index < count; index++) {
            Transform child = m_GameFriendGridObj.transform.GetChild(index);
            GameObject child_obj = child.gameObject;
            if(!child_obj.activeSelf) {
                continue;
            }
            GameMakeFriend_UnitUI unitInfo = child_obj.GetComponent<GameMakeFriend_UnitUI>();

            PlayerDataManager.GameMakeFriendInfo info = unitInfo.GetGameMakeFriendInfo();
            if(info.m_Id == id) {
                child_obj.SetActive(false);
                break;
            }
        }

        m_GameFriendGridObj.GetComponent<UIGrid>().Reposition();
    }

    public void OnSubmitNickName() {
        // StripSymbols removes NGUI markup from the typed text before any comparison. The box is
        // emptied and deselected whether or not the search goes ahead.
        string TempStr = NGUIText.StripSymbols(m_UIInputNickName.value);

        m_UIInputNickName.value = string.Empty;
        m_UIInputNickName.isSelected = false;

        m_UIInputNickName.value = string.Empty;
        m_UIInputNickName.isSelected = false;

        // An empty result after stripping only logs. Otherwise the checks run in order and the
        // first hit shows a popup and stops: own nickname (327), a platform friend's name (341),
        // then a game friend's name (342).
        if(!string.IsNullOrEmpty(TempStr)) {

            // 본인을 검색한 경우.
            if(TempStr == PlayerDataManager.GetNickName()) {
                UIHelper.PopupUI_SmallOk(327, null);        // 본인입니다.
                return;
            }

            // 플랫폼 친구 중 검색한 결과 중복인 경우.
            List<PlayerDataManager.PlatformFriendInfo> listPlatformFriend = PlayerDataManager.GetPlatformFriendInfoList();
            for(int index = 0; index < listPlatformFriend.Count; index++) {
                if(listPlatformFriend[index].m_Name == TempStr) {
                    UIHelper.PopupUI_SmallOk(341, null);    // 이미 친구로 등록된 닉네임입니다.
                    return;
                }
            }

            // 게임 친구 중 검색한 결과 중복인 경우.
            List<PlayerDataManager.GameFriendInfo> listGameFriend = PlayerDataManager.GetGameFriendInfoList();
            for(int index = 0; index < listGameFriend.Count; index++) {
                if(listGameFriend[index].m_Name == TempStr) {
                    UIHelper.PopupUI_SmallOk(342, null);    // 이미 친구로 등록된 닉네임입니다.
                    return;
                }
            }

            // 테스트 중이라면 닉네임 처리.
            if(DebugForTestUI.IsLocalTest()) {
                // In local test mode the search stops after the checks, so no request is sent.
                return;
            }

            // 이미 검색한 정보를 초기화 합니다.
            PlayerDataManager.ResetFindFriend();

            // 패킷 보내기.
            HttpSendHelper.Instance.SendMsg_FindFriend(TempStr);
        }
        else {
            SDebug.Log("Null String");
        }
    }

    void Update() {
        // Each flag is cleared before its rebuild, so a flag raised during that rebuild survives
        // to the next frame.
        if(m_bRefreshAcceptInfo) {
            m_bRefreshAcceptInfo = false;
            SetListReadyAcceptInfo();
        }

        if(m_bRefreshMakeFriendInfo) {
            m_bRefreshMakeFriendInfo = false;
            SetListMakeFriendInfo();
        }
    }
}
