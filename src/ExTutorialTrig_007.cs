/*
 * Runs a tutorial on the same chain of registered states as ExTutorialTrig_006. OnAction enters
 * Step1, talk bubbles and overlays name event methods on this GameObject that advance the state,
 * and some steps press UI buttons themselves through GameObject.Find and SendMessage. Its later
 * steps send PushStrengthBtn to the item popup and StrengthBtnOK to the PF_Inven_RankUp screen. A
 * skip button shown at Step1 opens a popup that jumps to End, with m_bSkip deciding whether End
 * finishes normally or reports a skip.
 */
using UnityEngine;

public class ExTutorialTrig_007 : _BaseTrig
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
        End = 11,
    }


    /// <summary>
    /// With the default Sleep, which Init does not register, the trigger waits for OnAction to
    /// enter Step1.
    /// </summary>
    public eState m_InitState = eState.Sleep;
    public GameObject[] m_ActionTriggers;

    /// <summary>
    /// Set by either choice of the skip popup; End_Enter reads it.
    /// </summary>
    bool m_bSkip = false;

    public override void Init()
    {
        base.Init();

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
        // Both callbacks set m_bSkip and go to End. Only the first stores TutorialAllSkip = 1, for
        // End_Enter to read.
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
        // Moves on to Step4's overlay once the Step1 talk finishes.
        ChangeState((int)eState.Step4);
    }

    public void OnCloseTutorialUI_1()
    {
        // 일단 강화UI 닫고
        GameObject popMixUI = GameObject.Find("PF_Inven_MixUI");
        // Unlike the PF_Inven_LvGrowthUI check in ExTutorialTrig_006, a missing mix screen is not
        // an error here. Nothing is closed and no sound plays, but the state still moves to Step3.
        if (popMixUI != null)
        {
            popMixUI.SendMessage("PushBackBtn");
            SndManager.PlaySnd(148);
        }
        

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
        ChangeState((int)eState.End);
    }

    //------------------------------------------------------
    // State Method

    public void Step1_Enter(StateParam param)
    {
        // Reset on each start so a previous skip does not steer End_Enter.
        m_bSkip = false;
        UIManager.ShowCinemaSkipBtn(this.gameObject, "OnSkip");
        TutorialTalkUI talkUI = ExTutorialManager.ShowTalkUI(1f, 0, 20043, 20044, 20045);    // Text Start
        talkUI.SetEndHandler(this.gameObject, "OnEndTalk_1");           // 말이 끝나면 호출되는 핸들러 등록
    }

    public void Step2_Enter(StateParam param)
    {
        ExTutorialManager.ShowTutorialUI(15, this.gameObject, "OnCloseTutorialUI_1");
    }

    public void Step3_Enter(StateParam param)
    {
        TutorialTalkUI talkUI = ExTutorialManager.ShowTalkUI(1f, 0, 20045, -1, -1);    // Text Start
        talkUI.SetEndHandler(this.gameObject, "OnEndTalk_2");           // 말이 끝나면 호출되는 핸들러 등록
    }

    public void Step4_Enter(StateParam param)
    {
        ExTutorialManager.ShowTutorialUI(12, this.gameObject, "OnCloseTutorialUI_2");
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

        // A missing object or component logs and returns before PushUnit(0) and the talk, leaving
        // the run at Step5 with no end handler set.
        Inven_CharInfoUI charUI = charInfoUIObj.GetComponent<Inven_CharInfoUI>();
        if (charUI == null)
        {
            Debug.LogError("Not Found Inven_CharInfoUI");
            return;
        }

        charUI.PushUnit(0);

        TutorialTalkUI talkUI = ExTutorialManager.ShowTalkUI(2f, 0, 20046, -1, -1);    // Text Start
        talkUI.SetEndHandler(this.gameObject, "OnEndTalk_3");           // 말이 끝나면 호출되는 핸들러 등록
    }

    public void Step6_Enter(StateParam param)
    {
        ExTutorialManager.ShowTutorialUI(17, this.gameObject, "OnCloseTutorialUI_3");
    }

    public void Step7_Enter(StateParam param)
    {
        // The item popup must already be open. If Find misses it, no strength button is pressed
        // and no talk is shown.
        GameObject popItemObj = GameObject.Find("PF_PopUp_ItemUI");
        if (popItemObj == null)
        {
            Debug.LogError("Not Found PF_PopUp_ItemUI");
            return;
        }

        popItemObj.SendMessage("PushStrengthBtn"); // 파츠 강화 버튼 누르기
     
        TutorialTalkUI talkUI = ExTutorialManager.ShowTalkUI(2f, 0, 20047, -1, -1);    // Text Start
        talkUI.SetEndHandler(this.gameObject, "OnEndTalk_4");           // 말이 끝나면 호출되는 핸들러 등록
    }

    public void Step8_Enter(StateParam param)
    {
        ExTutorialManager.ShowTutorialUI(7, this.gameObject, "OnCloseTutorialUI_4");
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
        // PushUnit(0) runs before overlay 14 appears; closing that overlay calls
        // OnCloseTutorialUI_5, which leads to Step10.
        invenUI.PushUnit(0);

        ExTutorialManager.ShowTutorialUI(14, this.gameObject, "OnCloseTutorialUI_5");       // 강화할 재료 선택
    }

    public void Step10_Enter(StateParam param)
    {
        // On a miss the step logs and returns, so OnEndTalk_5 is never registered and End is not
        // reached through the normal path.
        GameObject strengthUI = GameObject.Find("PF_Inven_RankUp");
        if (strengthUI == null)
        {
            Debug.LogError("Not Found PF_Inven_RankUp");
            return;
        }

        strengthUI.SendMessage("StrengthBtnOK"); // 파츠 강화하기 버튼 누르기

        // This talk's end handler is the only route to End here other than the skip popup.
        TutorialTalkUI talkUI = ExTutorialManager.ShowTalkUI(7f, 0, 20048, 20049, 20050);    // Text Start
        talkUI.SetEndHandler(this.gameObject, "OnEndTalk_5");           // 말이 끝나면 호출되는 핸들러 등록
    }

    public void End_Enter(StateParam param)
    {
        // The skip button is hidden here on both paths, since this trigger never hides it earlier.
        UIManager.m_CinemaSkipBtn.SetActive(false);

        ExTutorialManager.HideAllUIs();

        // Normal completion sets tutorial id 8 and ends tutorial 7. The skip branch reports step 9
        // when the stored preference reads 0, and runs TutorialAllSkip when the popup's first
        // choice has stored 1.
        if (m_bSkip == false)
        {
            ExTutorialManager.SetTutorialId(8);
            ExTutorialManager.OnEndTutorial(7);
        }
        else
        {
            if (SPlayerPrefs.GetInt("TutorialAllSkip") == 0)
                HttpSendHelper.Instance.SendMsg_TutorialStep(9);
            else
                ExTutorialManager.TutorialAllSkip();
        }

        // The trigger disables its own GameObject once the outcome has been sent.
        this.gameObject.SetActive(false);
    }
}
