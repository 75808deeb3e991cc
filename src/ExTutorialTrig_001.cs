/*
 * Runs a lobby tutorial as a chain of states that Init registers, from waiting for lobby popups to
 * close through to pressing the game-start button for the player. Each talk or panel is given this
 * object and the name of a public OnEndTalk_N or OnCloseTutorialUI_N method, and that method's
 * ChangeState call picks the next step, so the order of steps is set by those handlers rather than
 * by the Enter methods. Step1, Step5 and Step7 also register update functions that move on by
 * themselves. OnSkip, wired to the skip button shown in Step2, leads to End, which hides the
 * tutorial UI, reports progress or runs the full skip, and then deactivates this object.
 */
using UnityEngine;

public class ExTutorialTrig_001 : _BaseTrig
{
    /// <summary>
    /// Only Sleep, Step1 and Step2 have fixed values; the rest count on from there, so Step2_1 is 3
    /// and End is 12. Unity serializes m_InitState by its number, so inserting a member shifts
    /// every later value and changes which state a saved m_InitState names.
    /// </summary>
    public enum eState
    {
        Sleep		= 0,
        Step1		= 1,
        Step2		= 2,
        Step2_1    ,
        Step3      ,
        Step4      ,
        Step5      ,
        Step6      ,
        Step7      ,
        Step7_1    ,
        Step8      ,
        Step9      ,
        End        ,
    }
    
    /// <summary>
    /// State entered at the end of Init; Sleep has no handlers registered here, and OnAction is
    /// what starts the chain at Step1.
    /// </summary>
    public eState m_InitState;
    public GameObject[] m_ActionTriggers;
    
    /// <summary>
    /// The registrations come before ChangeState so that the state it enters already has its
    /// handlers; states without an update function only move on when a handler calls ChangeState.
    /// </summary>
    public override void Init()
    {
        base.Init();
        RegistState((int)eState.Step1, new StateFunc.EnterFunc(Step1_Enter), new StateFunc.UpdateFunc(Step1_Update));
        RegistState((int)eState.Step2, new StateFunc.EnterFunc(Step2_Enter));
        RegistState((int)eState.Step2_1, new StateFunc.EnterFunc(Step2_1_Enter));
        RegistState((int)eState.Step3, new StateFunc.EnterFunc(Step3_Enter));
        RegistState((int)eState.Step4, new StateFunc.EnterFunc(Step4_Enter));
        RegistState((int)eState.Step5, new StateFunc.EnterFunc(Step5_Enter), new StateFunc.UpdateFunc(Step5_Update));
        RegistState((int)eState.Step6, new StateFunc.EnterFunc(Step6_Enter));
        RegistState((int)eState.Step7, new StateFunc.EnterFunc(Step7_Enter), new StateFunc.UpdateFunc(Step7_Update));
        RegistState((int)eState.Step7_1, new StateFunc.EnterFunc(Step7_1_Enter));
        RegistState((int)eState.Step8, new StateFunc.EnterFunc(Step8_Enter));
        RegistState((int)eState.Step9, new StateFunc.EnterFunc(Step9_Enter));
        RegistState((int)eState.End, new StateFunc.EnterFunc(End_Enter));
        
        ChangeState((int)m_InitState);        
    }
    
    public override void OnAction()
    {
        ChangeState((int)eState.Step1);
    }
    
    /// <summary>
    /// Both popup choices end the tutorial; the first also stores TutorialAllSkip as 1, which makes
    /// End_Enter call ExTutorialManager.TutorialAllSkip instead of reporting step 2. In this class
    /// only these two delegates change to End.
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
    
    /// <summary>
    /// The talk in Step2_Enter names this method by string, so renaming it means changing that
    /// string too.
    /// </summary>
    public void OnEndTalk_1()
    {
        ChangeState((int)eState.Step2_1);
    }
    
    public void OnCloseTutorialUI_1()
    {
        ChangeState((int)eState.Step3);
    }
    
    public void OnCloseTutorialUI_2()
    {
        ChangeState((int)eState.Step4);
    }
    
    public void OnCloseTutorialUI_3()
    {
        ChangeState((int)eState.Step5);
    }
    
    public void OnCloseTutorialUI_4()
    {
        ChangeState((int)eState.Step7);
    }
    
    public void OnEndTalk_2()
    {
        ChangeState((int)eState.Step8);
    }
    
    public void OnCloseTutorialUI_5()
    {
        ChangeState((int)eState.Step9);
    }
    
    public void Step1_Enter(StateParam param)
    {
    }
    
    /// <summary>
    /// Returns early on every frame while a lobby popup is open; on the first update that finds
    /// none it moves to Step2.
    /// </summary>
    public void Step1_Update(float delta)
    {
        if (ExTutorialManager.GetLobbyScene().IsOpenLobbyPopupUI() == true)
            return;
        
        ChangeState((int)eState.Step2);
    }

    public void Step2_Enter(StateParam param)
    {
        // Skip button wired to OnSkip; Step7 hides it and shows it again, and End_Enter hides it.
        UIManager.ShowCinemaSkipBtn(gameObject, "OnSkip");
        TutorialTalkUI talk = ExTutorialManager.ShowTalkUI(1f, 0, 20090, 20091, -1);
        talk.SetEndHandler(gameObject, "OnEndTalk_1");
    }

