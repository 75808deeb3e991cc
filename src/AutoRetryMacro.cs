/*
 * Runs an automatic replay loop as a singleton that presses game UI buttons for the player.
 * MacroON records the game mode and sets the step to the wait room. Outside code then calls the
 * *To* methods as screens appear. Each method acts only at its matching step, starting a coroutine
 * that finds that step's UI object by name, waits, sends it a button message and advances
 * m_CurrentStep. The result screen sets the step back to the wait room, and MacroOFF ends the
 * loop, refunding m_Cost unless play was entered.
 */
using UnityEngine;
using System.Collections;

public class AutoRetryMacro : MonoBehaviour
{
	const string NAME = "_AutoRetryMacro";

	/// <summary>
	/// Steps of one retry cycle in order. The values 0 to 3 index the per-mode name tables, so Min
	/// equals EnterWaitRoom and Max equals the table length, 4.
	/// </summary>
	public enum eRetryStepSinglePlay
	{
		None = -1,

		Min = 0,

		EnterWaitRoom = 0,
		SelectFriend,
		PlayGame,
		ClearStage,

		Max,
	};

	bool m_IsRunning = false;
	bool m_AutoRevive = false;

	/// <summary>
	/// Gold charged for the run. MacroOFF adds it back to the player's gold while m_bFirstEnter is
	/// still false.
	/// </summary>
	int m_Cost = 0;
	int m_currentRetryCnt = 0;

	eRetryStepSinglePlay m_CurrentStep = eRetryStepSinglePlay.None;

	EnumDefine.GameModeT m_CurrentGameModeT = EnumDefine.GameModeT.None;

	/// <summary>
	/// UI object names for STAGE mode, in enum order. Only this table names a friend list, so the
	/// friend-selection step has a named target only in this mode.
	/// </summary>
	string[] m_StepUI_Name_StageT = 
	{
		"PF_WaitRoom_SingleUI",		/*eRetryStepSinglePlay.EnterWaitRoom*/
		"PF_FriendSpawnList",	/*eRetryStepSinglePlay.SelectFriend*/
		"Button_AutoPlay",		/*eRetryStepSinglePlay.PlayGame*/
		"Panel_UI_12_Result"	/*eRetryStepSinglePlay.ClearStage*/
	};

	string[] m_StepUI_Name_DailyT = 
	{
		"PF_WaitRoom_PartyUI",		/*eRetryStepSinglePlay.EnterWaitRoom*/
		"",						/*eRetryStepSinglePlay.SelectFriend*/
		"Button_AutoPlay",		/*eRetryStepSinglePlay.PlayGame*/
		"Panel_UI_12_Result"	/*eRetryStepSinglePlay.ClearStage*/
	};

	string[] m_StepUI_Name_AdventT = 
	{
		"PF_WaitRoom_PartyUI",		/*eRetryStepSinglePlay.EnterWaitRoom*/
		"",						/*eRetryStepSinglePlay.SelectFriend*/
		"Button_AutoPlay",		/*eRetryStepSinglePlay.PlayGame*/
		"Panel_UI_12_Result"	/*eRetryStepSinglePlay.ClearStage*/
	};

	/// <summary>
	/// PrefabNameConvert uses this table for RAID mode.
	/// </summary>
	string[] m_StepUI_Name_ExtraT = 
	{
		"PF_WaitRoom_PartyUI",		/*eRetryStepSinglePlay.EnterWaitRoom*/
		"",						/*eRetryStepSinglePlay.SelectFriend*/
		"Button_AutoPlay",		/*eRetryStepSinglePlay.PlayGame*/
		"Panel_UI_12_Result"	/*eRetryStepSinglePlay.ClearStage*/
	};

    /// <summary>
    /// Delays in seconds before each step presses its button; being public, they can be tuned on
    /// the component. WF and NF set the first step's delay with and without friend selection.
    /// </summary>
    public float m_WaitTime_Step01WF = 0.5f;
    public float m_WaitTime_Step01NF = 1.5f;
    public float m_WaitTime_Step02   = 0.5f;
    public float m_WaitTime_Step03   = 0.5f;
    public float m_WaitTime_Step04   = 1f;

    public int GetMaxRetryCnt()
    {
        return m_MaxRetryCnt;
    }

    public int GetCurRetryCnt()
    {
        return m_currentRetryCnt;
    }

    public int GetCost()
    {
        return m_Cost;
    }

