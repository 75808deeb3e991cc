/*
 * Waits in Step1 until the lobby reports its story mode UI closed, then walks the player from a
 * talk into the single-play wait room and starts a game. Talk and overlay callbacks move the state
 * on, and Step4 and Step5 press the wait room's buttons by message. Step5 reports step 10 to the
 * server and does not change state, so End is reached only through the skip popup.
 */
using UnityEngine;

public class ExTutorialTrig_009 : _BaseTrig
{
    public enum eState
    {
        Sleep = 0,
        Step1 = 1,
        Step2 = 2,
        Step3 = 3,
        Step4 = 4,
        Step5 = 5,
        End = 6,
    }


    public eState m_InitState = eState.Sleep;
    public GameObject[] m_ActionTriggers;


    public override void Init()
    {
        base.Init();

        // Only Step1 has an update function; it polls the lobby until the story mode UI is no
        // longer open.
        this.RegistState((int)eState.Step1, new StateFunc.EnterFunc(Step1_Enter), new StateFunc.UpdateFunc(Step1_Update), null);
        this.RegistState((int)eState.Step2, new StateFunc.EnterFunc(Step2_Enter), null, null);
        this.RegistState((int)eState.Step3, new StateFunc.EnterFunc(Step3_Enter), null, null);
        this.RegistState((int)eState.Step4, new StateFunc.EnterFunc(Step4_Enter), null, null);
        this.RegistState((int)eState.Step5, new StateFunc.EnterFunc(Step5_Enter), null, null);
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
        // Both choices go to End; only the first stores TutorialAllSkip = 1, which End_Enter then
        // reads.
        UIHelper.PopupUI_SmallSellEX2
        (
            delegate
            {
                SPlayerPrefs.SetInt("TutorialAllSkip", 1);
                ChangeState((int)eState.End);
            },
            delegate
            {
                ChangeState((int)eState.End);
            },
            null,
            #region ..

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

            #endregion
        );
    }

    public void OnEndTalk_1()
    {
        ChangeState((int)eState.Step3);
    }

    public void OnCloseTutorialUI_1()
    {
        ChangeState((int)eState.Step4);
    }

    public void OnCloseTutorialUI_2()
    {
        ChangeState((int)eState.Step5);
    }

    //------------------------------------------------------
    // State Method

    public void Step1_Enter(StateParam param)
    {
    }

    public void Step1_Update(float delta)
    {
        LobbyScene scene = ExTutorialManager.GetLobbyScene();
        // Polled while in Step1; the trigger leaves for Step2 the first time IsOpenStoryModeUI
        // returns false.
        bool bUnlockUI = scene.IsOpenStoryModeUI();

        if (bUnlockUI == false)
            ChangeState((int)eState.Step2);
    }

    public void Step2_Enter(StateParam param)
    {
        UIManager.ShowCinemaSkipBtn(this.gameObject, "OnSkip");
        TutorialTalkUI talkUI = ExTutorialManager.ShowTalkUI(2f, 0, 20068, 20069, -1);    // Text Start
        talkUI.SetEndHandler(this.gameObject, "OnEndTalk_1");           // 말이 끝나면 호출되는 핸들러 등록
    }

    public void Step3_Enter(StateParam param)
    {
        ExTutorialManager.ShowTutorialUI(28, this.gameObject, "OnCloseTutorialUI_1");       // 좌측 열쇠 선택하기
    }

    public void Step4_Enter(StateParam param)
    {
        GameObject singleUI = GameObject.Find("PF_WaitRoom_SingleUI");
        // A missing wait room logs and returns before PushItem01 and overlay 4, so
        // OnCloseTutorialUI_2 is never wired and Step5 cannot start.
        if (singleUI == null)
        {
            Debug.LogError("Not Found PF_WaitRoom_SingleUI");
            return;
        }

        singleUI.SendMessage("PushItem01");     // 열쇠 아이템으로 입장
        ExTutorialManager.ShowTutorialUI(4, this.gameObject, "OnCloseTutorialUI_2");
    }

    public void Step5_Enter(StateParam param)
    {
        // The wait room is taken from the lobby scene here, not found by name, and game start is
        // pressed before step 10 is sent.
        ExTutorialManager.GetLobbyScene().GetWaitRoom_SingleUI().SendMessage("PushGameStartBtn");       // 게임시작

        HttpSendHelper.Instance.SendMsg_TutorialStep(10);
    }

    public void End_Enter(StateParam param)
    {
        UIManager.m_CinemaSkipBtn.SetActive(false);

        ExTutorialManager.HideAllUIs();

        // With the preference at 0 the skip reports step 10, the same step Step5 sends on a normal
        // finish. With 1, TutorialAllSkip runs.
        if (SPlayerPrefs.GetInt("TutorialAllSkip") == 0)
            HttpSendHelper.Instance.SendMsg_TutorialStep(10);
        else
            ExTutorialManager.TutorialAllSkip();

        this.gameObject.SetActive(false);
    }
}
