/*
 * Steps a player through a scripted tutorial as a chain of registered states. OnAction enters
 * Step1. From there, steps show a talk bubble or a tutorial overlay and pass the name of an event
 * method on this GameObject, which moves to the next state when the talk ends or the overlay
 * closes. Several steps also press real UI buttons themselves by finding scene objects by name and
 * sending them messages, so they expect the matching screen to be open. A skip button shown at
 * Step1 opens a popup whose choices jump straight to End, and m_bSkip tells End which way to
 * report.
 */
using UnityEngine;

public class ExTutorialTrig_006 : _BaseTrig
{
    public enum eState
    {
        Sleep = 0,
        Step1 = 1,
        Step2 = 2,
        Step3 = 3,
        Step4 = 4,
        Step5 = 5,
        Step6 = 6,
        Step7 = 7,
        Step8 = 8,
        Step9 = 9,
        Step10 = 10,
        Step11 = 11,
        End = 12,
    }


    /// <summary>
    /// Sleep has no state registered in Init, so the default value leaves the trigger without enter
    /// logic until OnAction moves it to Step1.
    /// </summary>
    public eState m_InitState = eState.Sleep;
    public GameObject[] m_ActionTriggers;

    /// <summary>
    /// Set only by the skip popup's choices; End_Enter reads it to pick between the normal
    /// finish and the skip path.
    /// </summary>
    bool m_bSkip = false;

    public override void Init()
    {
        base.Init();

        // Only enter functions are registered, with no update or exit handlers, so every move to
        // the next step comes from a callback or the skip popup.
        this.RegistState((int)eState.Step1, new StateFunc.EnterFunc(Step1_Enter), null, null);
        this.RegistState((int)eState.Step2, new StateFunc.EnterFunc(Step2_Enter), null, null);
        this.RegistState((int)eState.Step3, new StateFunc.EnterFunc(Step3_Enter), null, null);
        this.RegistState((int)eState.Step4, new StateFunc.EnterFunc(Step4_Enter), null, null);
        this.RegistState((int)eState.Step5, new StateFunc.EnterFunc(Step5_Enter), null, null);
        this.RegistState((int)eState.Step6, new StateFunc.EnterFunc(Step6_Enter), null, null);
        this.RegistState((int)eState.Step7, new StateFunc.EnterFunc(Step7_Enter), null, null);
        this.RegistState((int)eState.Step8, new StateFunc.EnterFunc(Step8_Enter), null, null);
        this.RegistState((int)eState.Step9, new StateFunc.EnterFunc(Step9_Enter), null, null);
        this.RegistState((int)eState.Step10, new StateFunc.EnterFunc(Step10_Enter), null, null);
        this.RegistState((int)eState.Step11, new StateFunc.EnterFunc(Step11_Enter), null, null);
        this.RegistState((int)eState.End, new StateFunc.EnterFunc(End_Enter), null, null);

        this.ChangeState((int)m_InitState);       // 강제 전환
    }

    // 액션
    public override void OnAction()
    {
        this.ChangeState((int)eState.Step1);
    }

    //------------------------------------------------------
    // Event Method

    public void OnSkip()
    {
        // Both callbacks set m_bSkip and jump to End. Only the first also stores TutorialAllSkip =
        // 1, which End_Enter reads to choose between a full skip and reporting a step to the
        // server.
        UIHelper.PopupUI_SmallSellEX2
        (
            delegate {
                SPlayerPrefs.SetInt("TutorialAllSkip", 1);
                m_bSkip = true;
                ChangeState((int)eState.End);
            },
            delegate {
                m_bSkip = true;

                ChangeState((int)eState.End);
            },
            null,
            //--------------
            5551,           // 텍스트 변경
            false,          // 숨김 (확인 / 취소)버튼
            5551,           // 스몰셀UITitle 텍스트 변경
            true,           // 메세지 사용 
            301,            // 확인버튼 텍스트 301로 초기화
            true,           // 확인버튼 사용
            5552,           // 취소버튼 텍스트 변경
            false,          // 취소버튼 사용
            null            // 실행 파라미터들
        );
    }

