/*
 * Guides the player through growing a unit in the inventory. Once lobby popups close, a talk and a
 * panel lead to opening the inventory and reporting step 9. The code then selects a unit, presses
 * the level growth button, switches the inventory tab, selects a unit again and confirms the
 * growth. Talks and panels call back the named OnEndTalk_N and OnCloseTutorialUI_N methods, whose
 * ChangeState calls set the order from Step2 to End. m_bSkip is shared between OnSkip and
 * End_Enter: a normal finish sets the next tutorial id and ends tutorial 5, while a skip reports
 * step 9 or runs the full skip, and the object then deactivates itself.
 */
using UnityEngine;

public class ExTutorialTrig_005 : _BaseTrig
{
    public enum eState
    {
        Sleep		= 0,
        Step1		= 1,
        Step2		= 2,
        Step3       = 3,
        Step4       = 4,
        Step5       = 5,
        Step6       = 6,
        Step7       = 7,
        Step8       = 8,
        Step9       = 9,
        Step10      = 10,
        End         = 11,
    }
    
    public eState m_InitState;
    public GameObject[] m_ActionTriggers;
    
    /// <summary>
    /// True when either skip button was pressed, so End_Enter can tell a skip of this
    /// tutorial from finishing it.
    /// </summary>
    private bool m_bSkip;
    
    public override void Init()
    {
        base.Init();
        
        RegistState((int)eState.Step1, new StateFunc.EnterFunc(Step1_Enter), new StateFunc.UpdateFunc(Step1_Update));
        RegistState((int)eState.Step2, new StateFunc.EnterFunc(Step2_Enter));
        RegistState((int)eState.Step3, new StateFunc.EnterFunc(Step3_Enter));
        RegistState((int)eState.Step4, new StateFunc.EnterFunc(Step4_Enter));
        RegistState((int)eState.Step5, new StateFunc.EnterFunc(Step5_Enter));
        RegistState((int)eState.Step6, new StateFunc.EnterFunc(Step6_Enter));
        RegistState((int)eState.Step7, new StateFunc.EnterFunc(Step7_Enter));
        RegistState((int)eState.Step8, new StateFunc.EnterFunc(Step8_Enter));
        RegistState((int)eState.Step9, new StateFunc.EnterFunc(Step9_Enter));
        RegistState((int)eState.Step10, new StateFunc.EnterFunc(Step10_Enter));
        RegistState((int)eState.End, new StateFunc.EnterFunc(End_Enter));
        
        ChangeState((int)m_InitState);
    }
    
    public override void OnAction()
    {
        ChangeState((int)eState.Step1);
    }
    