    public void Step2_1_Enter(StateParam param)
    {
        // Tutorial : 완성된 장비를 착용해보자!
        // Tutorial : 튜토리얼을 완료하면 핵심 전략(farm)에 진입할 수 있어.
        ExTutorialManager.ShowTutorialUI(0, gameObject, "OnCloseTutorialUI_1");
    }

    public void Step3_Enter(StateParam param)
    {
        // If the bottom menu is missing, the method returns before any panel is shown, so no close
        // handler is set up and only OnSkip can move the tutorial on.
        GameObject go = GameObject.Find("Panel_UI_02_BaseBottomMenu");
        if (go == null)
        {
            Debug.LogError("Not Found Panel_UI_02_BaseBottomMenu");
            return;
        }
        
        go.SendMessage("PushBattleBtn");
        SndManager.PlaySnd((int)Database.GetSound.BtnPopOpen);
        // Tutorial : 도전 탭에서 '출발'을 누르면, '영초 마을'으로 이동 할 수 있어.
        ExTutorialManager.ShowTutorialUI(1, gameObject, "OnCloseTutorialUI_2");        
    }
    
    public void Step4_Enter(StateParam param)
    {
        ExTutorialManager.GetLobbyScene().PushGoDungeonBtn();
        
        // Tutorial : 영초 마을의 하단 스테이지부터 진행해볼까?
        ExTutorialManager.ShowTutorialUI(2, gameObject, "OnCloseTutorialUI_3");
    }
    
    public void Step5_Enter(StateParam param)
    {
        // On a missing stage UI or SelectStageExUI, NodeTouchForce is not called, but Step5_Update
        // still moves on to Step6.
        GameObject go = ExTutorialManager.GetLobbyScene().GetSelectStageUI();
        if (go == null)
        {
            Debug.LogError("stageUI is null");
            return;
        }
        
        SelectStageExUI selectStageExUI = go.GetComponent<SelectStageExUI>();
        if (selectStageExUI == null)
        {
            Debug.LogError("Not Found SelectStageExUI");
            return;
        }
                
        selectStageExUI.NodeTouchForce(1);        
    }
    
    /// <summary>
    /// m_StateTimer comes from the base class; starting from zero, one frame with a delta of 0.016
    /// already passes 0.01, so Step6 follows within about one update.
    /// </summary>
    public void Step5_Update(float delta)
    {
        m_StateTimer += delta;
        if (m_StateTimer >= 0.01f)
        {
            ChangeState((int)eState.Step6);
        }
    }
    
    public void Step6_Enter(StateParam param)
    {
        // Tutorial : 생성된 스테이지를 선택하자!
        ExTutorialManager.ShowTutorialUI(3, gameObject, "OnCloseTutorialUI_4");
    }
    
    public void Step7_Enter(StateParam param)
    {
        ExTutorialManager.GetLobbyScene().GetSelectStageUI().SendMessage("PushSinglePlayBtn");
        // The skip button stays hidden while Step7_Update waits.
        UIManager.m_CinemaSkipBtn.SetActive(false);
    }
    
    public void Step7_Update(float delta)
    {
        // Step7 is left only once the story-mode UI reports closed, and the skip button is turned
        // back on first; if that UI is not open on the first update, the move happens at once.
        if (ExTutorialManager.GetLobbyScene().IsOpenStoryModeUI() == false)
        {
            UIManager.m_CinemaSkipBtn.SetActive(true);
            
            ChangeState((int)eState.Step7_1);
        }
    }
    
    public void Step7_1_Enter(StateParam param)
    {
        TutorialTalkUI talk = ExTutorialManager.ShowTalkUI(1f, 0, 20092, -1, -1);
        talk.SetEndHandler(gameObject, "OnEndTalk_2");
    }
    
    public void Step8_Enter(StateParam param)
    {
        // Tutorial : 출발준비가 완료되면 '출발'을 누르자!
        ExTutorialManager.ShowTutorialUI(4, gameObject, "OnCloseTutorialUI_5");        
    }
    
    public void Step9_Enter(StateParam param)
    {
        // Presses game start and reports step 2; nothing here calls ChangeState, so the chain
        // stops in Step9 unless OnSkip runs.
        ExTutorialManager.GetLobbyScene().GetWaitRoom_SingleUI().SendMessage("PushGameStartBtn");

        // [newbie]2-3. 출발 버튼을 클릭할 때.
        HttpSendHelper.Instance.SendMsg_TutorialStep(2);
    }
    
    /// <summary>
    /// Reached through either OnSkip choice. TutorialAllSkip, set only by the first choice, selects
    /// between reporting step 2 and running the full skip, and the object is disabled only after
    /// that call.
    /// </summary>
    public void End_Enter(StateParam param)
    {
        UIManager.m_CinemaSkipBtn.SetActive(false);
        ExTutorialManager.HideAllUIs();

        // [newbie]2-3. 출발 버튼을 클릭할 때.
        if (SPlayerPrefs.GetInt("TutorialAllSkip") == 0)
            HttpSendHelper.Instance.SendMsg_TutorialStep(2);
        else
            ExTutorialManager.TutorialAllSkip();
            
        gameObject.SetActive(false);
    }
}
