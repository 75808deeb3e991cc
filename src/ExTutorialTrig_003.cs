/*
 * Guides the player through the squad screen: once lobby popups close it shows the skip button and
 * a panel, opens the inventory, selects the first unit, explains equipping, presses the equip
 * button in the item popup and finally presses back on the character info screen. Each talk and
 * panel is given this object and the name of an OnEndTalk_N or OnCloseTutorialUI_N method, and
 * these handlers call ChangeState in a fixed order that alternates between panels and talks from
 * Step2 to Step10. OnSkip and OnCloseTutorialUI_5 both lead to End, which hides the tutorial UI,
 * reports step 4 or runs the full skip, and disables the object.
 */
using UnityEngine;

public class ExTutorialTrig_003 : _BaseTrig
{
    /// <summary>
    /// Every value is explicit, so reordering members keeps each saved m_InitState pointing at the
    /// same step.
    /// </summary>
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
    /// Only Step1 gets an update function; every later step waits for a talk or panel handler to
    /// call ChangeState.
    /// </summary>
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
    /// Both popup choices lead to End; the first also stores TutorialAllSkip as 1, which End_Enter
    /// reads to call TutorialAllSkip instead of reporting step 4.
    /// </summary>
    public void OnSkip()
    {
        UIHelper.PopupUI_SmallSellEX2(
			new PopUpSmallSelEXUI.FuncLR( delegate()
			{
                SPlayerPrefs.SetInt("TutorialAllSkip", 1);
			    ChangeState((int)eState.End);
			}),
			new PopUpSmallSelEXUI.FuncLR( delegate()
			{
			    ChangeState((int)eState.End);
			}),
			null,
			5551, false, 5551, true, 301, true, 5552, false);  
    }

    public void OnCloseTutorialUI_1()
    {
        ChangeState((int)eState.Step3);
    }
    
    public void OnEndTalk_1()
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
    
    public void OnEndTalk_3()
    {
        ChangeState((int)eState.Step8);
    }
    
    public void OnCloseTutorialUI_4()
    {
        ChangeState((int)eState.Step9);
    }
    
    public void OnEndTalk_4()
    {
        ChangeState((int)eState.Step10);
    }
    
    /// <summary>
    /// The last panel's close handler presses back on the character info screen, plays the close
    /// sound and ends. If that screen is missing, it returns before ChangeState, so End is not
    /// entered from here and only OnSkip remains.
    /// </summary>
    public void OnCloseTutorialUI_5()
    {
        GameObject go = GameObject.Find("PF_Inven_CharInfoUI");
        if (go == null)
        {
            Debug.LogError("Not Found PF_Inven_CharInfoUI");
            return;
        }
        
        go.SendMessage("PushBackBtn");
        SndManager.PlaySnd((int)Database.GetSound.BtnPopClose);

        ChangeState((int)eState.End);
    }
    
    public void Step1_Enter(StateParam param)
    {
    }
    
    /// <summary>
    /// Returns while any lobby popup is open and moves to Step2 on the first update that finds
    /// none.
    /// </summary>
    public void Step1_Update(float delta)
    {
        if (ExTutorialManager.GetLobbyScene().IsOpenLobbyPopupUI() == true)
            return;
        
        ChangeState((int)eState.Step2);
    }
    
    public void Step2_Enter(StateParam param)
    {
        // The skip button first appears here; End_Enter hides it.
        UIManager.ShowCinemaSkipBtn(gameObject, "OnSkip");
        
        // Tutorial : 대원 편성으로 이동해보자.
        ExTutorialManager.ShowTutorialUI(6, gameObject, "OnCloseTutorialUI_1");
    }
    
    public void Step3_Enter(StateParam param)
    {
        // Opens the inventory before the talk, so the talk plays over it; the talk's end handler
        // advances to Step4.
        ExTutorialManager.GetLobbyScene().PushInventoryBtn();
        
        TutorialTalkUI talk = ExTutorialManager.ShowTalkUI(2f, 0, 20019, -1, -1);
        talk.SetEndHandler(gameObject, "OnEndTalk_1");
        
        SndManager.PlaySnd((int)Database.GetSound.BtnPopOpen);
    }
    