    public void SetCost(int cost)
    {
        m_Cost = cost;
    }

	public bool IsRunning()
	{
		return m_IsRunning;
	}

	public bool GetAutoRevive()
	{
		return m_AutoRevive;
	}

	public void SetAutoRevive(bool bFlag)
	{
		m_AutoRevive = bFlag;
	}

	public eRetryStepSinglePlay GetCurrnetStep()
	{
		return m_CurrentStep;
	}

	public void SetCurrnetStep(eRetryStepSinglePlay step)
	{
		m_CurrentStep = step;
	}
		
	public bool GetFirstEnter()
	{
		return m_bFirstEnter;
	}

	public void SetFirstEnter(bool bFlag)
	{
		m_bFirstEnter = bFlag;
	}
		
	#region Singleton
	private static AutoRetryMacro gInstance;
	/// <summary>
	/// Looks up the GameObject named NAME, creating it if absent, then reuses or adds this
	/// component. Awake keeps that object across scene loads, so the step state survives scene
	/// changes.
	/// </summary>
	public static AutoRetryMacro Instance
	{
		get
		{
			if(gInstance == null)
			{
				var NewObj = GameObject.Find(NAME);
				if (NewObj == null)
				{
					NewObj = new GameObject(NAME);
				}

				gInstance = NewObj.GetComponent<AutoRetryMacro>();
                if (gInstance == null)
                {
                    gInstance = NewObj.AddComponent<AutoRetryMacro>();
                }
			}
			
			return gInstance;
		}
	}
	
	void OnDestroy()
	{
	}

	void Awake()
	{
		DontDestroyOnLoad(this.gameObject);
	}
	#endregion
		
	private int m_MaxRetryCnt = 1;
	private bool m_bFirstEnter = false;
		
	/// <summary>
	/// Does nothing once play has been entered. With a friend it hands off to the friend-selection
	/// path, which itself acts only at EnterWaitRoom. Without one it jumps straight to PlayGame and
	/// marks the run as entered, so MacroOFF will not refund the cost.
	/// </summary>
	public void FirstEnterFunc(bool bWithFriend)
	{
		if(m_bFirstEnter)
			return;
		
        if (bWithFriend)
		{
			WaitRoomToSelectFriend();
		}
		else
		{
			m_CurrentStep = eRetryStepSinglePlay.PlayGame;
			m_bFirstEnter = true;
		}
	}

    /// <summary>
    /// Starts a cycle at EnterWaitRoom. The mode chosen here selects the name table for every later
    /// lookup.
    /// </summary>
    public void MacroON(EnumDefine.GameModeT gameMode)
    {
		SDebug.Log("MacroON");
		
		m_IsRunning = true;
		m_CurrentStep = eRetryStepSinglePlay.Min;
        m_CurrentGameModeT = gameMode;
    }

    public void MacroOFF(GameObject CheckMarkObj_Retry, GameObject CheckMarkObj_Revive)
    {
		SDebug.Log("MacroOFF.");
		
        //멈춤
		m_IsRunning = false;
		m_AutoRevive = false;

		//멈추면서 NoInputUI 끈다
		// The shared input blocker is a bundle panel with nothing keeping it across scene loads,
		// so after the first scene change GetCommonUI gives null (checked as the steps do).
		GameObject ForNoInputObj = UIManager.GetCommonUI(UIManager.CommonUI.PF_NoInputUI);
		if (ForNoInputObj != null)
			ForNoInputObj.SetActive(false);
		
		//자동 전투도 끊는다
		if(m_CurrentStep == eRetryStepSinglePlay.PlayGame || m_CurrentStep == eRetryStepSinglePlay.ClearStage)
		{
			// The auto-battle option is touched only at the steps reached after play has started.
			GameObject obj = GameObject.Find("Button_AutoOption");
			if(obj != null)
				obj.SetActive(false);
		}
		
        m_CurrentGameModeT = EnumDefine.GameModeT.None;
		
        //코스트 복구
        if(m_bFirstEnter == false)
        	PlayerDataManager.SetGold(PlayerDataManager.GetGold() + m_Cost);

        if (CheckMarkObj_Retry != null)
           CheckMarkObj_Retry.SetActive(false);
		//부활 체크
		if (CheckMarkObj_Revive != null)
			CheckMarkObj_Revive.SetActive(false);

		// Reset last, because the refund check above reads it.
		m_bFirstEnter = false;
    }
	
