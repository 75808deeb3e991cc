/*
 * Introduces the mission button in the lobby through a four-step _BaseTrig state machine. Step1
 * polls each update: if the bottom menu exists but is hidden, it deactivates the trigger and
 * leaves the state at Step1. Otherwise it waits until no lobby popup is open. Then a talk,
 * tutorial UI 33 and a final talk run in order, each callback entering the next state. End hides
 * the UIs, reports step 16 or runs the full skip, and deactivates the trigger.
 */
using UnityEngine;

public class ExTutorialTrig_015 : _BaseTrig
{
    public enum eState
    {
        Sleep = 0,
        Step1 = 1,
        Step2 = 2,
        Step3 = 3,
        Step4 = 4,
        End = 5,
    }

    public eState                   m_InitState         = eState.Sleep;
    public GameObject[]             m_ActionTriggers;

    //--------------------------------------
    public ExTutorialTrig_015()
    {
    }

    public override void Init()
    {
        base.Init();

        RegistState((int)eState.Step1, Step1_Enter, Step1_Update);
        RegistState((int)eState.Step2, Step2_Enter);
        RegistState((int)eState.Step3, Step3_Enter);
        RegistState((int)eState.Step4, Step4_Enter);
        RegistState((int)eState.End, End_Enter);

        ChangeState((int)m_InitState);
    }

    public override void OnAction()
    {
        ChangeState((int)eState.Step1);
    }

    public void OnSkip()
    {
        // Both answers go to End. Only the first stores TutorialAllSkip = 1.
        UIHelper.PopupUI_SmallSellEX2(() =>
        {
            // 전체 튜토리얼 SKIP
            SPlayerPrefs.SetInt("TutorialAllSkip", 1);
            ChangeState((int)eState.End);
        },
        () =>
        {
            ChangeState((int)eState.End);
        });
    }

    public void OnEndTalk_1()
    {
        ChangeState((int)eState.Step3);
    }

    public void OnCloseTutorialUI_1()
    {
        ChangeState((int)eState.Step4);
    }

    public void OnEndTalk_2()
    {
        ChangeState((int)eState.End);
    }

    //--------------------------------------
    public void Step1_Enter(StateParam param)
    {
    }

    public void Step1_Update(float delta)
    {
        GameObject obj = ExTutorialManager.GetLobbyScene().GetBaseBottomMenuUI();
        // A null menu falls through to the popup check below. Only a found but inactive menu
        // defers the tutorial.
        if (obj != null && obj.activeSelf == false)
        {
            SDebug.Log("------ Delayed Tutorial 15");

            // 차후에 다시
            gameObject.SetActive(false);
            return;
        }

        // 로비 상단 버튼 UI가 떠 있는지 체크
        if (!ExTutorialManager.GetLobbyScene().IsOpenLobbyPopupUI())
        {
            ChangeState((int)eState.Step2);
        }
    }

    public void Step2_Enter(StateParam param)
    {
        UIManager.ShowCinemaSkipBtn(gameObject, "OnSkip");

        TutorialTalkUI talkUI = ExTutorialManager.ShowTalkUI(1.0f, 0, 20079, 20080, -1);
        talkUI.SetEndHandler(gameObject, "OnEndTalk_1");
    }

    public void Step3_Enter(StateParam param)
    {
        ExTutorialManager.ShowTutorialUI(33, gameObject, "OnCloseTutorialUI_1");
    }

    public void Step4_Enter(StateParam param)
    {
        // The mission button is pressed before the closing talk appears.
        ExTutorialManager.GetLobbyScene().PushMissionBtn();

        TutorialTalkUI talkUI = ExTutorialManager.ShowTalkUI(2.0f, 0, 20081, -1, -1);
        talkUI.SetEndHandler(gameObject, "OnEndTalk_2");
    }

    public void End_Enter(StateParam param)
    {
        UIManager.m_CinemaSkipBtn.SetActive(false);
        ExTutorialManager.HideAllUIs();

        // A stored flag of 0 reports step 16; otherwise the whole-tutorial skip runs.
        if (SPlayerPrefs.GetInt("TutorialAllSkip") == 0)
            HttpSendHelper.Instance.SendMsg_TutorialStep(16);
        else
            ExTutorialManager.TutorialAllSkip();

        gameObject.SetActive(false);
    }


}
