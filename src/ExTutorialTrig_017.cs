using UnityEngine;

// 태투리얼 17 - 레이드 보스 튜토리얼 2
public class ExTutorialTrig_017 : _BaseTrig
{

	/// <summary>
	/// Step2 has no member; the Step3 talk plays the part the comments call Step2, so names are one
	/// ahead of the comments.
	/// </summary>
	public enum eState
	{ 
		Sleep,				// 대기
		Step1,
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

		// Only Step1 polls each frame; later steps advance from talk or tutorial UI callbacks
		// named by string.
		RegistState((int)eState.Step1, Step1_Enter, Step1_Update);
		RegistState((int)eState.Step3, Step3_Enter, null);
		RegistState((int)eState.Step4, Step4_Enter, null);
		RegistState((int)eState.Step5, Step5_Enter, null);
		RegistState((int)eState.Step6, Step6_Enter, null);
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
		// Both choices end this tutorial; only the first sets TutorialAllSkip, which End_Enter
		// uses to skip all remaining tutorials.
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
		// Step 6 : 레이드 버튼 실행시키기.
		ExTutorialManager.GetLobbyScene().PushRaidBtn();
		SndManager.PlaySnd (155);

		ChangeState((int)eState.End);
	}

	/////////////////////////////////////////////////////////////////////////
	public void Step1_Enter(StateParam param)
	{
	}

	public void Step1_Update(float delta)
	{
		GameObject bottomMenu = ExTutorialManager.GetLobbyScene().GetBaseBottomMenuUI();
		// A hidden bottom menu disables this trigger instead of waiting, so it has to be
		// re-enabled and triggered again.
		if (bottomMenu != null && bottomMenu.activeSelf == false)
		{
			SDebug.Log("------ Delayed Tutorial 17");
			this.gameObject.SetActive(false);
			return;
		}

		// Step1 jumps straight to Step3 once no lobby popup is open, since there is no Step2.
		if(ExTutorialManager.GetLobbyScene().IsOpenLobbyPopupUI() == false)
		{
			ChangeState((int)eState.Step3);
			return;
		}
	}

	/////  Step2 : 레이드 대화
	public void Step3_Enter(StateParam param)
	{
		UIManager.ShowCinemaSkipBtn(this.gameObject, "OnSkip");
		TutorialTalkUI talkUI = ExTutorialManager.ShowTalkUI(2.0f, 0, 20093);
		talkUI.SetEndHandler(this.gameObject, "OnEndTalk_1");
	}


	public void Step4_Enter(StateParam param)
	{
		ExTutorialManager.ShowTutorialUI(0, this.gameObject, "OnCloseTutorialUI_1");
	}

	public void Step5_Enter(StateParam param)
	{
		// On a missing panel the step returns without setting a handler, so only the skip button
		// can leave Step5.
		GameObject targetObject = GameObject.Find("Panel_UI_02_BaseBottomMenu");
		if (targetObject == null)
		{
			Debug.LogError("Not Found Panel_UI_02_BaseBottomMenu");
			return;
		}
		
		// Called by name through SendMessage; renaming the panel method breaks this silently.
		targetObject.SendMessage("PushBattleBtn");
		SndManager.PlaySnd (33);
		
		TutorialTalkUI talkUI = ExTutorialManager.ShowTalkUI(1.0f, 0, 20094);
		talkUI.SetEndHandler(this.gameObject, "OnEndTalk_2");
	}

	public void Step6_Enter(StateParam param)
	{
		// Closing this UI runs OnCloseTutorialUI_2, which presses the raid button and ends the
		// tutorial.
		ExTutorialManager.ShowTutorialUI(36, this.gameObject, "OnCloseTutorialUI_2");
	}

	public void End_Enter(StateParam param)
	{
		UIManager.m_CinemaSkipBtn.SetActive(false);
		ExTutorialManager.HideAllUIs();
		if(SPlayerPrefs.GetInt("TutorialAllSkip") == 0)
		{
			// Reports step 18 only when all-skip was not chosen.
			HttpSendHelper.Instance.SendMsg_TutorialStep(18);
		}
		else
		{
			ExTutorialManager.TutorialAllSkip();
		}
		this.gameObject.SetActive(false);
	}
}
