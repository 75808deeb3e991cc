/*
 * Teaches equipping a sub part from the character screen, on the _BaseTrig state machine. Step1
 * polls until no lobby popup is open. Steps 2 to 10 then alternate talks and tutorial UIs, each
 * callback entering the next state, and some states press inventory or popup buttons directly
 * first. After the last talk or a skip answer, End_Enter reports step 15 or runs the full skip,
 * deactivates the trigger, then creates the endOfTutorial placement and calls CheckWriteReview.
 */
using UnityEngine;

public class ExTutorialTrig_014 : _BaseTrig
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
    /// Init hands this to ChangeState; Sleep has no handler, so the trigger waits for OnAction by
    /// default.
    /// </summary>
    public eState                   m_InitState         = eState.Sleep;
    public GameObject[]             m_ActionTriggers;

    //--------------------------------------
    public ExTutorialTrig_014()
    {
    }

    public override void Init()
    {
        base.Init();

        RegistState((int)eState.Step1, Step1_Enter, Step1_Update);
        RegistState((int)eState.Step2, Step2_Enter);
        RegistState((int)eState.Step3, Step3_Enter);
        RegistState((int)eState.Step4, Step4_Enter);
        RegistState((int)eState.Step5, Step5_Enter);
        RegistState((int)eState.Step6, Step6_Enter);
        RegistState((int)eState.Step7, Step7_Enter);
        RegistState((int)eState.Step8, Step8_Enter);
        RegistState((int)eState.Step9, Step9_Enter);
        RegistState((int)eState.Step10, Step10_Enter);
        RegistState((int)eState.End, End_Enter);

        ChangeState((int)m_InitState);
    }

    public override void OnAction()
    {
        ChangeState((int)eState.Step1);
    }

    public void OnSkip()
    {
        // Both answers end the tutorial. Only the first stores TutorialAllSkip = 1 for End_Enter
        // to read.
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

    public void OnCloseTutorialUI_2()
    {
        ChangeState((int)eState.Step5);
    }

    public void OnEndTalk_2()
    {
        ChangeState((int)eState.Step6);
    }

    public void OnCloseTutorialUI_3()
    {
        ChangeState((int)eState.Step7);
    }

    public void OnCloseTutorialUI_4()
    {
        ChangeState((int)eState.Step8);
    }

    public void OnEndTalk_3()
    {
        ChangeState((int)eState.Step9);
    }

    public void OnCloseTutorialUI_5()
    {
        // If the character screen is missing, this returns before the back press, the sound and
        // the move to Step10, so the trigger stays in Step9.
        GameObject obj = GameObject.Find("PF_Inven_CharInfoUI");
        if (obj == null)
        {
            Debug.LogError("Not Found PF_Inven_CharInfoUI");
            return;
        }

        // The back button is pressed by message before sound 148 plays and the final talk begins.
        obj.SendMessage("PushBackBtn");

        SndManager.PlaySnd(148);

        ChangeState((int)eState.Step10);
    }

    public void OnEndTalk_4()
    {
        ChangeState((int)eState.End);
    }

    //--------------------------------------
    public void Step1_Enter(StateParam param)
    {
    }

    public void Step1_Update(float delta)
    {
        // Re-checked every update until no lobby popup is open; only then do the skip button and
        // the talk start.
        if (!ExTutorialManager.GetLobbyScene().IsOpenLobbyPopupUI())
        {
            ChangeState((int)eState.Step2);
        }
    }

    public void Step2_Enter(StateParam param)
    {
        UIManager.ShowCinemaSkipBtn(gameObject, "OnSkip");

        TutorialTalkUI talkUI = ExTutorialManager.ShowTalkUI(1.0f, 0, 20070, -1, -1);
        talkUI.SetEndHandler(gameObject, "OnEndTalk_1");
    }

    public void Step3_Enter(StateParam param)
    {
        ExTutorialManager.ShowTutorialUI(6, gameObject, "OnCloseTutorialUI_1");
    }

    public void Step4_Enter(StateParam param)
    {
        // The inventory opens before tutorial UI 29. Step5 needs PF_Inven_CharInfoUI, and
        // GameObject.Find returns only active objects.
        ExTutorialManager.GetLobbyScene().PushInventoryBtn();
        ExTutorialManager.ShowTutorialUI(29, gameObject, "OnCloseTutorialUI_2");
    }

    public void Step5_Enter(StateParam param)
    {
        GameObject obj = GameObject.Find("PF_Inven_CharInfoUI");
        if (obj == null)
        {
            Debug.LogError("Not Found PF_Inven_CharInfoUI");
            // A failed lookup returns before the talk, so OnEndTalk_2 never fires and only the
            // skip button can end the tutorial.
            return;
        }

        Inven_CharInfoUI ui = obj.GetComponent<Inven_CharInfoUI>();
        if (ui == null)
        {
            Debug.LogError("Not Found Inven_CharInfoUI");
            return;
        }

        // 장비 장착 버튼 누르기
        ui.PushEquipSubPartsBtn();

        TutorialTalkUI talkUI = ExTutorialManager.ShowTalkUI(1.0f, 2, 20071, 20072, -1);
        talkUI.SetEndHandler(gameObject, "OnEndTalk_2");
    }

    public void Step6_Enter(StateParam param)
    {
        ExTutorialManager.ShowTutorialUI(7, gameObject, "OnCloseTutorialUI_3");
    }

    public void Step7_Enter(StateParam param)
    {
        GameObject obj = GameObject.Find("PF_Inven_GeneralIvenUI");
        if (obj == null)
        {
            Debug.LogError("Not Found PF_Inven_GeneralIvenUI");
            return;
        }

        Inven_InventoryUI invenUI = obj.GetComponent<Inven_InventoryUI>();
        // Unit 0 is pushed before tutorial UI 30 is shown.
        invenUI.PushUnit(0);

        ExTutorialManager.ShowTutorialUI(30, gameObject, "OnCloseTutorialUI_4");
    }

    public void Step8_Enter(StateParam param)
    {
        GameObject obj = GameObject.Find("PF_PopUp_ItemUI");
        if (obj == null)
        {
            Debug.LogError("Not Found PF_PopUp_ItemUI");
            return;
        }

        PopUp_ItemUI invenUI = obj.GetComponent<PopUp_ItemUI>();
        // Called directly on the PopUp_ItemUI component rather than by message.
        invenUI.PushEquipBtn();

        TutorialTalkUI talkUI = ExTutorialManager.ShowTalkUI(2.0f, 2, 20073, 20074, -1);
        talkUI.SetEndHandler(gameObject, "OnEndTalk_3");
    }

    public void Step9_Enter(StateParam param)
    {
        ExTutorialManager.ShowTutorialUI(15, gameObject, "OnCloseTutorialUI_5");
    }

    public void Step10_Enter(StateParam param)
    {
        TutorialTalkUI talkUI = ExTutorialManager.ShowTalkUI(2.0f, 0, 20089, -1, -1);
        talkUI.SetEndHandler(gameObject, "OnEndTalk_4");
    }

    public void End_Enter(StateParam param)
    {
        UIManager.m_CinemaSkipBtn.SetActive(false);

        ExTutorialManager.HideAllUIs();

        // A stored flag of 0 reports step 15; any other value runs the whole-tutorial skip.
        if (SPlayerPrefs.GetInt("TutorialAllSkip") == 0)
            HttpSendHelper.Instance.SendMsg_TutorialStep(15);
        else
            ExTutorialManager.TutorialAllSkip();

        // SetActive(false) does not stop this method. The two calls below still run on every path
        // through End.
        gameObject.SetActive(false);

        // 튜토리얼 마치면 평가페이지 Placement 호출
        TapjoyHelper.CreatePlacement("endOfTutorial");

        // Runs after the placement call, once the step report or skip has been issued.
        ExTutorialManager.GetLobbyScene().CheckWriteReview();
    }


}
