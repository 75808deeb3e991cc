/*
 * Drives a step-numbered tutorial from static state. Hooks for lobby entry, game entry, battle
 * result, tutorial end, inventory exit and single-room entry each check the current step id and
 * stage progress; on a match, DoTutorial loads that step's trigger prefab and fires it. ShowTalkUI
 * and ShowTutorialUI create UI prefabs lazily, cache them, and parent them under the UI camera, so
 * only one cached tutorial UI stays current. The step id changes only through InitTutorialId and
 * SetTutorialId, never inside the hooks.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public static class ExTutorialManager
{
	/// <summary>
	/// Trigger prefab for the current step and its live instance. IsActiveTutorial reads the
	/// instance.
	/// </summary>
	private static GameObject				m_TrigSource = null;
	private static GameObject				m_TrigObj = null;
	private static LobbyScene				m_LobbyScene = null;
	private static GameScene				m_GameScene = null;

	// UIs
	private static GameObject[] 			m_UISources = null;
	/// <summary>
	/// The one tutorial UI currently shown. ShowTutorialUI hides it before replacing it.
	/// </summary>
	private static GameObject				m_CurUI = null;

	private static bool						m_bInit = false;
	/// <summary>
	/// Current tutorial step. Zero or below makes DoTutorial return false without loading anything.
	/// </summary>
	private static int						m_TutorialId = 0;

	/// <summary>
	/// Tutorial UI instances keyed by source index, reused by later ShowTutorialUI calls with the
	/// same id.
	/// </summary>
	private static Dictionary<int, GameObject>	m_UIs = new Dictionary<int, GameObject>();

	// TalkUI
	private static GameObject				m_TalkUISrc = null;
	private static GameObject				m_TalkUI = null;	

	/// <summary>
	/// Full reset before a reload. It clears the init flag and scene references, then lets Clean
	/// drop the UI caches; the step id survives.
	/// </summary>
	public static void CleanForReload()
	{
		ExTutorialManager.m_bInit = false;
		ExTutorialManager.m_TrigSource = null;
		ExTutorialManager.m_TrigObj = null;
		ExTutorialManager.m_LobbyScene = null;
		ExTutorialManager.m_GameScene = null;
		ExTutorialManager.Clean();
	}


	/// <summary>
	/// Returns early once the flag is set; otherwise it does the same resets as CleanForReload.
	/// </summary>
	public static void Init()
	{
		if(ExTutorialManager.m_bInit == true)
			return;

		ExTutorialManager.m_TrigSource = null;
		ExTutorialManager.m_TrigObj = null;
		ExTutorialManager.m_LobbyScene = null;
		ExTutorialManager.m_GameScene = null;

		ExTutorialManager.Clean();
	}
	
	/// <summary>
	/// Only drops references, so cached UI objects are not destroyed here. m_GameScene is left as
	/// it is.
	/// </summary>
	public static void Clean()
	{
		ExTutorialManager.m_CurUI = null;
		ExTutorialManager.m_UIs.Clear();
		ExTutorialManager.m_UISources = null;

		ExTutorialManager.m_TalkUI = null;
		ExTutorialManager.m_TalkUISrc = null;

		ExTutorialManager.m_TrigObj = null;
		ExTutorialManager.m_TrigSource = null;

		ExTutorialManager.m_LobbyScene = null;
	}

	/// <summary>
	/// Same as SetTutorialId, plus a log line.
	/// </summary>
	public static void InitTutorialId(int tutorialId)
	{
		m_TutorialId = tutorialId;

		SDebug.Log("Init TutorialId: " + tutorialId);
	}

	public static void SetTutorialId(int tutorialId)
	{
		m_TutorialId = tutorialId;
	}

	/// <summary>
	/// Strictly greater than 14, so this holds from step 15 onward.
	/// </summary>
	public static bool IsClearSubWeaponTutorial()
	{
		if(m_TutorialId > 14)
			return true;
		
		return false;
	}

	/// <summary>
	/// Holds from step 11 onward. TutorialAllSkip uses it to choose the step value it reports.
	/// </summary>
	public static bool IsClearGachaTutorial()
	{
		if(m_TutorialId >= 11)
			return true;
		
		return false;
	}
	
	/// <summary>
	/// On each lobby entry it applies the skip flag, stores the scene, resets UI sources, then
	/// fires the current step only if its stage gate holds. For example, step 3 fires once stage 1
	/// is cleared, while step 1 fires only while stage 1 is not cleared.
	/// </summary>
	public static void OnEnterLobby(LobbyScene lobbyScene)
	{
		// TutorialAllSkip does not touch m_TutorialId, so the step checks below still run after
		// it.
		if(SPlayerPrefs.GetInt("TutorialAllSkip") == 1)
		{
			ExTutorialManager.TutorialAllSkip();		
		}

		m_LobbyScene = lobbyScene;
		// Runs on every lobby entry, so UI sources loaded earlier are forgotten and reloaded on
		// demand.
		ExTutorialManager.InitUISources();

		if(m_TutorialId == 1)
		{
			if(CommonHelper.IsClearStage(1) == false)
			{
				ExTutorialManager.DoTutorial();
			}
		}
		else if(m_TutorialId == 3)	// 무기 레벨 업
		{
			if(CommonHelper.IsClearStage(1) == true)
			{
				ExTutorialManager.DoTutorial();
			}					
		}
		else if(m_TutorialId == 5)	// 보조무기 강화
		{
			if(CommonHelper.IsClearStage(2) == true)
			{
				ExTutorialManager.DoTutorial();
			}						
		}
		else if(m_TutorialId == 8)	// 장비 착용
		{
			if(CommonHelper.IsClearStage(2) == true)
			{
				ExTutorialManager.DoTutorial();
			}						
		}
		else if(m_TutorialId == 10)	// 멀티플레이 진행
		{
			if(CommonHelper.IsClearStage(3) == true)
			{
				ExTutorialManager.DoTutorial();
			}						
		}
		else if(m_TutorialId == 12)	// 보조무기 뽑기
		{
			if(CommonHelper.IsClearStage(4) == true)
			{
				ExTutorialManager.DoTutorial();
			}						
		}
		else if(m_TutorialId == 14)	// 보조무기 배우기
		{
			if(CommonHelper.IsClearStage(5) == true)
			{
				ExTutorialManager.DoTutorial();
			}						
		}
		else if(m_TutorialId == 15)	// 미션
		{
			if(CommonHelper.IsClearStage(6) == true)
			{
				ExTutorialManager.DoTutorial();
			}						
		}
		else if(m_TutorialId == 16)	// 레이드
		{
			if(CommonHelper.IsClearStage(8) == true)
			{
				ExTutorialManager.DoTutorial();
			}						
		}
		else if(m_TutorialId == 17)	// 어드벤트
		{
			if(CommonHelper.IsClearStage(15) == true)
			{
				ExTutorialManager.DoTutorial();
			}						
		}
		else if(m_TutorialId == 18)	// 일일던전
		{
			if(CommonHelper.IsClearStage(15) == true)
			{
				ExTutorialManager.DoTutorial();
			}						
		}
		else if(m_TutorialId == 19)	// PvP
		{
			if(CommonHelper.IsClearStage(30) == true)
			{
				ExTutorialManager.DoTutorial();
			}						
		}  
	}

	/// <summary>
	/// Game-scene hook. Step 4 fires only on stage 2, and step 11 only on stage 4.
	/// </summary>
	public static void OnEnterGame(GameScene gameScene)
	{
		if(SPlayerPrefs.GetInt("TutorialAllSkip") == 1)
		{
			ExTutorialManager.TutorialAllSkip();		
		}

		m_GameScene = gameScene;

		ExTutorialManager.InitUISources();

		int stageId = PlayerDataManager.GetStageID();
		
		if(m_TutorialId == 4)		// 무기들기
		{
			if(stageId == 2)
			{
				ExTutorialManager.DoTutorial();
			}
		}
		else if(m_TutorialId == 11)	// 멀티플레이 조작법
		{
			if(stageId == 4)
			{
				ExTutorialManager.DoTutorial();
			}
		}
	}

	/// <summary>
	/// Step 2 fires only after a stage 1 battle. Unlike the scene hooks, this stores no scene and
	/// keeps the UI sources.
	/// </summary>
	public static void OnBattleResult()
	{
		if(SPlayerPrefs.GetInt("TutorialAllSkip") == 1)
		{
			ExTutorialManager.TutorialAllSkip();		
		}
		
		int stageId = PlayerDataManager.GetStageID();

		if(m_TutorialId == 2)	// 펫
		{
			if(stageId == 1)
			{
				ExTutorialManager.DoTutorial();
			}
		}

	}
	
	/// <summary>
	/// Chains steps: ending 5 starts step 6, ending 6 starts 7, and ending 12 starts 13, each only
	/// if the current id already equals that next step. Any other end id does nothing.
	/// </summary>
	public static void OnEndTutorial(int endId)
	{
		if(SPlayerPrefs.GetInt("TutorialAllSkip") == 1)
		{
			ExTutorialManager.TutorialAllSkip();		
		}

		switch(endId)
		{
		case 5:		// Gacha End
			{
				if(m_TutorialId == 6)
				{
					ExTutorialManager.DoTutorial();
				}
			}
			break;
		case 6:		// OwnPartsUp
			{
				if(m_TutorialId == 7)
				{
					ExTutorialManager.DoTutorial();
				}
			}
			break;
		case 12:	// SubWeapon Open
			{
				if(m_TutorialId == 13)
				{
					ExTutorialManager.DoTutorial();
				}
			}
			break;
		}
	}
	
	/// <summary>
	/// Step 8 also fires on leaving the inventory, with no stage or skip-flag check.
	/// </summary>
	public static void OnExitInventory()
	{
		if(m_TutorialId == 8)
		{
			ExTutorialManager.DoTutorial();
		}
	}

	/// <summary>
	/// Step 9 fires only when stage 3 is the stage picked in the single-play room.
	/// </summary>
	public static void OnEnterSingleRoom(int selectedStageID)
	{
		if(SPlayerPrefs.GetInt("TutorialAllSkip") == 1)
		{
			ExTutorialManager.TutorialAllSkip();		
		}
	
		if(m_TutorialId == 9)
		{
			if(selectedStageID == 3)
			{
				ExTutorialManager.DoTutorial();
			}
		}
	}

	public static LobbyScene GetLobbyScene()
	{
		return m_LobbyScene;
	}

	/// <summary>
	/// Loads Resources prefab Tutorials/ExTutorialTrig_&lt;id&gt;, so step 7 loads
	/// ExTutorialTrig_7, and creates an instance at the origin. It returns false on a non-positive
	/// id or a missing prefab.
	/// </summary>
	private static bool DoTutorial()
	{
		if(m_TutorialId <= 0)
			return false;

		string tutorialStr = "Tutorials/ExTutorialTrig_" + m_TutorialId;

		m_TrigSource = Resources.Load(tutorialStr, typeof(GameObject)) as GameObject;
		if (m_TrigSource == null)
		{
			Debug.LogError("Trig Source is null");
			return false;
		}

		// Every call makes a new trigger instance; the previous m_TrigObj reference is simply
		// overwritten.
		m_TrigObj = UnityEngine.Object.Instantiate(m_TrigSource, Vector3.zero, Quaternion.identity) as GameObject;
		if (m_TrigObj == null)
		{
			Debug.LogError("Trig Obj is null");
			return false;
		}	

		// Init must reach the instance before OnAction. With default SendMessage options, a
		// missing handler logs an error.
		m_TrigObj.SendMessage("Init");
		m_TrigObj.SendMessage("OnAction");

		return true;
	}

	/// <summary>
	/// Sizes the source slots to the number of names in TutorialDefine, all empty, and forgets the
	/// talk source. Instances already in m_UIs are kept.
	/// </summary>
	private static void InitUISources()
	{
		m_UISources = new GameObject[ (int)TutorialDefine.m_ExTutorialUISrcNames.Length ];
		for (int i=0; i<m_UISources.Length; i++)
		{
			m_UISources[i] = null;
		}

		m_TalkUISrc = null;
	}

	/// <summary>
	/// Fills slot id once; out-of-range ids and slots that are already filled return early. The
	/// second ref result is discarded, since ShowTutorialUI makes its own instances.
	/// </summary>
	private static void LoadUISource(int id)
	{
		if (id >= m_UISources.Length) return;
		if (m_UISources[id] != null) return;

		GameObject tObj = null;
		UIHelper.LoadPrefabUIEx(null, ref m_UISources[id], ref tObj, "UIs/__Basic/__ExTutorialUI/", TutorialDefine.m_ExTutorialUISrcNames[id], "BasicUI.unity3d", false);
	}

	/// <summary>
	/// The helper fills both the source and the instance refs, and the instance is returned.
	/// </summary>
	private static GameObject GetTalkUI()
	{
		UIHelper.LoadPrefabUIEx(null, ref m_TalkUISrc, ref m_TalkUI, "UIs/__Basic/__ExTutorialUI/", "PF_TutorialTalkUI", "BasicUI.unity3d", true);
		
		return m_TalkUI;
	}

	/// <summary>
	/// Shows the talk UI under the UI camera with up to three text ids. A second or third id of
	/// zero or below is skipped, so the -1 defaults give a single line. If the camera is missing it
	/// returns null, but the UI has already been activated.
	/// </summary>
	public static TutorialTalkUI ShowTalkUI(float delay, int actorSlotIdx, int textId1, int textId2=-1, int textId3=-1)
	{
		GameObject talkUI = GetTalkUI();
		talkUI.SetActive(true);

		// 부모 설정
		GameObject camObj = GameObject.Find("UI Root/Camera");
		if (camObj == null)
		{
			Debug.LogError("Not Found UIRoot/Camera");
			return null;
		}

		talkUI.transform.parent = camObj.transform;
		talkUI.transform.localPosition = Vector3.zero;
		talkUI.transform.localRotation = Quaternion.identity;
		talkUI.transform.localScale = new Vector3(1,1,1);

		// Every talk uses this same actor id; only the slot index and delay vary per call.
		int actorId = 16;

		TutorialTalkUI talkUIScript = talkUI.GetComponent<TutorialTalkUI>();
		talkUIScript.Init(actorId, actorSlotIdx, delay);

		talkUIScript.AddTalkText(textId1);

		if(textId2 > 0)
			talkUIScript.AddTalkText(textId2);

		if(textId3 > 0)
			talkUIScript.AddTalkText(textId3);

		return talkUIScript;
	}

	/// <summary>
	/// Returns the ExTutorialUI for id, creating and caching its instance on first use. The new UI
	/// is activated, sent SetId and the optional close target and function name, then placed under
	/// the UI camera with a unit transform.
	/// </summary>
	public static ExTutorialUI ShowTutorialUI(int id, GameObject closeHandler=null, string funcName="")
	{
		GameObject tutorialUI = null;
	
		if (m_UIs.ContainsKey(id) == false)
		{
			// m_UISources must already exist, which InitUISources ensures through a scene hook;
			// otherwise this line throws.
			if (id >= m_UISources.Length)
			{
				Debug.LogError("Not Found UISource: " + id);
				return null;
			}
			
			LoadUISource(id);

			tutorialUI = UnityEngine.Object.Instantiate(m_UISources[id], Vector3.zero, Quaternion.identity) as GameObject;
			m_UIs.Add(id, tutorialUI);
		}
		else
		{
			tutorialUI = m_UIs[id];
		}

		// Hides the old UI so only one stays visible. If id is already current, it is hidden and
		// then activated again.
		if (m_CurUI != null)	m_CurUI.SetActive(false);

		m_CurUI = tutorialUI;
		
		m_CurUI.SetActive(true);

		// SetId
		tutorialUI.SendMessage("SetId", id);

		if (closeHandler != null)
			tutorialUI.SendMessage("SetCloseHandler", closeHandler);

		// The empty default leaves the close function name unset.
		if(funcName.Length > 0)
			tutorialUI.SendMessage("SetCloseHandlerFuncName", funcName);

		// 부모 설정
		GameObject camObj = GameObject.Find("UI Root/Camera");
		if (camObj == null)
		{
			Debug.LogError("Not Found UIRoot/Camera");
			return null;
		}
		
		tutorialUI.transform.parent = camObj.transform;
		tutorialUI.transform.localPosition = Vector3.zero;
		tutorialUI.transform.localRotation = Quaternion.identity;
		tutorialUI.transform.localScale = new Vector3(1,1,1);
		
		return m_CurUI.GetComponent<ExTutorialUI>();
	}

	public static GameObject GetCurUI()
	{
		return m_CurUI;
	}

	/// <summary>
	/// Uses activeSelf, so an inactive parent does not count.
	/// </summary>
	public static bool IsActiveTutorial()
	{
		if (m_TrigObj == null)  return false;

		return m_TrigObj.activeSelf;
	}

	/// <summary>
	/// True if the talk UI, the cinema skip button, or any cached tutorial UI is active.
	/// </summary>
	public static bool IsShowTutorial()
	{
		if(m_TalkUI != null)
		{
			if(m_TalkUI.activeSelf == true)
			{
				return true;
			}
		}
	
		if(UIManager.m_CinemaSkipBtn != null)
		{
			if(UIManager.m_CinemaSkipBtn.activeSelf == true)
			{
				return true;
			}
		}
		
		foreach(KeyValuePair<int, GameObject> UI in m_UIs)
		{
			GameObject UIObj = UI.Value;

			// 하나라도 활성화 돼 있으면 알림
			if(UIObj.activeSelf == true)
			{
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// Deactivates everything visible but keeps m_CurUI and the trigger instance, so
	/// IsActiveTutorial is unaffected.
	/// </summary>
	public static void HideAllUIs()
	{
		if(m_TalkUI != null)
		{
			if(m_TalkUI.activeSelf == true)
				m_TalkUI.SetActive(false);
		}
		
		foreach(KeyValuePair<int, GameObject> UI in m_UIs)
		{
			GameObject UIObj = UI.Value;

			if(UIObj.activeSelf == true)
			{
				UIObj.SetActive(false);
			}

		}
	}

	/// <summary>
	/// Sets the persistent skip flag once. Unless this is a local test, it reports step 10 when
	/// gacha (step 11) has not been reached, and otherwise reports step 20 and opens the Tapjoy
	/// end-of-tutorial placement.
	/// </summary>
	public static void TutorialAllSkip()
	{
		if(SPlayerPrefs.GetInt("TutorialAllSkip") == 0)
			SPlayerPrefs.SetInt("TutorialAllSkip", 1);
	
		if(DebugForTestUI.IsLocalTest() == false)
		{
			if(IsClearGachaTutorial() == false)
			{
				HttpSendHelper.Instance.SendMsg_TutorialStep(10);
			}
			else
			{
				HttpSendHelper.Instance.SendMsg_TutorialStep(20);
	
				// tapjoy
				TapjoyHelper.CreatePlacement("endOfTutorial");		
			}
		
		}		

		return;
	
	}
}
