/*
 * Waits in Step1 until the lobby reports no popup open, then runs a tutorial on the skill upgrade
 * screen through a chain of registered states. Step1 is the only state here with an update
 * function, and it polls the lobby each call. The other steps show talk bubbles or overlays whose
 * named callbacks advance the state, and some open or press the skill upgrade UI by code. There is
 * no skip flag: End_Enter always decides its report from the TutorialAllSkip preference, whether
 * it was reached by the last talk or by the skip popup.
 */
using UnityEngine;

public class ExTutorialTrig_008 : _BaseTrig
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
        End = 8,
    }


    public eState m_InitState = eState.Sleep;
    public GameObject[] m_ActionTriggers;


    public override void Init()
    {
        base.Init();

        // Step1 gets an update function so it can poll the lobby; every later step is driven by
        // callbacks.
        this.RegistState((int)eState.Step1, new StateFunc.EnterFunc(Step1_Enter), new StateFunc.UpdateFunc(Step1_Update), null);
        this.RegistState((int)eState.Step2, new StateFunc.EnterFunc(Step2_Enter), null, null);
        this.RegistState((int)eState.Step3, new StateFunc.EnterFunc(Step3_Enter), null, null);
        this.RegistState((int)eState.Step4, new StateFunc.EnterFunc(Step4_Enter), null, null);
        this.RegistState((int)eState.Step5, new StateFunc.EnterFunc(Step5_Enter), null, null);
        this.RegistState((int)eState.Step6, new StateFunc.EnterFunc(Step6_Enter), null, null);
        this.RegistState((int)eState.Step7, new StateFunc.EnterFunc(Step7_Enter), null, null);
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
        // Both popup choices jump to End. Only the first stores TutorialAllSkip = 1, and with no
        // skip flag in this class that preference alone shapes End_Enter.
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
                    new object[0]   // 실행 파라미터들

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
        ChangeState((int)eState.Step5);             // 업그레이드 탭 누르기
    }

    public void OnEndTalk_2()
    {
        ChangeState((int)eState.Step6);
    }

    public void OnCloseTutorialUI_3()
    {
        ChangeState((int)eState.Step7);             // 사냥하기 재료 스킬 강화
    }

    public void OnEndTalk_3()
    {
        ChangeState((int)eState.End);
    }

    //------------------------------------------------------
    // State Method

    public void Step1_Enter(StateParam param)
    {
    }

    public void Step1_Update(float delta)
    {
        // Polled while in Step1. As soon as IsOpenLobbyPopupUI returns false the trigger moves to
        // Step2, so nothing is shown while a lobby popup is up.
        bool bLobbyPopupUIOpen = ExTutorialManager.GetLobbyScene().IsOpenLobbyPopupUI();

        // 스킬업체이기까지 마을에서 대기
        if (bLobbyPopupUIOpen == false)
            ChangeState((int)eState.Step2);
    }

    public void Step2_Enter(StateParam param)
    {
        // The skip button is offered only from Step2, after the wait in Step1 has ended.
        UIManager.ShowCinemaSkipBtn(this.gameObject, "OnSkip");
        TutorialTalkUI talkUI = ExTutorialManager.ShowTalkUI(2f, 0, 20051, 20052, -1);    // Text Start
        talkUI.SetEndHandler(this.gameObject, "OnEndTalk_1");           // 말이 끝나면 호출되는 핸들러 등록
    }

    public void Step3_Enter(StateParam param)
    {
        ExTutorialManager.ShowTutorialUI(18, this.gameObject, "OnCloseTutorialUI_1");       // 강화버튼 누르기
    }

    public void Step4_Enter(StateParam param)
    {
        // 스킬업그레이드창 열기
        ExTutorialManager.GetLobbyScene().PushSkillUpgradeBtn();
        // The lobby's skill upgrade button is pushed by code, with its sound, before overlay 19 is
        // shown.
        SndManager.PlaySnd(33);

        ExTutorialManager.ShowTutorialUI(19, this.gameObject, "OnCloseTutorialUI_2");
    }

    public void Step5_Enter(StateParam param)
    {
        // 탭전환
        GameObject skillUIObj = GameObject.Find("PF_SkillUpgradeUI");
        if (skillUIObj == null)
        {
            Debug.LogError("Not Found PF_SkillUpgradeUI");
            return;
        }

        // PushUnit(1) is sent to the SkillUpgradeUI before the talk starts. If the object is
        // missing, the step returns and the run waits at Step5.
        SkillUpgradeUI skillUpUI = skillUIObj.GetComponent<SkillUpgradeUI>();
        skillUpUI.PushUnit(1);

        TutorialTalkUI talkUI = ExTutorialManager.ShowTalkUI(2f, 0, 20053, 20054, -1);    // Text Start
        talkUI.SetEndHandler(this.gameObject, "OnEndTalk_2");           // 말이 끝나면 호출되는 핸들러 등록
    }

    public void Step6_Enter(StateParam param)
    {
        ExTutorialManager.ShowTutorialUI(20, this.gameObject, "OnCloseTutorialUI_3");
    }

    public void Step7_Enter(StateParam param)
    {
        GameObject upgradeUIObj = GameObject.Find("PF_SkillUpgradeUI");
        if (upgradeUIObj == null)
        {
            Debug.LogError("Not Found PF_SkillUpgradeUI");
            return;
        }

        // LernByGoldBtnOK is sent by name to the PF_SkillUpgradeUI object. The closing talk only
        // starts if that object is found again here.
        upgradeUIObj.SendMessage("LernByGoldBtnOK");

        TutorialTalkUI talkUI = ExTutorialManager.ShowTalkUI(2f, 0, 20055, -1, -1);    // Text Start
        talkUI.SetEndHandler(this.gameObject, "OnEndTalk_3");           // 말이 끝나면 호출되는 핸들러 등록
    }

    public void End_Enter(StateParam param)
    {
        UIManager.m_CinemaSkipBtn.SetActive(false);

        ExTutorialManager.HideAllUIs();

        // Because both the last talk and the skip popup land here, a normal finish also goes
        // through this check. With the preference at 0 the server gets step 9, and with 1
        // TutorialAllSkip runs.
        if (SPlayerPrefs.GetInt("TutorialAllSkip") == 0)
            HttpSendHelper.Instance.SendMsg_TutorialStep(9);
        else
            ExTutorialManager.TutorialAllSkip();

        this.gameObject.SetActive(false);
    }
}
