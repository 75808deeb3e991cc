/*
 * Plays a scripted story sequence. Load finds a story UI in the current scene and turns the rows
 * stored for a story id into an in-memory list of events. It then registers the distinct actors
 * with the UI and runs the first event. Each later call to ExcuteNextEvt uses up one event and
 * forwards it to the matching StoryModeUI command. ReserveLoad and Update delay a Load by a
 * countdown, and SetEndHandler with OnEnd sends one named message when the story finishes; all
 * state is static, so only one story is held at a time.
 */
using UnityEngine;
using System.Collections.Generic;

public static class StoryModeManager
{
	/// <summary>
	/// Actor id in story data that stands for the player's hero; Load replaces it with the active
	/// job's actor id (job + 1).
	/// </summary>
	private const int m_HeroActorId = 0;
	
	private const string m_ActionSetStage = "SetStage";
	private const string m_ActionAppear = "Appear";
	private const string m_ActionWalkout = "Walkout";
	private const string m_ActionMotion = "Motion";
	private const string m_ActionPlayBGM = "PlayBGM";
	private const string m_ActionStopBGM = "StopBGM";
	private const string m_ActionPlayEff = "PlayEff";
	/// <summary>
	/// Token that ApplyKeyword replaces in dialog text with the hero actor's name.
	/// </summary>
	private const string m_KeywordPlayerName = "$PlayerName";
	private static StoryModeUI m_StoryModeUI;
	/// <summary>
	/// Events built by Load and played in list order; m_NextEvtIdx points at the next one to run.
	/// </summary>
	private static List<StoryEvt> m_StoryEvts = new List<StoryEvt>();
	/// <summary>
	/// Distinct positive actor ids in order of first appearance, passed to StoryModeUI.Init.
	/// </summary>
	private static List<int> m_ActorIds = new List<int>();
	private static int m_NextEvtIdx;
	
	/// <summary>
	/// Pending delayed Load set by ReserveLoad; m_ReserveTimer counts down in Update, and zero
	/// means nothing is pending.
	/// </summary>
	private static int m_ReservedId;
	private static StoryModeUI.ePostActionType m_ReservedPat;
	private static int m_ReservedParam1;
	private static float m_ReserveTimer;
	private static GameObject m_EndHandlerObj;
	private static string m_EndHanlder;
	
	/// <summary>
	/// Clears the UI reference and the event list; the reservation and end-handler fields keep
	/// their values.
	/// </summary>
	public static void Init()
	{
		m_StoryModeUI = null;
		m_StoryEvts.Clear();
		m_ActorIds.Clear();
		m_NextEvtIdx = 0;
	}
	
	/// <summary>
	/// False until a Load has found a UI; after that it reports the UI object's own active flag,
	/// not its parents'.
	/// </summary>
	public static bool IsActive()
	{
		if (m_StoryModeUI == null)
		{
			return false;
		}
		return m_StoryModeUI.gameObject.activeSelf;
	}
	
	/// <summary>
	/// Only stores the request; Update performs it once delay seconds of its delta have passed. A
	/// delay of zero or less never fires, because Update only counts while the timer is above zero.
	/// Always returns true.
	/// </summary>
	public static bool ReserveLoad(int id, StoryModeUI.ePostActionType pat, int param1,
			float delay)
	{
		m_ReservedId = id;
		m_ReservedPat = pat;
		m_ReservedParam1 = param1;
		m_ReserveTimer = delay;
		
		return true;
	}
	