    public void Step4_Enter(StateParam param)
    {
        // Tutorial : 특성 '균형'의 유닛을 선택해보자.
        ExTutorialManager.ShowTutorialUI(7, gameObject, "OnCloseTutorialUI_2");
    }
    
    public void Step5_Enter(StateParam param)
    {
        // Without the general inventory panel, neither the unit press nor the talk happens, so
        // nothing is set up to reach Step6.
        GameObject go = GameObject.Find("PF_Inven_GeneralIvenUI");
        if (go == null)
        {
            Debug.LogError("Not Found PF_Inven_GeneralIvenUI");
            return;
        }
        
        Inven_InventoryUI inven_inventoryUI = go.GetComponent<Inven_InventoryUI>();
        // Selects the unit at index 0 before the talk starts.
        inven_inventoryUI.PushUnit(0);
        
        
        TutorialTalkUI talk = ExTutorialManager.ShowTalkUI(3f, 0, 20020, 20021, 20022);
        talk.SetEndHandler(gameObject, "OnEndTalk_2");
    }
    
    public void Step6_Enter(StateParam param)
    {
        // Tutorial : 파일럿 장착화면으로 이동해보자.
        ExTutorialManager.ShowTutorialUI(8, gameObject, "OnCloseTutorialUI_3");
    }
    
    public void Step7_Enter(StateParam param)
    {
        TutorialTalkUI talk = ExTutorialManager.ShowTalkUI(1f, 0, 20023, -1, -1);
        talk.SetEndHandler(gameObject, "OnEndTalk_3");
    }
    
    public void Step8_Enter(StateParam param)
    {
        // Tutorial : 장착품이 있나? 눌러서 내 파일럿에 장착해보자.
        ExTutorialManager.ShowTutorialUI(9, gameObject, "OnCloseTutorialUI_4");
    }
    
    public void Step9_Enter(StateParam param)
    {
        // Without the item popup, the equip press, the sound and the talk are all skipped, and the
        // tutorial stays in Step9 unless OnSkip runs.
        GameObject go = GameObject.Find("PF_PopUp_ItemUI");
        if (go == null)
        {
            Debug.LogError("Not Found PF_PopUp_ItemUI");
            return;
        }
               
        PopUp_ItemUI popUp_ItemUI = go.GetComponent<PopUp_ItemUI>();
        popUp_ItemUI.PushEquipBtn();
        
        SndManager.PlaySnd((int)Database.GetSound.ItemEquip);
        
        TutorialTalkUI talk = ExTutorialManager.ShowTalkUI(3f, 0, 20024, -1, -1);
        talk.SetEndHandler(gameObject, "OnEndTalk_4");
    }
    
    /// <summary>
    /// Panel 15's close handler, OnCloseTutorialUI_5, closes the character info screen and leads to
    /// End.
    /// </summary>
    public void Step10_Enter(StateParam param)
    {
        // Tutorial : [X]를 눌러보자.
        ExTutorialManager.ShowTutorialUI(15, gameObject, "OnCloseTutorialUI_5");
    }
    
    /// <summary>
    /// Reached from OnSkip or OnCloseTutorialUI_5. TutorialAllSkip is 0 on a normal finish, and
    /// also after the skip choice that does not set it; in both cases step 4 is reported. Otherwise
    /// the full skip runs.
    /// </summary>
    public void End_Enter(StateParam param)
    {
        UIManager.m_CinemaSkipBtn.SetActive(false);
        ExTutorialManager.HideAllUIs();
        
        // [newbie]5-3. 5,4단계 완료후.
        if (SPlayerPrefs.GetInt("TutorialAllSkip") == 0)
            HttpSendHelper.Instance.SendMsg_TutorialStep(4);
        else
            ExTutorialManager.TutorialAllSkip();
          
        // Deactivation comes after the report or skip call.
        gameObject.SetActive(false);
    }
}