    /// <summary>
    /// These transition methods are ignored unless the macro is at the matching step, so calls made
    /// at the wrong stage do nothing.
    /// </summary>
    public void WaitRoomToSelectFriend()
    {
    	if(m_CurrentStep == eRetryStepSinglePlay.EnterWaitRoom)
    	{
			StartCoroutine(Corutine_Step01_WithFriend());
	   	}
    }
	
    public void WaitRoomToPlayGame()
    {
		if(m_CurrentStep == eRetryStepSinglePlay.EnterWaitRoom)
    	{
			StartCoroutine(Corutine_Step01_NoFriend());
	   	}
    }

    public void SelectFriendToPlayGame()
    {
        if (m_CurrentStep == eRetryStepSinglePlay.SelectFriend)
        {
            StartCoroutine(Corutine_Step02());
        }
    }

    public void PlayGameToClearStage()
    {
	   	if(m_CurrentStep == eRetryStepSinglePlay.PlayGame)
		{
			StartCoroutine(Corutine_Step03());
	   	}
    }
	
	public void ClearStageToWaitRoom()
	{
		if(m_CurrentStep == eRetryStepSinglePlay.ClearStage)
		{
			StartCoroutine(Corutine_Step04());
	   	}
	}
	
	IEnumerator Corutine_Step01_WithFriend()
	{
		// Yielding one frame means the lookup runs on the next frame, after the caller has
		// returned.
		yield return null;
		
		GameObject UIObj = GameObject.Find(PrefabNameConvert(m_CurrentStep));
		if (UIObj != null)
		{
			// With m_MaxRetryCnt at 1, any count of 1 or more stops here and shows the limit
			// popup. Its OK callback, RetryCntOver, presses the wait room's auto-retry button.
			if (m_currentRetryCnt >= m_MaxRetryCnt)
			{
				SDebug.Log("m_currentRetryCnt is Over : " + m_currentRetryCnt);

				UIHelper.PopupUI_SmallOk(5427/*입장 횟수를 모두 사용하였습니다.*/, RetryCntOver);
			}
			else
			{
				GameObject ForNoInputObj = UIManager.GetCommonUI(UIManager.CommonUI.PF_NoInputUI);
				if (ForNoInputObj != null)
					ForNoInputObj.SetActive(true);

				yield return new WaitForSeconds(m_WaitTime_Step01WF);

				// The step advances after the delay but before the press. Any
				// SelectFriendToPlayGame call made while the start button is handled already
				// passes its check.
				m_CurrentStep = eRetryStepSinglePlay.SelectFriend;

				UIObj.SendMessage("PushGameStartBtn");
			}
		}
	}
	
	IEnumerator Corutine_Step01_NoFriend()
	{
		yield return null;
		
		GameObject UIObj = GameObject.Find(PrefabNameConvert(m_CurrentStep));
		if (UIObj != null)
		{
			if (m_currentRetryCnt >= m_MaxRetryCnt)
			{
				SDebug.Log("m_currentRetryCnt is Over : " + m_currentRetryCnt);
				
				UIHelper.PopupUI_SmallOk(5427/*입장 횟수를 모두 사용하였습니다.*/, RetryCntOver);
			}
			else
			{
				GameObject ForNoInputObj = UIManager.GetCommonUI(UIManager.CommonUI.PF_NoInputUI);
				if (ForNoInputObj != null)
					ForNoInputObj.SetActive(true);

				// Here the step moves to PlayGame before the delay and skips SelectFriend
				// entirely.
				m_CurrentStep = eRetryStepSinglePlay.PlayGame;

				yield return new WaitForSeconds(m_WaitTime_Step01NF);
				
				UIObj.SendMessage("PushGameStartBtn");
			}
		}
	}
	
	IEnumerator Corutine_Step02()
	{
		yield return null;

		GameObject ForNoInputObj = UIManager.GetCommonUI(UIManager.CommonUI.PF_NoInputUI);
		
		if (ForNoInputObj != null)
			ForNoInputObj.SetActive(true);
		
		yield return new WaitForSeconds(m_WaitTime_Step02);
		
		// The lookup uses the SelectFriend entry after the delay. Only when it is found does the
		// run count as entered, which stops MacroOFF from refunding the cost.
		GameObject UIObj = GameObject.Find(PrefabNameConvert(m_CurrentStep));
		if (UIObj != null)
		{
			UIObj.SendMessage("PushStartBtn");

			m_bFirstEnter = true;
			m_CurrentStep = eRetryStepSinglePlay.PlayGame;
		}
		
		// Clears the input block whether or not the friend list was found, so the screen never
		// stays locked. The panel can be gone (see MacroOFF), which the step must survive.
		if (ForNoInputObj != null)
			ForNoInputObj.SetActive(false);
	}
	