	public static bool Load(int id, StoryModeUI.ePostActionType pat = StoryModeUI.ePostActionType.None, int param1 = 0,
			bool bgmHoldOn = false)
	{
		GameObject aScreenBG = null;
		
		// The lobby lookup runs only in that scene, but the game-scene lookup below runs in every
		// scene; when it finds a GameScene, its UI and background replace the lobby ones.
		if (Application.loadedLevelName == "03_LobbyScene")
		{
			GameObject lobbyScene = GameObject.Find("_LobbyScene");

			if (lobbyScene == null)
			{
				Debug.LogError("Not Found _LobbyScene");
				return false;
			}

			LobbyScene lobbyScript = lobbyScene.GetComponent<LobbyScene>();

			if (lobbyScript != null)
			{
				GameObject storyModeUI = lobbyScript.GetStoryModeUI();
				storyModeUI.SetActive(true);
				
				m_StoryModeUI = storyModeUI.GetComponent<StoryModeUI>();
				
				aScreenBG = lobbyScript.m_ScreenBG;
			}
		}
		else if(Application.loadedLevelName == "04_GameScene")
        {
		}
		GameScene gameSceneScript = PlayHelper.GetGameScene();

		if (gameSceneScript != null)
        {
			GameObject obj = gameSceneScript.GetStoryModeUI();
			obj.SetActive(true);

			m_StoryModeUI = obj.GetComponent<StoryModeUI>();

			aScreenBG = gameSceneScript.m_ScreenBG;
		}
		
		if (m_StoryModeUI == null)
		{
			Debug.LogError("Not Set StroyModeUI");
			return false;
		}

		m_StoryModeUI.gameObject.SetActive(true);
			
		// Because of this reset, any direct Load cancels a pending reservation and drops an end
		// handler, so SetEndHandler must be called after Load.
		m_NextEvtIdx = 0;
		m_StoryEvts.Clear();
		m_ActorIds.Clear();
		
		m_ReservedId = 0;
		m_ReservedPat = StoryModeUI.ePostActionType.None;
		m_ReservedParam1 = 0;
		m_ReserveTimer = 0f;
		m_EndHandlerObj = null;
		m_EndHanlder = string.Empty;

		List<StoryModeData> stData = FileManager.findStoryModeData(id);

		if (stData == null || stData.Count <= 0)
		{
			Debug.LogError("Not Found StoryModeData: " + id);
			return false;
		}
		
		for (int i = 0; i < stData.Count; ++i)
		{
			StoryEvt evt = new StoryEvt();
			evt.seqId = stData[i].SeqID;
			evt.action = stData[i].Action;
			evt.subAction = stData[i].SubAction;
			evt.faceId = stData[i].Face;
			evt.emoticonId = stData[i].Emoticon;
			
			string textString = string.Empty;
			
			// Hero rows: job 2 gives actorId 3 and the text from TextJob[2], with the name taken
			// from that actor's data.
			if (stData[i].Actor == m_HeroActorId)
			{
				int job = (int)PlayerDataManager.GetActiveJobT();
				evt.actorId = job + 1;
				textString = stData[i].TextJob[job];
				
				StoryActorData ad = FileManager.findStoryActorData(evt.actorId);
				if (ad != null)
				{
					evt.name = ad.Name;
				}
			}
			else
			{
				evt.actorId = stData[i].Actor;
				textString = stData[i].Text;

				// Actor ids of zero or below get no looked-up name.
				if (evt.actorId > 0)
				{
					StoryActorData ad = FileManager.findStoryActorData(evt.actorId);
					if (ad != null)
					{
						evt.name = ad.Name;
					}
				}
			}
			
			// A non-empty name in the row overrides the actor's name.
			if (stData[i].Name.Length > 0)
			{
				evt.name = stData[i].Name;
			}
			
			// Only the first two parts are used: "Hello|World|Extra" gives text1 "Hello" and text2
			// "World", and later parts are dropped.
			string[] parse = textString.Split('|');
			for (int j = 0; j < parse.Length; ++j)
			{
				if (j == 0)
				{
					evt.text1 = ApplyKeyword(parse[j]);
				}
				if (j == 1)
				{
					evt.text2 = ApplyKeyword(parse[j]);
				}
			}
			
			m_StoryEvts.Add(evt);
			
			// bNew is true when the id is already listed, so only unseen positive ids are added.
			bool bNew = m_ActorIds.Exists(delegate(int actId){
				return actId == evt.actorId;
			});
			
			if (bNew == false && evt.actorId > 0)
			{
				m_ActorIds.Add(evt.actorId);
			}
		}
		
		// 스토리모드에서 빠르게 연타치고 있으면 몬스터 업타임을 낮추므로. 못치도록 해준다.
		BattleManager.MonsterUpTimeStop();
	
		// The UI receives the actor list before the first event runs.
		m_StoryModeUI.Init(m_ActorIds, aScreenBG, pat, param1, bgmHoldOn);
		ExcuteNextEvt();
		
		return true;
	}
	
	/// <summary>
	/// Call this after Load, since Load clears these fields.
	/// </summary>
	public static void SetEndHandler(GameObject obj, string handler)
	{
		m_EndHandlerObj = obj;
		m_EndHanlder = handler;
	}
	
