/*
 * Walks the player through parts decomposition in the lobby, step by step, on the _BaseTrig state
 * machine. Step1 polls until no lobby popup is open. From Step2 on, each state shows a talk or a
 * tutorial UI whose close or end callback enters the next state, and some states press game UI
 * buttons by name first. The skip popup can jump to End from Step2 onward; m_bSkip decides whether
 * End moves on to the next tutorial or reports step 14 and possibly skips everything.
 */
using UnityEngine;

public class ExTutorialTrig_012 : _BaseTrig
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
        End = 9,
    }

    /// <summary>
    /// Passed to ChangeState by Init; Sleep is not registered, so the default waits for OnAction.
    /// </summary>
    public eState                   m_InitState         = eState.Sleep;
    public GameObject[]             m_ActionTriggers;

    /// <summary>
    /// Set by either skip answer, so End_Enter reports step 14 or skips all tutorials instead of
    /// advancing to Stage_13.
    /// </summary>
    bool m_bSkip;

    //--------------------------------------
    public ExTutorialTrig_012()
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
        RegistState((int)eState.End, End_Enter);

        ChangeState((int)m_InitState);
    }

    public override void OnAction()
    {
        ChangeState((int)eState.Step1);
    }

    public void OnSkip()
    {
        // Both answers set m_bSkip so End_Enter takes the skip branch. Only the first also stores
        // TutorialAllSkip = 1.
        UIHelper.PopupUI_SmallSellEX2(() =>
        {
            // 전체 튜토리얼 SKIP
            SPlayerPrefs.SetInt("TutorialAllSkip", 1);
            m_bSkip = true;
            ChangeState((int)eState.End);
        },
        () =>
        {
            m_bSkip = true;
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
        ChangeState((int)eState.Step5);
    }

    public void OnCloseTutorialUI_2()
    {
        ChangeState((int)eState.Step6);
    }

    public void OnCloseTutorialUI_3()
    {
        ChangeState((int)eState.Step7);
    }

    public void OnEndTalk_3()
    {
        ChangeState((int)eState.Step8);
    }

    public void OnCloseTutorialUI_4()
    {
        // If the decomposition popup is missing, this returns without changing state. The trigger
        // then stays in Step8, and the skip button is the only way out.
        GameObject obj = GameObject.Find("PF_PopUp_PartsDecompUI");
        if (obj == null)
        {
            Debug.LogError("Not Found PF_PopUp_PartsDecompUI");
            return;
        }

        // SendMessage calls PushOKBtn by name on the popup's components before End hides the
        // tutorial UIs.
        obj.SendMessage("PushOKBtn");

        ChangeState((int)eState.End);
    }

    //--------------------------------------
    public void Step1_Enter(StateParam param)
    {
    }

    public void Step1_Update(float delta)
    {
        // 로비 상단 버튼 UI가 떠 있는지 체크
        if (!ExTutorialManager.GetLobbyScene().IsOpenLobbyPopupUI())
        {
            ChangeState((int)eState.Step2);
        }
    }

    public void Step2_Enter(StateParam param)
    {
        // Cleared in the first state that shows the skip button, so only a skip answer given from
        // here on can set it.
        m_bSkip = false;

        UIManager.ShowCinemaSkipBtn(gameObject, "OnSkip");

        TutorialTalkUI talkUI = ExTutorialManager.ShowTalkUI(1.0f, 0, 20058, -1, -1);
        talkUI.SetEndHandler(gameObject, "OnEndTalk_1");

        // Step 14 is reported as this step begins. End_Enter sends it again only on the skip path.
        HttpSendHelper.Instance.SendMsg_TutorialStep(14);
    }

    public void Step3_Enter(StateParam param)
    {
        ExTutorialManager.ShowTutorialUI(6, gameObject, "OnCloseTutorialUI_1");
    }

    public void Step4_Enter(StateParam param)
    {
        // Opens the inventory before the talk. Later steps use GameObject.Find, which returns only
        // active objects, so they depend on these screens being open.
        ExTutorialManager.GetLobbyScene().PushInventoryBtn();

        SndManager.PlaySnd(33);

        TutorialTalkUI talkUI = ExTutorialManager.ShowTalkUI(1.0f, 0, 20059, 20060, -1);
        talkUI.SetEndHandler(gameObject, "OnEndTalk_2");
    }

    public void Step5_Enter(StateParam param)
    {
        ExTutorialManager.ShowTutorialUI(7, gameObject, "OnCloseTutorialUI_2");
    }

    public void Step6_Enter(StateParam param)
    {
        GameObject obj = GameObject.Find("PF_Inven_GeneralIvenUI");
        if (obj == null)
        {
            Debug.LogError("Not Found PF_Inven_GeneralIvenUI");
            return;
        }

        Inven_InventoryUI invenUI = obj.GetComponent<Inven_InventoryUI>();
        // Unit 0 is pushed before PF_PopUp_ItemUI is looked up below, so that popup must be active
        // by then.
        invenUI.PushUnit(0);

        ExTutorialManager.ShowTutorialUI(22, gameObject, "OnCloseTutorialUI_3");

        // A missing item popup only skips the position tweak. Tutorial UI 22 is already shown, and
        // its close handler still advances to Step7.
        obj = GameObject.Find("PF_PopUp_ItemUI");
        if (obj == null)
        {
            Debug.LogError("Not Found PF_PopUp_ItemUI");
            return;
        }

        PopUp_ItemUI itemUI = obj.GetComponent<PopUp_ItemUI>();
        // When the compare panel is hidden, the current tutorial UI's screen button moves to local
        // x = -26.6, with y and z unchanged.
        if (itemUI.m_PopUpCompare.activeSelf == false)
        {
            // Hide 버튼이 딱 맞아 떨어져서 위치를 보정해준다.
            GameObject curObj = ExTutorialManager.GetCurUI();
            ExTutorialUI curUI = curObj.GetComponent<ExTutorialUI>();
            Vector3 vTemp = curUI.m_ScreenBtn.transform.localPosition;
            vTemp.x = -26.6f;
            curUI.m_ScreenBtn.transform.localPosition = vTemp;
        }
    }

    public void Step7_Enter(StateParam param)
    {
        GameObject obj = GameObject.Find("PF_PopUp_ItemUI");
        if (obj == null)
        {
            Debug.LogError("Not Found PF_PopUp_ItemUI");
            return;
        }

        // PF_PopUp_ItemUI.PartsDecompBtnOK
        obj.SendMessage("PartsDecompBtnOK");

        // 위치가 겹침을 방지하기 위해..
        TutorialTalkUI talkUI = ExTutorialManager.ShowTalkUI(3.0f, 0, 20061, 20062, 20063);
        talkUI.SetEndHandler(gameObject, "OnEndTalk_3");
    }

    public void Step8_Enter(StateParam param)
    {
        ExTutorialManager.ShowTutorialUI(23, gameObject, "OnCloseTutorialUI_4");
    }

    public void End_Enter(StateParam param)
    {
        UIManager.m_CinemaSkipBtn.SetActive(false);
        ExTutorialManager.HideAllUIs();

        // 튜토리얼 다음단계
        if (m_bSkip == false)
        {
            ExTutorialManager.SetTutorialId(eTutorialId.Stage_13); 
            ExTutorialManager.OnEndTutorial(eTutorialId.Stage_12);
        }
        else
        {
            // 자동 튜토리얼과 합친다
            if (SPlayerPrefs.GetInt("TutorialAllSkip") == 0)
                HttpSendHelper.Instance.SendMsg_TutorialStep(14);
            else
                ExTutorialManager.TutorialAllSkip();
        }


        // Runs after both branches, so the trigger is deactivated on every path through End.
        gameObject.SetActive(false);
    }


}
