/*
 * Guides the player through opening a rune slot and equipping a rune, as a chain of _BaseTrig
 * states. Step1 shows the skip button and the first tutorial UI right away, with no polling. Each
 * later state looks up an open screen by name and presses a button on it, then shows a tutorial UI
 * or talk whose callback enters the next state. The last talk, or either skip answer, reaches End,
 * which hides the UIs, reports step 14 or runs the full skip, and deactivates the trigger.
 */
using UnityEngine;

public class ExTutorialTrig_013 : _BaseTrig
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

    public eState                   m_InitState         = eState.Sleep;
    public GameObject[]             m_ActionTriggers;

    //--------------------------------------
    public ExTutorialTrig_013()
    {
    }

    public override void Init()
    {
        base.Init();

        // Step1 has no update handler. Every later state is entered only from a close or talk-end
        // callback below.
        RegistState((int)eState.Step1, Step1_Enter);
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
        // Both answers jump to End. Only the first stores TutorialAllSkip = 1, which End_Enter
        // checks.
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

    public void OnCloseTutorialUI_1()
    {
        ChangeState((int)eState.Step2);
    }

    public void OnCloseTutorialUI_2()
    {
        ChangeState((int)eState.Step3);
    }

    public void OnEndTalk_1()
    {
        ChangeState((int)eState.Step4);
    }

    public void OnCloseTutorialUI_3()
    {
        ChangeState((int)eState.Step5);
    }

    public void OnCloseTutorialUI_4()
    {
        ChangeState((int)eState.Step6);
    }

    public void OnCloseTutorialUI_5()
    {
        ChangeState((int)eState.Step7);
    }

    public void OnCloseTutorialUI_6()
    {
        ChangeState((int)eState.Step8);
    }

    public void OnEndTalk_4()
    {
        ChangeState((int)eState.End);
    }

    //--------------------------------------
    public void Step1_Enter(StateParam param)
    {
        // The skip button shown here stays up through every step until End_Enter hides it.
        UIManager.ShowCinemaSkipBtn(gameObject, "OnSkip");
        ExTutorialManager.ShowTutorialUI(12, gameObject, "OnCloseTutorialUI_1");
    }

    public void Step2_Enter(StateParam param)
    {
        GameObject obj = GameObject.Find("PF_Inven_CharInfoUI");
        // If any lookup in Steps 2, 3, 5, 6, 7 or 8 fails, the step returns before showing its UI
        // or talk. No callback then arrives, and only OnSkip can end the tutorial.
        if (obj == null)
        {
            Debug.LogError("Not Found PF_Inven_CharInfoUI");
            return;
        }

        Inven_CharInfoUI ui = obj.GetComponent<Inven_CharInfoUI>();
        if (ui == null)
        {
            Debug.LogError("Not Found Inven_CharInfoUI");
            return;
        }
        // Unit 0 is pushed before tutorial UI 24 is shown over the result.
        ui.PushUnit(0);
        ExTutorialManager.ShowTutorialUI(24, gameObject, "OnCloseTutorialUI_2");
    }

    public void Step3_Enter(StateParam param)
    {
        GameObject obj = GameObject.Find("PF_PopUp_ItemUI");
        if (obj == null)
        {
            Debug.LogError("Not Found PF_PopUp_ItemUI");
            return;
        }

        // SendMessage calls PushRuneBtn by name on every MonoBehaviour of that object. With
        // Unity's default option, it logs an error if none has the method.
        obj.SendMessage("PushRuneBtn");

        TutorialTalkUI talkUI = ExTutorialManager.ShowTalkUI(1.0f, 0, 20064, 20065, -1);
        talkUI.SetEndHandler(gameObject, "OnEndTalk_1");
    }

    public void Step4_Enter(StateParam param)
    {
        ExTutorialManager.ShowTutorialUI(25, gameObject, "OnCloseTutorialUI_3");
    }

    public void Step5_Enter(StateParam param)
    {
        GameObject obj = GameObject.Find("PF_Inven_RuneInfoUI");
        if (obj == null)
        {
            Debug.LogError("Not Found PF_Inven_RuneInfoUI");
            return;
        }

        // Presses the first rune slot by message before tutorial UI 26 appears.
        obj.SendMessage("PushRuneSlot_01");

        ExTutorialManager.ShowTutorialUI(26, gameObject, "OnCloseTutorialUI_4");
    }

    public void Step6_Enter(StateParam param)
    {
        GameObject obj = GameObject.Find("Popup_SlotOpenUI");
        if (obj == null)
        {
            Debug.LogError("Not Found Popup_SlotOpenUI");
            return;
        }

        // Presses the gold option on the slot-open popup, then points the player back with
        // tutorial UI 7.
        obj.SendMessage("PushGoldOpen");

        ExTutorialManager.ShowTutorialUI(7, gameObject, "OnCloseTutorialUI_5");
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
        // Unit 0 is pushed again, now in the general inventory, before tutorial UI 27.
        invenUI.PushUnit(0);

        ExTutorialManager.ShowTutorialUI(27, gameObject, "OnCloseTutorialUI_6");
    }

    public void Step8_Enter(StateParam param)
    {
        GameObject obj = GameObject.Find("PF_PopUp_ItemRuneUI");
        if (obj == null)
        {
            Debug.LogError("Not Found PF_PopUp_ItemRuneUI");
            return;
        }

        // The equip button on the rune item popup is pressed before the final talk. That talk's
        // end goes straight to End.
        obj.SendMessage("PushEquipBtn");

        TutorialTalkUI talkUI = ExTutorialManager.ShowTalkUI(2.0f, 0, 20066, 20067, -1);
        talkUI.SetEndHandler(gameObject, "OnEndTalk_4");
    }

    public void End_Enter(StateParam param)
    {
        UIManager.m_CinemaSkipBtn.SetActive(false);
        ExTutorialManager.HideAllUIs();

        // A stored flag of 0 reports step 14 to the server; otherwise the whole-tutorial skip
        // runs.
        if (SPlayerPrefs.GetInt("TutorialAllSkip") == 0)
            HttpSendHelper.Instance.SendMsg_TutorialStep(14);
        else
            ExTutorialManager.TutorialAllSkip();

        // Deactivation is the last step on every path through End.
        gameObject.SetActive(false);
    }


}