    public void OnEndTalk_1()
    {
        ChangeState((int)eState.Step2);
    }

    public void OnCloseTutorialUI_1()
    {
        // Find sees only active objects with this exact name. On a miss the method returns before
        // ChangeState, so the run stays at Step2.
        GameObject lvGrowthUI = GameObject.Find("PF_Inven_LvGrowthUI");
        if (lvGrowthUI == null)
        {
            Debug.LogError("Not Found PF_Inven_LvGrowthUI");
            return;
        }

        lvGrowthUI.SendMessage("PushBackBtn");
        SndManager.PlaySnd(148);

        ChangeState((int)eState.Step3);
    }

    public void OnEndTalk_2()
    {
        ChangeState((int)eState.Step4);
    }

    public void OnCloseTutorialUI_2()
    {
        ChangeState((int)eState.Step5);
    }

    public void OnEndTalk_3()
    {
        ChangeState((int)eState.Step6); 
    }

    public void OnCloseTutorialUI_3()
    {
        ChangeState((int)eState.Step7);
    }

    public void OnEndTalk_4()
    {
        ChangeState((int)eState.Step8);
    }

    public void OnCloseTutorialUI_4()
    {
        ChangeState((int)eState.Step9);
    }

    public void OnCloseTutorialUI_5()
    {
        ChangeState((int)eState.Step10);
    }

    public void OnEndTalk_5()
    {
        ChangeState((int)eState.Step11);
    }

    public void OnCloseTutorialUI_6()
    {
        // As with OnCloseTutorialUI_1, End is reached here only if the result popup is found and
        // sent PushOKBtn.
        GameObject mixUI = GameObject.Find("PF_Popup_PartsResultUI");
        if (mixUI == null)
        {
            Debug.LogError("Not Found PF_Popup_PartsResultUI");
            return;
        }

        mixUI.SendMessage("PushOKBtn");

        ChangeState((int)eState.End);
    }

    //------------------------------------------------------
    // State Method

    public void Step1_Enter(StateParam param)
    {
        // Cleared on every start so an earlier skip does not send this run's End_Enter down the
        // skip branch.
        m_bSkip = false;
        UIManager.ShowCinemaSkipBtn(this.gameObject, "OnSkip");
        // The end handler is passed as a string, so it must match the event method's name exactly.
        TutorialTalkUI talkUI = ExTutorialManager.ShowTalkUI(1f, 0, 20035, -1, -1);    // Text Start
            talkUI.SetEndHandler(this.gameObject, "OnEndTalk_1");           // 말이 끝나면 호출되는 핸들러 등록
    }

    public void Step2_Enter(StateParam param)
    {
        ExTutorialManager.ShowTutorialUI(15, this.gameObject, "OnCloseTutorialUI_1");
    }

    public void Step3_Enter(StateParam param)
    {
        TutorialTalkUI talkUI = ExTutorialManager.ShowTalkUI(1f, 0, 20036, 20037, -1);    // Text Start
        talkUI.SetEndHandler(this.gameObject, "OnEndTalk_2");           // 말이 끝나면 호출되는 핸들러 등록
    }

    public void Step4_Enter(StateParam param)
    {
        ExTutorialManager.ShowTutorialUI(12, this.gameObject, "OnCloseTutorialUI_2");       // 가방 버튼 누르기
    }

    public void Step5_Enter(StateParam param)
    {

        // 캐릭장착
        GameObject charInfoUIObj = GameObject.Find("PF_Inven_CharInfoUI");
        if (charInfoUIObj == null)
        {
            Debug.LogError("Not Found PF_Inven_CharInfoUI");
            return;
        }

        // Both the object and its component are checked. A miss on either stops before PushUnit
        // and the talk, so no end handler is set and the run waits at Step5.
        Inven_CharInfoUI charUI = charInfoUIObj.GetComponent<Inven_CharInfoUI>();
        if (charUI == null)
        {
            Debug.LogError("Not Found Inven_CharInfoUI");
            return;
        }

        charUI.PushUnit(0);
            

        TutorialTalkUI talkUI = ExTutorialManager.ShowTalkUI(2f, 0, 20038, -1, -1);    // Text Start
        talkUI.SetEndHandler(this.gameObject, "OnEndTalk_3");           // 말이 끝나면 호출되는 핸들러 등록
    }

