/*
 * Runs a village tutorial as a state machine. Init registers an enter handler for each step, plus
 * a per-frame update for Step1, then enters m_InitState. OnAction jumps to Step1, which waits for
 * the lobby to be ready before starting Step2. Steps 2 to 6 each open a talk or tutorial UI, and
 * each UI calls back a named method on this object that moves to the next step. End closes the
 * UIs, then either reports step 17 or runs the all-skip path, and deactivates the object.
 */
using UnityEngine;

// 태투리얼 16 - Village에 튜토리얼 버튼 추가
public class ExTutorialTrig_016 : _BaseTrig
{

	public enum eState
	{ 
		Sleep,				// 대기
		Step1,
		Step2,
		Step3,
		Step4,
		Step5,
		Step6,
		End,
	};

	public eState m_InitState;


	public GameObject[] m_ActionTriggers;

	// EX_: 이러한 함수로 StateMachine을 구성하라.
	public override void Init()
	{
		base.Init();
		
		RegistState((int)eState.Step1, Step1_Enter, Step1_Update);
		RegistState((int)eState.Step2, Step2_Enter, null);
		RegistState((int)eState.Step3, Step3_Enter, null);
		RegistState((int)eState.Step4, Step4_Enter, null);
		RegistState((int)eState.Step5, Step5_Enter, null);
		RegistState((int)eState.Step6, Step6_Enter, null);
		RegistState((int)eState.End, End_Enter, null);
		
		// Sleep has no registered handlers, so starting in Sleep leaves the trigger waiting for
		// OnAction.
		ChangeState((int)m_InitState);
	}

	// Action을 받음.
	public override void OnAction()
	{
		ChangeState((int)eState.Step1);
	}

	public void OnSkip()
	{
		// Both callbacks end the tutorial, but only the first one sets TutorialAllSkip. End_Enter
		// reads that flag to choose between the full skip and reporting step 17.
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

	// STEP2
	public void OnEndTalk_1()
	{
		ChangeState((int)eState.Step3);
	}

	// Step3
	public void OnCloseTutorialUI_1()
	{
		ChangeState((int)eState.Step4);
	}

	// Step4
	public void OnEndTalk_2()
	{
		ChangeState((int)eState.Step5);
	}

	// Step5
	public void OnCloseTutorialUI_2()
	{
		// Step 6 : 이벤트 버튼 실행시키기.
		ChangeState((int)eState.Step6);
	}

	// step6
	public void OnEndTalk_3()
	{
		// Step 7 : 종료
		ChangeState((int)eState.End);
	}


	/////////////////////////////////////////////////////////////////////////
	public void Step1_Enter(StateParam param)
	{
	}

	public void Step1_Update(float delta)
	{
		GameObject bottomMenu = ExTutorialManager.GetLobbyScene().GetBaseBottomMenuUI();
		if (bottomMenu != null && bottomMenu.activeSelf == false)
		{
			SDebug.Log("------ Delayed Tutorial 16");
			// Deactivating the object stops the trigger while the bottom menu is hidden. The early
			// return skips the popup check.
			this.gameObject.SetActive(false);
			return;
		}

		if(ExTutorialManager.GetLobbyScene().IsOpenLobbyPopupUI() == false)
		{
			ChangeState((int)eState.Step2);
			return;
		}
	}

	///  Step2 : 레이드 대화
	public void Step2_Enter(StateParam param)
	{
		UIManager.ShowCinemaSkipBtn(this.gameObject, "OnSkip");
		TutorialTalkUI talkUI = ExTutorialManager.ShowTalkUI(2.0f, 0, 20082, 20083);
		// The handler is given as a method name on this object, so renaming OnEndTalk_1 would
		// break the chain of steps.
		talkUI.SetEndHandler(this.gameObject, "OnEndTalk_1");
	}

	public void Step3_Enter(StateParam param)
	{
		ExTutorialManager.ShowTutorialUI(0, this.gameObject, "OnCloseTutorialUI_1");
	}

	public void Step4_Enter(StateParam param)
	{
		GameObject targetObject = GameObject.Find("Panel_UI_02_BaseBottomMenu");
		if (targetObject == null)
		{
			// If the panel is missing, no talk UI is shown and no handler is set, so the state
			// never advances past Step4.
			Debug.LogError("Not Found Panel_UI_02_BaseBottomMenu");
			return;
		}

		targetObject.SendMessage("PushBattleBtn");
		SndManager.PlaySnd (33);

		TutorialTalkUI talkUI = ExTutorialManager.ShowTalkUI(1.0f, 0, 20084, 20085);
		talkUI.SetEndHandler(this.gameObject, "OnEndTalk_2");
	}

	public void Step5_Enter(StateParam param)
	{
		ExTutorialManager.ShowTutorialUI(34, this.gameObject, "OnCloseTutorialUI_2");
	}

	public void Step6_Enter(StateParam param)
	{
		ExTutorialManager.GetLobbyScene().PushEventBattleBtn();
		SndManager.PlaySnd (155);

		TutorialTalkUI talkUI = ExTutorialManager.ShowTalkUI(2.0f, 0, 20086, 20087,20088);
		talkUI.SetEndHandler(this.gameObject, "OnEndTalk_3");
	}


	public void End_Enter(StateParam param)
	{
		UIManager.m_CinemaSkipBtn.SetActive(false);
		ExTutorialManager.HideAllUIs();

		// A value of 0 means the confirm button in OnSkip never set the flag.
		if(SPlayerPrefs.GetInt("TutorialAllSkip") == 0)
		{
			HttpSendHelper.Instance.SendMsg_TutorialStep(17);
		}
		else
		{
			ExTutorialManager.TutorialAllSkip();
		}
		this.gameObject.SetActive(false);
	}
}
