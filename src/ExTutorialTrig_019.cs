using UnityEngine;

// 태투리얼 19 - 신화의 시작 & 개전(보스) 화면 튜토리얼
public class ExTutorialTrig_019 : _BaseTrig
{

	/// <summary>
	/// There is no Step2; the comments' step numbers run one behind these names.
	/// </summary>
	public enum eState
	{ 
		Sleep,				// 대기
		Step1,
		Step3,
		Step4,
		Step5,
		Step6,
		Step7,
		End,
	};

	public eState m_InitState;


	public GameObject[] m_ActionTriggers;

	// EX_: 이러한 함수로 StateMachine을 구성하라.
	public override void Init()
	{
		base.Init();
		
		// Only Step1 polls; later steps advance through string-named callbacks from the talk and
		// tutorial UIs.
		RegistState((int)eState.Step1, Step1_Enter, Step1_Update);
		RegistState((int)eState.Step3, Step3_Enter, null);
		RegistState((int)eState.Step4, Step4_Enter, null);
		RegistState((int)eState.Step5, Step5_Enter, null);
		RegistState((int)eState.Step6, Step6_Enter, null);
		RegistState((int)eState.Step7, Step7_Enter, null);
		RegistState((int)eState.End, End_Enter, null);
		
		ChangeState((int)m_InitState);
	}

	// Action을 받음.
	public override void OnAction()
	{
		ChangeState((int)eState.Step1);
	}


	public void OnSkip()
	{
		// Either choice ends the tutorial; only the first sets TutorialAllSkip, which End_Enter
		// reads.
		UIHelper.PopupUI_SmallSellEX2(
			()=>
			{
				SPlayerPrefs.SetInt("TutorialAllSkip", 1);
				ChangeState((int)eState.End);
			}, ()=>
			{
				ChangeState((int)eState.End);
			},
			null, 5551, false, 5551, true, 301, true, 5552, false, null);
	}
	
	// Step2
	public void OnEndTalk_1()
	{
		ChangeState((int)eState.Step4);
	}
	
	// Step3
	public void OnCloseTutorialUI_1()
	{
		ChangeState((int)eState.Step5);
	}
	
	// Step4
	public void OnEndTalk_2()
	{
		ChangeState((int)eState.Step6);
	}
	
	// Step5
	public void OnCloseTutorialUI_2()
	{
		ChangeState((int)eState.Step7);
	}
	/// <summary>
	/// Opens the adventure quest list and then ends the tutorial.
	/// </summary>
	public void OnCloseTutorialUI_3()
	{
		// Step 6 : 이벤트(모험) 버튼 실행시키기.
		ExTutorialManager.GetLobbyScene().PushAdventQuestList();
		SndManager.PlaySnd (33);
		ChangeState((int)eState.End);
	}
	
	/////////////////////////////////////////////////////////////////////////
	public void Step1_Enter(StateParam param)
	{
	}
	
	public void Step1_Update(float delta)
	{
		// A hidden bottom menu disables the trigger rather than waiting; the log text names
		// tutorial 17.
		GameObject bottomMenu = ExTutorialManager.GetLobbyScene().GetBaseBottomMenuUI();
		if (bottomMenu != null && bottomMenu.activeSelf == false)
		{
			SDebug.Log("------ Delayed Tutorial 17");
			this.gameObject.SetActive(false);
			return;
		}

		// Dialogue starts only once no lobby popup is open.
		if(ExTutorialManager.GetLobbyScene().IsOpenLobbyPopupUI() == false)
		{
			ChangeState((int)eState.Step3);
			return;
		}
	}
	
	/////  Step2 : 이벤트(모험) 대화
	public void Step3_Enter(StateParam param)
	{
		UIManager.ShowCinemaSkipBtn(this.gameObject, "OnSkip");
		TutorialTalkUI talkUI = ExTutorialManager.ShowTalkUI(2.0f, 0, 20098);
		talkUI.SetEndHandler(this.gameObject, "OnEndTalk_1");
	}
	
	public void Step4_Enter(StateParam param)
	{
		ExTutorialManager.ShowTutorialUI(0, this.gameObject, "OnCloseTutorialUI_1");
	}
	
	public void Step5_Enter(StateParam param)
	{
		// Without the panel, Step5 sets no handler and can only be left by skipping.
		GameObject targetObject = GameObject.Find("Panel_UI_02_BaseBottomMenu");
		if (targetObject == null)
		{
			Debug.LogError("Not Found Panel_UI_02_BaseBottomMenu");
			return;
		}
		
		targetObject.SendMessage("PushBattleBtn");
		SndManager.PlaySnd (33);
		
		TutorialTalkUI talkUI = ExTutorialManager.ShowTalkUI(1.0f, 0, 20099);
		talkUI.SetEndHandler(this.gameObject, "OnEndTalk_2");
	}
	
	public void Step6_Enter(StateParam param)
	{
		ExTutorialManager.ShowTutorialUI(34, this.gameObject, "OnCloseTutorialUI_2");
	}
	public void Step7_Enter(StateParam param)
	{
		// Presses the event battle button first so tutorial UI 38 opens over that screen.
		ExTutorialManager.GetLobbyScene().PushEventBattleBtn();
		SndManager.PlaySnd (155);
		ExTutorialManager.ShowTutorialUI(38, this.gameObject, "OnCloseTutorialUI_3");
	}
	
	public void End_Enter(StateParam param)
	{		
		UIManager.m_CinemaSkipBtn.SetActive(false);
		ExTutorialManager.HideAllUIs();
		// Reports step 20 when all-skip was not chosen; otherwise the all-skip path runs.
		if(SPlayerPrefs.GetInt("TutorialAllSkip") == 0)
		{
			HttpSendHelper.Instance.SendMsg_TutorialStep(20);
		}
		else
		{
			ExTutorialManager.TutorialAllSkip();
		}
		this.gameObject.SetActive(false);
	}
}