    /// <summary>
    /// Both choices set m_bSkip before ChangeState so the flag is in place when End_Enter reads it;
    /// only the first also stores TutorialAllSkip.
    /// </summary>
    public void OnSkip()
    {
        UIHelper.PopupUI_SmallSellEX2(
			new PopUpSmallSelEXUI.FuncLR( delegate()
			{
                SPlayerPrefs.SetInt("TutorialAllSkip", 1);
                m_bSkip = true;
			    ChangeState((int)eState.End);
			}),
			new PopUpSmallSelEXUI.FuncLR( delegate()
			{
                m_bSkip = true;
			    ChangeState((int)eState.End);
			}),
			null,
			5551, false, 5551, true, 301, true, 5552, false);  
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
    
    public void OnEndTalk_3()
    {
        ChangeState((int)eState.Step7);
    }
    
    public void OnCloseTutorialUI_3()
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
    
    public void OnEndTalk_4()
    {
        ChangeState((int)eState.End);
    }
    
    /// <summary>
    /// Clears the flag on each start through Step1. A start from a later m_InitState keeps the
    /// field's current value, which is false unless a skip already set it.
    /// </summary>
    public void Step1_Enter(StateParam param)
    {
        m_bSkip = false;
    }
    
    public void Step1_Update(float delta)
    {
        if (ExTutorialManager.GetLobbyScene().IsOpenLobbyPopupUI() == true)
            return;
        
        ChangeState((int)eState.Step2);
    }
    
    public void Step2_Enter(StateParam param)
    {
        TutorialTalkUI talk = ExTutorialManager.ShowTalkUI(1f, 0, 20030, -1, -1);
        talk.SetEndHandler(gameObject, "OnEndTalk_1");
    }

    public void Step3_Enter(StateParam param)
    {
        // Tutorial : 어라, 뭐가 불러지고있나?
        ExTutorialManager.ShowTutorialUI(6, gameObject, "OnCloseTutorialUI_1");
    }
    
    public void Step4_Enter(StateParam param)
    {
        // Unlike the other tutorial triggers, which wire the skip button in Step2, this one wires
        // it here, once the inventory step begins.
        UIManager.ShowCinemaSkipBtn(gameObject, "OnSkip");
        
        ExTutorialManager.GetLobbyScene().PushInventoryBtn();
        SndManager.PlaySnd((int)Database.GetSound.BtnPopOpen);
        
        TutorialTalkUI talk = ExTutorialManager.ShowTalkUI(1f, 2, 20031, -1, -1);
        talk.SetEndHandler(gameObject, "OnEndTalk_2");
        
        // Reported on entering Step4; the skip path in End_Enter reports the same step.
        HttpSendHelper.Instance.SendMsg_TutorialStep(9);
    }
    
    public void Step5_Enter(StateParam param)
    {
        // Tutorial : 대원 성장은 해당 대원을 선택하고, '대원 보기' 버튼을 누르자.
        ExTutorialManager.ShowTutorialUI(12, gameObject, "OnCloseTutorialUI_2");
    }
    
    public void Step6_Enter(StateParam param)
    {
        // A missing character info screen or component returns before the talk, so OnEndTalk_3 is
        // never reached and only OnSkip can move on.
        GameObject go = GameObject.Find("PF_Inven_CharInfoUI");
        if (go == null)
        {
            Debug.LogError("Not Found PF_Inven_CharInfoUI");
            return;
        }
        
        Inven_CharInfoUI inven_CharInfoUI = go.GetComponent<Inven_CharInfoUI>();
        if (inven_CharInfoUI == null)
        {
            Debug.LogError("Not Found Inven_CharInfoUI");
            return;
        }
		
		inven_CharInfoUI.PushUnit(0);
        
        TutorialTalkUI talk = ExTutorialManager.ShowTalkUI(2f, 0, 20032, -1, -1);
        talk.SetEndHandler(gameObject, "OnEndTalk_3");
    }
    
    public void Step7_Enter(StateParam param)
    {
        // Tutorial : '스킬 레벨업' 버튼을 눌러볼까?        
        ExTutorialManager.ShowTutorialUI(13, gameObject, "OnCloseTutorialUI_3");
    }
    
    /// <summary>
    /// The two lookups run in order. A missing item popup stops everything; a missing inventory
    /// panel comes after the growth button press, so only the tab change and the panel are skipped.
    /// </summary>
    public void Step8_Enter(StateParam param)
    {
        GameObject go = GameObject.Find("PF_PopUp_ItemUI");
        if (go == null)
        {
            Debug.LogError("Not Found PF_PopUp_ItemUI");
            return;
        }
               
        go.SendMessage("PushLvGrowthBtn");
        
        go = GameObject.Find("PF_Inven_GeneralIvenUI");
        if (go == null)
        {
            Debug.LogError("Not Found PF_Inven_GeneralIvenUI");
            return;
        }
        
        Inven_InventoryUI inven_inventoryUI = go.GetComponent<Inven_InventoryUI>();
        inven_inventoryUI.PushInvenT_ETC();
        
        ExTutorialManager.ShowTutorialUI(7, gameObject, "OnCloseTutorialUI_4");
    }
    
    /// <summary>
    /// Selects unit 0 again after the tab change, then shows panel 14, whose close handler leads to
    /// Step10.
    /// </summary>
    public void Step9_Enter(StateParam param)
    {
        GameObject go = GameObject.Find("PF_Inven_GeneralIvenUI");
        if (go == null)
        {
            Debug.LogError("Not Found PF_Inven_GeneralIvenUI");
            return;
        }
        
        Inven_InventoryUI inven_inventoryUI = go.GetComponent<Inven_InventoryUI>();
        inven_inventoryUI.PushUnit(0);
        
        // Tutorial : 장착을 끝냈다면, [X] 를 눌러 대원 성장 화면을 나가자.        
        ExTutorialManager.ShowTutorialUI(14, gameObject, "OnCloseTutorialUI_5");     
    }
    
    public void Step10_Enter(StateParam param)
    {
        // Confirms the growth by message, then starts the talk whose end handler leads to End.
        GameObject go = GameObject.Find("PF_Inven_LvGrowthUI");
        if (go == null)
        {
            Debug.LogError("Not Found PF_Inven_LvGrowthUI");
            return;
        }
               
        go.SendMessage("LvGrowthBtnOK");
        
        TutorialTalkUI talk = ExTutorialManager.ShowTalkUI(3f, 0, 20033, 20034, -1);
        talk.SetEndHandler(gameObject, "OnEndTalk_4");
    }
    
    /// <summary>
    /// Both paths hide the skip button and all tutorial UIs first.
    /// </summary>
    public void End_Enter(StateParam param)
    {
        UIManager.m_CinemaSkipBtn.SetActive(false);
        ExTutorialManager.HideAllUIs();
                
        // Without a skip, the tutorial id is set to 6 before OnEndTutorial(5) runs, and no step is
        // reported. After a skip, TutorialAllSkip decides between reporting step 9 and running the
        // full skip.
        if (m_bSkip == false)
        {
            // [newbie]5-4. 5-3단계후 마을주민들과의 대화 "씬"으로 이동후.
            ExTutorialManager.SetTutorialId(6);
            ExTutorialManager.OnEndTutorial(5);
        }
        else
        {
            if (SPlayerPrefs.GetInt("TutorialAllSkip") == 0)
                HttpSendHelper.Instance.SendMsg_TutorialStep(9);
            else
                ExTutorialManager.TutorialAllSkip();
        }
        
        // Deactivation comes after either the finish or the skip handling.
        gameObject.SetActive(false);
    }
}