    public void Step6_Enter(StateParam param)
    {
        ExTutorialManager.ShowTutorialUI(16, this.gameObject, "OnCloseTutorialUI_3");
    }

    public void Step7_Enter(StateParam param)
    {

        GameObject popItemObj = GameObject.Find("PF_PopUp_ItemUI");
        if (popItemObj == null)
        {
            Debug.LogError("Not Found PF_PopUp_ItemUI");
            return;
        }

        // 파츠 강화 버튼 누르기
        popItemObj.SendMessage("PushMixBtn");

        // Reached only after PushMixBtn went to the item popup. A missing popup returns above, and
        // no talk handler is registered.
        TutorialTalkUI talkUI = ExTutorialManager.ShowTalkUI(2f, 0, 20039, 20040, -1);    // Text Start
        talkUI.SetEndHandler(this.gameObject, "OnEndTalk_4");           // 말이 끝나면 호출되는 핸들러 등록
    }

    public void Step8_Enter(StateParam param)
    {
        ExTutorialManager.ShowTutorialUI(7, this.gameObject, "OnCloseTutorialUI_4");        // 조합 재료 선택
    }

    public void Step9_Enter(StateParam param)
    {
        GameObject popInvenObj = GameObject.Find("PF_Inven_GeneralIvenUI");
        if (popInvenObj == null)
        {
            Debug.LogError("Not Found PF_Inven_GeneralIvenUI");
            return;
        }

        Inven_InventoryUI invenUI = popInvenObj.GetComponent<Inven_InventoryUI>();
        invenUI.PushUnit(0);

        ExTutorialManager.ShowTutorialUI(14, this.gameObject, "OnCloseTutorialUI_5");       // 강화할 재료 선택
    }

    public void Step10_Enter(StateParam param)
    {
        // Hides the skip button before the mix is confirmed, so OnSkip is no longer offered from
        // this step on.
        UIManager.m_CinemaSkipBtn.SetActive(false);

        GameObject mixUI = GameObject.Find("PF_Inven_MixUI");
        if (mixUI == null)
        {
            Debug.LogError("Not Found PF_Inven_MixUI");
            return;
        }

        mixUI.SendMessage("MixBtnOK"); 

        TutorialTalkUI talkUI = ExTutorialManager.ShowTalkUI(6f, 0, 20041, 20042, -1);    // Text Start
        talkUI.SetEndHandler(this.gameObject, "OnEndTalk_5");           // 말이 끝나면 호출되는 핸들러 등록
    }

    public void Step11_Enter(StateParam param)
    {
        ExTutorialManager.ShowTutorialUI(35, this.gameObject, "OnCloseTutorialUI_6");
    }

    public void End_Enter(StateParam param)
    {
        UIManager.m_CinemaSkipBtn.SetActive(false);

        ExTutorialManager.HideAllUIs();

        // Normal completion sets tutorial id 7 and ends tutorial 6. On the skip branch the stored
        // preference decides. After the popup's first choice it holds 1 and TutorialAllSkip runs.
        // After the second choice it is unchanged, and if it reads 0 the server gets step 9.
        if (m_bSkip == false)
        {
            ExTutorialManager.SetTutorialId(7);
            ExTutorialManager.OnEndTutorial(6);
        }
        else
        {
            if (SPlayerPrefs.GetInt("TutorialAllSkip") == 0)
                HttpSendHelper.Instance.SendMsg_TutorialStep(9);
            else
                ExTutorialManager.TutorialAllSkip();
        }

        // Deactivating its own GameObject is the last step, after the UIs are hidden and the
        // result is reported.
        this.gameObject.SetActive(false);
    }
}