	/// <summary>
	/// The handler message is sent at most once, because the fields are cleared right after
	/// sending.
	/// </summary>
	public static void OnEnd()
	{
		// 스토리모드에서 빠르게 연타치고 있으면 몬스터 업타임을 낮추므로. 못치도록 해준다.
		BattleManager.MonsterUpTimeStart();
	
		if (m_EndHandlerObj != null)
		{
			m_EndHandlerObj.SendMessage(m_EndHanlder);
			m_EndHandlerObj = null;
			m_EndHanlder = string.Empty;
		}
	}

	/// <summary>
	/// The index moves forward before dispatch, so an event with an unknown action is still used
	/// up. Returns false for that case and when the list is exhausted, and true otherwise.
	/// </summary>
	public static bool ExcuteNextEvt()
	{
		if (m_NextEvtIdx >= m_StoryEvts.Count)
		{
			return false;
		}
		
		StoryEvt evt = m_StoryEvts[m_NextEvtIdx];
		++m_NextEvtIdx;
		
		// Dialog
		if (evt.action.Length == 0)
		{
			// An empty action is a dialog row. Text gives a talk line; otherwise a face or
			// emoticon id above zero gives an emotion. A row with neither falls through and
			// returns false, because no action constant is empty.
			if (evt.text1.Length > 0)
			{
				m_StoryModeUI.Command_Talk(evt.actorId, evt.faceId,
                    evt.emoticonId, evt.name, evt.text1, evt.text2);
				return true;
			}
			else if (evt.faceId > 0 || evt.emoticonId > 0)
			{
				m_StoryModeUI.Command_Emotion(evt.actorId, evt.faceId, evt.emoticonId);
				return true;
			}
		}
		
		if (evt.action == m_ActionSetStage)
		{
			// subAction must hold an integer here and for PlayBGM and PlayEff, because int.Parse
			// throws on anything else.
			m_StoryModeUI.Command_SetStage(int.Parse(evt.subAction));
			return true;
		}
		else if (evt.action == m_ActionAppear)
		{
			m_StoryModeUI.Command_AppearActor(evt.actorId, evt.subAction, evt.faceId,
                evt.emoticonId, evt.name, evt.text1, evt.text2);
			return true;
		}
		else if (evt.action == m_ActionWalkout)
		{
			m_StoryModeUI.Command_WalkoutActor(evt.actorId);
			return true;
		}		
		else if (evt.action == m_ActionMotion)
		{
			m_StoryModeUI.Command_Motion(evt.actorId, evt.subAction, evt.faceId,
                evt.emoticonId, evt.name, evt.text1, evt.text2);
			return true;
		}
		else if (evt.action == m_ActionPlayBGM)
		{
			m_StoryModeUI.Command_PlayBGM(int.Parse(evt.subAction));
			return true;
		}
		else if (evt.action == m_ActionStopBGM)
		{
			m_StoryModeUI.Command_StopBGM();
			return true;
		}
		else if (evt.action == m_ActionPlayEff)
		{
			m_StoryModeUI.Command_PlayEff(int.Parse(evt.subAction));
			return true;
		}
		
		
		return false;
	}
	
	/// <summary>
	/// Looks up the hero actor for the active job (job + 1) on each call; if that actor has no
	/// data, the text is returned unchanged.
	/// </summary>
	private static string ApplyKeyword(string src)
	{
	    int job = (int)PlayerDataManager.GetActiveJobT();
		StoryActorData ad = FileManager.findStoryActorData(job + 1);
		
		if (ad == null)
		{
			return src;
		}
		
		string dst = src.Replace(m_KeywordPlayerName, ad.Name);
		
		return dst;
	}
	
	/// <summary>
	/// Expected once per frame with the frame time. When the countdown crosses zero, it runs the
	/// reserved Load with bgmHoldOn false and then fades the screen through the UI.
	/// </summary>
	public static void Update(float delta)
	{
		if (m_ReserveTimer > 0f)
		{
			m_ReserveTimer -= delta;
			if (m_ReserveTimer <= 0f)
			{
				m_ReserveTimer = 0f;
				Load(m_ReservedId, m_ReservedPat, m_ReservedParam1, false);

				m_StoryModeUI.ScreenFade(true);
			}
		}
	}
}
