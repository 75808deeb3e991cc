/*
 * Shows the platform friend invite panel: a title with the current invite count, fixed reward
 * descriptions, a list of invite entries and a Facebook login button. The list goes to
 * UIDraggablePanel2 with its count and RefreshGridItem, the callback that fills an item for an
 * index from PlayerDataManager's invite list. Update polls the invite count and the Facebook login
 * state each frame. It changes the title or the login button only when they differ from what is
 * shown.
 */
using UnityEngine;
using System.Collections.Generic;

public class Friend_PlatformInviteUI : MonoBehaviour {
    public GameObject Item;

    public UILabel m_LabelTitle;
    public UILabel m_LabelRecommendFriend;
    public UILabel m_LabelRewardList1Desc;
    public UILabel m_LabelRewardList2Desc;
    public UILabel m_LabelRewardList3Desc;
    public UILabel m_LabelRewardList4Desc;
    public UILabel m_LabelRewardList5Desc;
    public GameObject m_RewradItemIcon_04;
    public GameObject m_RewradItemIcon_05;

    int m_CurInviteNum = 0;

    private int m_Invite10RubyNum = 10;
    private int m_Invite20RubyNum = 20;
    private int m_Invite30GoldNum = 20000;
    private int m_Invite40GradeNum = 4;

    // 드래그 확장 Panel.
    public UIDraggablePanel2 m_DraggablePanel2;

    // Facebook.
    public GameObject m_FacebookLoginBtnObj;
    public UILabel m_LabelFacebookLoginBtn;

    void Awake() {
        UIHelper.ResetUILabelContent(m_LabelTitle);
        UIHelper.ResetUILabelContent(m_LabelRecommendFriend);
        UIHelper.ResetUILabelContent(m_LabelRewardList1Desc);
        UIHelper.ResetUILabelContent(m_LabelRewardList2Desc);
        UIHelper.ResetUILabelContent(m_LabelRewardList3Desc);
        UIHelper.ResetUILabelContent(m_LabelRewardList4Desc);
        UIHelper.ResetUILabelContent(m_LabelRewardList5Desc);
        UIHelper.ResetUILabelContent(m_LabelFacebookLoginBtn);
    }

    void OnDestroy() {
        Item = null;
        m_LabelTitle = null;
        m_LabelRecommendFriend = null;
        m_LabelRewardList1Desc = null;
        m_LabelRewardList2Desc = null;
        m_LabelRewardList3Desc = null;
        m_LabelRewardList4Desc = null;
        m_LabelRewardList5Desc = null;
        m_DraggablePanel2 = null;

        m_FacebookLoginBtnObj = null;
        m_LabelFacebookLoginBtn = null;

        m_RewradItemIcon_04 = null;
        m_RewradItemIcon_05 = null;
    }

    // 인덱스에 맞게 아이템을 설정해줍니다.
    public void RefreshGridItem(UIListItem item, int index) {
        List<PlayerDataManager.PlatformInviteInfo> PlatformInviteInfoList = PlayerDataManager.GetPlatformInviteInfoList();

        if(PlatformInviteInfoList.Count <= 0) {
            return;
        }

        item.Target.SetActive(true);
        item.Target.SendMessage("SetInfo", PlatformInviteInfoList[index]);
    }

    void Start() {
        // Facebook 연동계정 체크.
        if(GeneralDefine.m_UseFaceBook && !FB.IsLoggedIn) {
            if(m_FacebookLoginBtnObj != null) m_FacebookLoginBtnObj.SetActive(true);
        }
        else {
            if(m_FacebookLoginBtnObj != null) m_FacebookLoginBtnObj.SetActive(false);
        }

        m_CurInviteNum = PlayerDataManager.GetPlatformInviteNum();
        // Text 178 gets the invite count, which is also cached in m_CurInviteNum for comparison in
        // Update.
        UIHelper.SetContentArgs(m_LabelTitle, 178, false, m_CurInviteNum);
        UIHelper.SetLabelContent(m_LabelRecommendFriend, 184, false);
        UIHelper.SetLabelContent(m_LabelRewardList1Desc, 179, false);
        UIHelper.SetLabelContent(m_LabelRewardList2Desc, 180, false);
        UIHelper.SetLabelContent(m_LabelRewardList3Desc, 181, false);
        UIHelper.SetLabelContent(m_LabelRewardList4Desc, 182, false);
        UIHelper.SetLabelContent(m_LabelRewardList5Desc, 183, false);
        UIHelper.SetLabelContent(m_LabelFacebookLoginBtn, 5239, false);     // Facebook 로그인 하기.

        SetListInfo();
    }

    public void SetListInfo() {
        List<PlayerDataManager.PlatformInviteInfo> PlatformInviteInfoList = PlayerDataManager.GetPlatformInviteInfoList();
        // Sizes the draggable panel to the current list count and registers RefreshGridItem to
        // fill its items.
        m_DraggablePanel2.Init(PlatformInviteInfoList.Count, true, RefreshGridItem);
    }

    // Facebook 로그인 버튼.
    public void PushLoginFacebook() {
        // Login starts only in the same case that shows the button, using the lobby-scene state.
        if(GeneralDefine.m_UseFaceBook && !FB.IsLoggedIn) {
            FacebookManager.Login(FacebookManager.State.InLobbyScene);
        }
    }

    void Update() {
        // The title is rewritten only when the count has changed since it was last shown.
        if(m_CurInviteNum != PlayerDataManager.GetPlatformInviteNum()) { //현재 인원수가 다를경우
            m_CurInviteNum = PlayerDataManager.GetPlatformInviteNum();
            UIHelper.SetContentArgs(m_LabelTitle, 178, false, m_CurInviteNum);
        }

        // When Facebook is not in use, Update never touches the button, so it stays as Start left
        // it.
        if(GeneralDefine.m_UseFaceBook) {
            if(!FB.IsLoggedIn && m_FacebookLoginBtnObj != null && !m_FacebookLoginBtnObj.activeSelf) {
                m_FacebookLoginBtnObj.SetActive(true);
            }
            else if(FB.IsLoggedIn && m_FacebookLoginBtnObj != null && m_FacebookLoginBtnObj.activeSelf) {
                m_FacebookLoginBtnObj.SetActive(false);
            }
        }
    }
}