	IEnumerator Corutine_Step03()
	{
	   	yield return null;
		//자동 전투 사용
		if(!UIManager.IsActiveAutoPlay())
		{
			UIManager.SetAutoPlayEnable(true);
			UIManager.RefreshAutoPlayBtn();
		}
		
		// This step presses no button. It moves on to ClearStage whether or not auto-play was
		// already on, so the result screen can continue the loop.
		m_CurrentStep = eRetryStepSinglePlay.ClearStage;
	}
	
	IEnumerator Corutine_Step04()
	{
		yield return null;
		
		GameObject ForNoInputObj = UIManager.GetCommonUI(UIManager.CommonUI.PF_NoInputUI);
		
		GameObject UIObj = GameObject.Find(PrefabNameConvert(m_CurrentStep));
		if (UIObj != null)
		{
			if (ForNoInputObj != null)
				ForNoInputObj.SetActive(true);
			
			yield return new WaitForSeconds(m_WaitTime_Step04);
			
			UIObj.SendMessage("PushRetryBtn");
			// Returns to EnterWaitRoom, so the next wait-room call starts another retry.
			m_CurrentStep = eRetryStepSinglePlay.Min;
		}
		
		if (ForNoInputObj != null)
			ForNoInputObj.SetActive(false);
	}
	
	/// <summary>
	/// Looks up the UI for the current step, which is the wait room when reached from the limit
	/// popup, and presses its auto-retry button.
	/// </summary>
	void RetryCntOver()
	{
		GameObject UIObj = GameObject.Find(PrefabNameConvert(m_CurrentStep));
		if (UIObj != null)
		{
			UIObj.SendMessage("PushAutoRetryBtn");
		}
	}

	public void AutoRevive()
	{
	}

	/// <summary>
	/// Waits 0.3 seconds, then presses the rebirth button on the single-play death popup if it is
	/// present.
	/// </summary>
	IEnumerator Corutine_Revive()
	{
		yield return new WaitForSeconds(0.3f);

		GameObject DeadPopupUI = GameObject.Find("PopUpInDeadUISingle");
		if (DeadPopupUI != null)
		{
			DeadPopupUI.SendMessage("PushRebirthBtn");
		}
	}
	
	/// <summary>
	/// Returns false only when the count exceeds the maximum. With a maximum of 1, a count of 1
	/// gives true and 2 gives false, while the step coroutines stop at greater-or-equal.
	/// </summary>
	public bool RetryCountCheck()
	{
		if(m_currentRetryCnt > m_MaxRetryCnt)
			return false;
		
		return true;
	}
	
	public void BonusCheck(GameObject popup)
	{
		if (popup != null)
		{
			StartCoroutine(Coroutine_BonusCheck(popup));
		}
	}
	
	/// <summary>
	/// Presses OK on the given bonus popup one second after BonusCheck, which ignores a null popup.
	/// </summary>
	IEnumerator Coroutine_BonusCheck(GameObject popup)
	{
		yield return new WaitForSeconds(1.0f);

		popup.SendMessage("PushOk");
	}
	
	/// <summary>
	/// Picks the table by the mode set in MacroON, then indexes it by the step value. For example,
	/// STAGE with SelectFriend (1) gives "PF_FriendSpawnList".
	/// </summary>
	public string PrefabNameConvert(eRetryStepSinglePlay Step)
	{
        if (m_CurrentGameModeT == EnumDefine.GameModeT.STAGE)
        {
            return m_StepUI_Name_StageT[(int)Step];
        }
        else if (m_CurrentGameModeT == EnumDefine.GameModeT.DAILY)
        {
            return m_StepUI_Name_DailyT[(int)Step];
        }
        else if (m_CurrentGameModeT == EnumDefine.GameModeT.ADVENT)
        {
            return m_StepUI_Name_AdventT[(int)Step];
        }
        else if (m_CurrentGameModeT == EnumDefine.GameModeT.RAID)
        {
            return m_StepUI_Name_ExtraT[(int)Step];
        }

		// Any other mode, including None after MacroOFF, yields no name.
		return null;
	}
    
    // Update is called once per frame
	void Update()
	{
	}
}
