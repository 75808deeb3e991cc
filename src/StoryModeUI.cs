/*
 * Plays a story scene as a state machine that is fed commands one at a time by StoryModeManager.
 * Init must run first: it stores the post-action, saves or keeps the BGM, registers every state
 * and loads the actors. Each Command_ method changes the stage or actors and enters a timed state.
 * When that state finishes, it calls ExcuteNextEvt, or moves to Epilogue if the call returns
 * false. Dialogue is reserved first, then revealed through PrepareTalk, TalkFirst and TalkSecond,
 * and it waits in WaitInput for the next button. Epilogue covers the screen, and PostAction
 * handles BGM, hides this UI and calls OnEnd.
 */
using UnityEngine;
using System.Collections.Generic;

public class StoryModeUI : MonoBehaviour 
{
	public GameObject m_NextBtn;
	public GameObject m_SkipBtn;

	public GameObject[] m_ActorSlots;

	public GameObject m_StageBG;
	public GameObject[] m_Stages;

	public GameObject m_NameObj;
	public GameObject m_NameDlgBG;
	public GameObject m_TextObj;
	public GameObject m_TextDlgBG;

	public UILabel m_LabelName;
	public UILabel[] m_LabelTexts;
	public UILabel m_LabelTemp;

	public enum eState
	{
		Idle = 0,
		SetStage,
		AppearActor,
		WalkoutActor,
		Motion,
		Emotion,
		PlayEff,
		PrepareTalk,
		TalkFirst,
		TalkSecond,
		WaitInput,
		Next,
		Epilogue,
		PostAction,
	}

	public enum ePostActionType
	{
		None = 0,
		StageClear,
		NextStory,
	}

	/// <summary>
	/// Maps a state number to its enter, update and exit handlers. Init clears it before
	/// registering, so repeated Init calls do not hit duplicate keys in Add.
	/// </summary>
	protected Dictionary<int, StateFunc> m_StateFunc = new Dictionary<int, StateFunc>();

	/// <summary>
	/// -1 is never registered, so before Init, ChangeState runs no exit handler and Update does
	/// nothing.
	/// </summary>
	protected int m_CurState = -1;
	protected float m_StateTimer = 0f;

	/// <summary>
	/// Set by ReserveTalk. AppearActor, Motion and Emotion check it to go to PrepareTalk instead of
	/// pulling the next event.
	/// </summary>
	protected bool m_bReserveTalk;
	protected int m_ReserveTalkActor;

	/// <summary>
	/// Keyed by actor id and kept across Init calls, so an actor that is already loaded is reused
	/// rather than loaded again.
	/// </summary>
	protected Dictionary<int, GameObject> m_ActorSources = new Dictionary<int, GameObject>();
	protected Dictionary<int, StoryActor> m_Actors = new Dictionary<int, StoryActor>();

	/// <summary>
	/// When false, Init records and stops the playing BGM, and PostAction restores it later.
	/// </summary>
	protected bool m_bBgmHoldOn = false;
	protected int m_LastPlayBgmId = -1;

	protected GameObject m_CurEff = null;

	protected GameObject m_ScreenObj = null;

	// Post Action
	protected ePostActionType m_PostActionType;
	protected int m_Param1;

	void Awake()
	{
		UIHelper.ResetUILabelContent( m_LabelName );
		UIHelper.ResetUILabelContentArray( m_LabelTexts );
		UIHelper.ResetUILabelContent( m_LabelTemp );
	}

	void OnEnable()
	{
		m_NextBtn.SetActive(false);
		m_SkipBtn.SetActive(true);

		// Every actor found under a slot is detached to the scene root and hidden, so each scene
		// starts empty. The actors remain in m_Actors for reuse.
		for (int i = 0; i < m_ActorSlots.Length; ++i)
		{
			m_ActorSlots[i].SetActive(true);

			StoryActor[] actors = m_ActorSlots[i].GetComponentsInChildren<StoryActor>();
			for (int j = 0; j < actors.Length; ++j)
			{
				actors[j].gameObject.transform.parent = null;
				actors[j].gameObject.SetActive(false);
			}
		}

		for (int i = 0; i < m_Stages.Length; ++i)
		{
			m_Stages[i].SetActive(false);
		}

		m_NameObj.SetActive(false);
		m_TextObj.SetActive(false);
	}

	void OnDisable()
	{
	}

	void OnDestroy()
	{
		m_NextBtn = null;
		m_SkipBtn = null;
		m_LabelName = null;
		for (int i = 0; i < m_LabelTexts.Length; ++i)
		{
			m_LabelTexts[i] = null;
		}
		m_LabelTexts = null;

		m_StateFunc.Clear();
		m_Actors.Clear();
		m_ActorSources.Clear();

		m_CurEff = null;
	}

	protected void RegistState(int state, StateFunc.EnterFunc enter, StateFunc.UpdateFunc update, StateFunc.ExitFunc exit)
	{
		StateFunc func = new StateFunc();
		func.enterFunc = enter;
		func.updateFunc = update;
		func.exitFunc = exit;

		m_StateFunc.Add(state, func);
	}

	/// <summary>
	/// Runs the old state's exit handler, then the new state's enter handler, then resets the
	/// timer. Any time an update handler changes state, the new state's timer therefore starts from
	/// 0. Changing to the current state runs its exit and enter handlers again.
	/// </summary>
	public void ChangeState(int state, StateParam param = null)
	{
		if (m_StateFunc.ContainsKey(m_CurState) && m_StateFunc[m_CurState].exitFunc != null)
		{
			m_StateFunc[m_CurState].exitFunc.Invoke();
		}

		if (m_StateFunc.ContainsKey(state) && m_StateFunc[state].enterFunc != null)
		{
			m_StateFunc[state].enterFunc.Invoke(param);
		}

		m_CurState = state;
		m_StateTimer = 0f;
	}

	public int GetCurState()
	{
		return m_CurState;
	}

	public void Init(List<int> actorIds, GameObject screen, ePostActionType postAction, int param1, bool bgmHoldOn)
	{
		m_bBgmHoldOn = bgmHoldOn;
		// A saved id of -1 means no BGM was playing, so PostAction stops the music instead of
		// replaying it.
		if (m_bBgmHoldOn == false)
		{
			if (SndManager.IsPlayingBGM() == true)
			{
				m_LastPlayBgmId = SndManager.GetCurPlayBgmId();
			}
			else
			{
				m_LastPlayBgmId = -1;
			}

			SndManager.StopBGM();
		}

		m_StateFunc.Clear();
		m_CurState = -1;
		m_StateTimer = 0f;

		m_bReserveTalk = false;
		m_ReserveTalkActor = -1;

		m_CurEff = null;

		m_ScreenObj = screen;

		m_PostActionType = postAction;
		m_Param1 = param1;

		m_StageBG.SetActive(false);
		
		RegistState((int)eState.Idle, Idle_Enter, Idle_Update, null);
		RegistState((int)eState.SetStage, SetStage_Enter, SetStage_Update, null);
		RegistState((int)eState.AppearActor, AppearActor_Enter, AppearActor_Update, null);
		RegistState((int)eState.WalkoutActor, WalkoutActor_Enter, WalkoutActor_Update, null);
		RegistState((int)eState.Motion, Motion_Enter, Motion_Update, null);
		RegistState((int)eState.Emotion, Emotion_Enter, Emotion_Update, null);
		RegistState((int)eState.PlayEff, PlayEff_Enter, PlayEff_Update, null);
		RegistState((int)eState.PrepareTalk, PrepareTalk_Enter, PrepareTalk_Update, null);
		RegistState((int)eState.TalkFirst, TalkFirst_Enter, TalkFirst_Update, null);
		RegistState((int)eState.TalkSecond, TalkSecond_Enter, TalkSecond_Update, null);
		RegistState((int)eState.WaitInput, WaitInput_Enter, WaitInput_Update, null);
		RegistState((int)eState.Next, Next_Enter, Next_Update, null);
		RegistState((int)eState.Epilogue, Epilogue_Enter, Epilogue_Update, null);
		RegistState((int)eState.PostAction, PostAction_Enter, PostAction_Update, null);

		// A new id looks up its data, loads its prefab with no parent, stores the source and
		// instance, and hides the instance. A known id, including a duplicate later in the same
		// list, is moved under slot 0 and hidden. Missing data returns at once, so the ids after
		// it are not loaded.
		for (int i = 0; i < actorIds.Count; ++i)
		{
			int id = actorIds[i];

			if (m_ActorSources.ContainsKey(id) == false)
			{
				StoryActorData data = FileManager.findStoryActorData(id);
				if (data == null)
				{
					Debug.LogError("Not Found ActorData: " + id);
					return;
				}

				GameObject src = null;
				GameObject obj = null;
				UIHelper.LoadPrefabUIEx(null, ref src, ref obj, "UIs/StoryModeUI/", data.Res, "StoryModeUI.unity3d", true );

				m_ActorSources.Add(actorIds[i], src);

				StoryActor actor = obj.GetComponent<StoryActor>();
				m_Actors.Add(actorIds[i], actor);

				obj.SetActive(false);
			}
			else
			{
				m_Actors[id].gameObject.transform.parent = m_ActorSlots[0].transform;
				m_Actors[id].gameObject.SetActive(false);
			}
		}
	}

	protected void Update()
	{
		UpdateState(Time.deltaTime);
	}

	protected void UpdateState(float delta)
	{
		if (m_StateFunc.ContainsKey(m_CurState) && m_StateFunc[m_CurState].updateFunc != null)
		{
			m_StateFunc[m_CurState].updateFunc.Invoke(delta);
		}
	}

	public void ScreenFade(bool fadeIn)
	{
		if (m_ScreenObj == null)
		{
			Debug.LogError("Not Set ScreenObj");
			return;
		}

		// The screen object is shown before either tween. Fade-in runs alpha from 1 to 0, and
		// fade-out runs it from 0 to 1.
		m_ScreenObj.SetActive(true);

		if (fadeIn == true)
		{
			TweenHelper.PlayAlpha(m_ScreenObj, true, 0.5f, 1f, 0f, null, string.Empty, 0f);
		}
		else
		{
			TweenHelper.PlayAlpha(m_ScreenObj, true, 1f, 0f, 1f, null, string.Empty, 0f);
		}
	}

	/// <summary>
	/// slotIdx 0, 1 and 2 cast to Left, Center and Right, and it also indexes m_ActorSlots.
	/// Mirroring is applied first; the local transform is then reset so the actor sits at the
	/// slot's origin.
	/// </summary>
	protected void AttachActorSlot(int actorId, int slotIdx)
	{
		if (m_Actors.ContainsKey(actorId) == false)
		{
			return;
		}

		m_Actors[actorId].SetAttachSlotType((StoryActor.AttachSlotType)slotIdx);

		m_Actors[actorId].transform.parent = m_ActorSlots[slotIdx].transform;
		m_Actors[actorId].transform.localPosition = Vector3.zero;
		m_Actors[actorId].transform.localRotation = Quaternion.identity;
		m_Actors[actorId].transform.localScale = Vector3.one;
	}

	protected void ReserveTalk(int actorId, string name, string text1, string text2)
	{
		if (m_Actors.ContainsKey(actorId) == false)
		{
			return;
		}

		// Nothing is reserved unless the actor is loaded and its data is found.
		StoryActorData data = FileManager.findStoryActorData(actorId);
		if (data == null)
		{
			Debug.LogError("Not Found StoryActorData: " + actorId);
			return;
		}

		m_bReserveTalk = true;
		m_ReserveTalkActor = actorId;

		m_LabelName.text = name;
		m_LabelTemp.text = text1 + text2;
		// Both lines start hidden and 0 wide. TalkFirst and TalkSecond widen them to reveal the
		// text.
		m_LabelTexts[0].gameObject.SetActive(false);
		m_LabelTexts[1].gameObject.SetActive(false);
		m_LabelTexts[0].text = text1;
		m_LabelTexts[1].text = text2;
		m_LabelTexts[0].SetDimensions( 0, 55 );
		m_LabelTexts[1].SetDimensions( 0, 55 );
	}

	/// <summary>
	/// Only active actors are changed: the given id is brightened and every other active actor is
	/// greyed. An id that matches no actor greys them all.
	/// </summary>
	protected void RefreshActorFocus(int focusActorId)
	{
		foreach (KeyValuePair<int, StoryActor> pair in m_Actors)
		{
			if (pair.Value.gameObject.activeSelf == true)
			{
				if (pair.Key == focusActorId)
				{
					pair.Value.FocusIn();
				}
				else
				{
					pair.Value.FocusOut();
				}
			}
		}
	}

	// Commands
	// Behaviour Commands
	public void Command_SetStage(int stageId)
	{
		// stageId is 1-based; for example, 2 fades in m_Stages[1] over 0.3 s. An id of 0 or below
		// hides all stages and shows only the background. An id past the array returns with no
		// change and no state change.
		int objIdx = stageId - 1;
		if (objIdx >= m_Stages.Length)
		{
			return;
		}

		for (int i = 0; i < m_Stages.Length; ++i)
		{
			m_Stages[i].SetActive(false);
		}

		m_StageBG.SetActive(true);
		if (objIdx >= 0)
		{
			m_Stages[objIdx].SetActive(true);
			TweenHelper.PlayAlpha(m_Stages[objIdx], true, 0.3f, 0f, 1f, null, string.Empty, 0f);
		}

		ChangeState((int)eState.SetStage);
	}

	private const string m_LeftKeyword = "Left";
	private const string m_CenterKeyword = "Center";
	private const string m_RightKeyword = "Right";
	/// <summary>
	/// subAction Left, Center or Right picks the slot; any other string leaves the actor under its
	/// current parent. The actor is activated before RefreshActorFocus so that it counts as active
	/// and gets focus. Talk is reserved only when text1 is non-empty.
	/// </summary>
	public void Command_AppearActor(int actorId, 
		string subAction, int faceId, int emoticonId, string name,
		string text1, string text2)
	{
		if (m_Actors.ContainsKey(actorId) == false)
		{
			SDebug.Log("Not Found Actor: " + actorId);
			return;
		}

		m_Actors[actorId].gameObject.SetActive(true);

		if (subAction == m_LeftKeyword)
		{
			AttachActorSlot(actorId, 0);
		}
		else if (subAction == m_CenterKeyword)
		{
			AttachActorSlot(actorId, 1);
		}
		else if (subAction == m_RightKeyword)
		{
			AttachActorSlot(actorId, 2);
		}

		RefreshActorFocus(actorId);
		m_Actors[actorId].SetFace(faceId);
		m_Actors[actorId].FadeIn();

		if (text1.Length > 0)
		{
			ReserveTalk(actorId, name, text1, text2);
		}

		ChangeState((int)eState.AppearActor);
	}

	/// <summary>
	/// After the fade, the actor stays active and parented with alpha 0, so later focus refreshes
	/// still tint it.
	/// </summary>
	public void Command_WalkoutActor(int actorId)
	{
		if (m_Actors.ContainsKey(actorId) == false)
		{
			SDebug.Log("Not Found Actor: " + actorId);
			return;
		}

		StoryActor.AttachSlotType slotType = m_Actors[actorId].GetAttackSlotType();

		m_Actors[actorId].FadeOut();

		ChangeState((int)eState.WalkoutActor);
	}

	/// <summary>
	/// Changes the face and focus without moving the actor, and waits 0.2 s in Motion.
	/// </summary>
	public void Command_Motion(int actorId, string subAction, int faceId, int emoticonId, string name,
		string text1, string text2)
	{
		if (m_Actors.ContainsKey(actorId) == false)
		{
			SDebug.Log("Not Found Actor: " + actorId);
			return;
		}

		m_Actors[actorId].SetFace(faceId);
		RefreshActorFocus(actorId);
		
		if (text1.Length > 0)
		{
			ReserveTalk(actorId, name, text1, text2);
		}

		ChangeState((int)eState.Motion);
	}

	public void Command_Emotion(int actorId, int faceId, int emoticonId)
	{
		if (m_Actors.ContainsKey(actorId) == false)
		{
			SDebug.Log("Not Found Actor: " + actorId);
			return;
		}

		m_Actors[actorId].SetFace(faceId);
		RefreshActorFocus(actorId);

		// Dropping any reservation makes Emotion_Update go straight to the next event.
		m_bReserveTalk = false;

		ChangeState((int)eState.Emotion);
	}

	/// <summary>
	/// Focus moves to the speaker later, in TalkFirst_Enter, using the reserved actor id.
	/// </summary>
	public void Command_Talk(int actorId, int faceId, int emoticonId, string name, 
		string text1, string text2)
	{
		if (m_Actors.ContainsKey(actorId) == false)
		{
			SDebug.Log("Not Found Actor: " + actorId);
			return;
		}

		m_Actors[actorId].SetFace(faceId);
		ReserveTalk(actorId, name, text1, text2);

		ChangeState((int)eState.PrepareTalk);
	}

	/// <summary>
	/// BGM commands enter no state; they pull the next event immediately.
	/// </summary>
	public void Command_PlayBGM(int sndId)
	{
		SndManager.PlayBGM(sndId);

		StoryModeManager.ExcuteNextEvt();
	}

	public void Command_StopBGM()
	{
		SndManager.StopBGM();

		StoryModeManager.ExcuteNextEvt();
	}

	public void Command_PlayEff(int effId)
	{
		// PlayEff_Update waits until this effect object deactivates itself.
		m_CurEff = FxManager.PlayStoryEff2D(effId, 0f);

		ChangeState((int)eState.PlayEff);
	}

	// States
	public void Idle_Enter(StateParam param)
	{

	}

	public void Idle_Update(float delta)
	{

	}

	public void SetStage_Enter(StateParam param)
	{

	}

	public void SetStage_Update(float delta)
	{
		// After 1 s on the new stage, the next event runs. If ExcuteNextEvt returns false, the
		// scene goes to Epilogue, as it does in the other timed states.
		m_StateTimer += delta;
		if (m_StateTimer >= 1.0f)
		{
			if (StoryModeManager.ExcuteNextEvt() == false)
			{
				ChangeState((int)eState.Epilogue);
			}
			return;
		}
	}

	public void AppearActor_Enter(StateParam param)
	{
	}

	public void AppearActor_Update(float delta)
	{
		m_StateTimer += delta;
		// Waits 1 s for the fade-in, then shows the reserved talk if there is one, otherwise the
		// next event.
		if (m_StateTimer >= 1.0f)
		{
			if (m_bReserveTalk == true)
			{
				ChangeState((int)eState.PrepareTalk);
			}
			else
			{				
				if (StoryModeManager.ExcuteNextEvt() == false)
				{
					ChangeState((int)eState.Epilogue);
				}
			}
			return;
		}
	}

	public void WalkoutActor_Enter(StateParam param)
	{
	}

	public void WalkoutActor_Update(float delta)
	{
		// Waits 1 s for the fade-out before the next event.
		m_StateTimer += delta;
		if (m_StateTimer >= 1.0f)
		{
			if (StoryModeManager.ExcuteNextEvt() == false)
			{
				ChangeState((int)eState.Epilogue);
			}
		}
	}

	public void Motion_Enter(StateParam param)
	{
	}

	public void Motion_Update(float delta)
	{
		m_StateTimer += delta;
		// Motion and Emotion both wait 0.2 s.
		if (m_StateTimer >= 0.2f)
		{
			if (m_bReserveTalk == true)
			{
				ChangeState((int)eState.PrepareTalk);
			}
			else
			{
				if (StoryModeManager.ExcuteNextEvt() == false)
				{
					ChangeState((int)eState.Epilogue);
				}
			}
			return;
		}
	}

	public void Emotion_Enter(StateParam param)
	{
	}

	public void Emotion_Update(float delta)
	{
		m_StateTimer += delta;
		if (m_StateTimer >= 0.2f)
		{
			if (m_bReserveTalk == true)
			{
				ChangeState((int)eState.PrepareTalk);
			}
			else
			{
				if (StoryModeManager.ExcuteNextEvt() == false)
				{
					ChangeState((int)eState.Epilogue);
				}
			}
			return;
		}
	}

	public void PlayEff_Enter(StateParam param)
	{
	}

	public void PlayEff_Update(float delta)
	{
		if (m_CurEff.activeSelf == false)
		{
			if (StoryModeManager.ExcuteNextEvt() == false)
			{
				ChangeState((int)eState.Epilogue);
			}
			return;
		}
	}

	public void PrepareTalk_Enter(StateParam param)
	{

	}

	public void PrepareTalk_Update(float delta)
	{
		m_StateTimer += delta;
		// A 0.3 s pause before the dialogue boxes appear.
		if (m_StateTimer >= 0.3f)
		{
			ChangeState((int)eState.TalkFirst);
			return;
		}
	}

	public void TalkFirst_Enter(StateParam param)
	{
		// Clears the reservation and focuses the speaker. An id of -1, meaning none, leaves focus
		// as it is.
		m_bReserveTalk = false;
		if (m_ReserveTalkActor > 0)
		{
			RefreshActorFocus(m_ReserveTalkActor);
			m_ReserveTalkActor = -1;
		}

		// Both dialogue boxes are shown and their backgrounds tweened in over 0.15 s; only the
		// first line is activated here.
		m_NameObj.SetActive(true);
		TweenHelper.PlayAlpha(m_NameDlgBG, true, 0.15f, 0f, 1f, null, string.Empty, 0f);
		
		m_TextObj.SetActive(true);
		TweenHelper.PlayAlpha(m_TextDlgBG, true, 0.15f, 0f, 0.8f, null, string.Empty, 0f);

		m_LabelTexts[0].gameObject.SetActive(true);
	}

	public void TalkFirst_Update(float delta)
	{
		m_StateTimer += delta;
		// After 0.5 s the first line is fully shown at 1000 wide. TalkSecond runs only if the
		// second line has text.
		if (m_StateTimer >= 0.5f)
		{
			m_LabelTexts[0].SetDimensions( 1000, 55 );

			if (m_LabelTexts[1].text.Length > 0)
			{
				ChangeState((int)eState.TalkSecond);
			}
			else
			{
				ChangeState((int)eState.WaitInput);
			}
			return;
		}

		// Width grows linearly from 0 to 1000 over 0.5 s; for example, at 0.25 s it is 500.
		float ratio = m_StateTimer / 0.5f;

		float length = 1000 * ratio;

		m_LabelTexts[0].SetDimensions( (int)length , 55 );
	}

	public void TalkSecond_Enter(StateParam param)
	{
		m_LabelTexts[1].gameObject.SetActive(true);
	}

	public void TalkSecond_Update(float delta)
	{
		m_StateTimer += delta;
		if (m_StateTimer >= 0.5f)
		{
			m_LabelTexts[1].SetDimensions( 1000, 55 );

			ChangeState((int)eState.WaitInput);
			return;
		}

		// Same reveal as the first line: 0 to 1000 wide over 0.5 s.
		float ratio = m_StateTimer / 0.5f;

		float length = 1000 * ratio;

		m_LabelTexts[1].SetDimensions( (int)length , 55 );
	}

	public void WaitInput_Enter(StateParam param)
	{
		// WaitInput stays here until PushNextBtn changes state.
		m_NextBtn.SetActive(true);
	}

	public void WaitInput_Update(float delta)
	{
	}

	public void Next_Enter(StateParam param)
	{
	}

	public void Next_Update(float delta)
	{
		m_StateTimer += delta;
		if (m_StateTimer >= 0.3f)
		{
			if (StoryModeManager.ExcuteNextEvt() == false)
			{
				ChangeState((int)eState.Epilogue);
			}
			return;
		}
	}

	public void Epilogue_Enter(StateParam param)
	{
		// Both buttons are hidden so that no further input can restart the state flow during the
		// closing fade.
		m_SkipBtn.SetActive(false);
		m_NextBtn.SetActive(false);
		ScreenFade(false);
	}

	public void Epilogue_Update(float delta)
	{
		m_StateTimer += delta;
		if (m_StateTimer >= 1f)
		{
			ChangeState((int)eState.PostAction);
			return;
		}
	}

	public void PostAction_Enter(StateParam param)
	{
		// None restores or stops the BGM unless it is held, fades the screen in and hides this UI.
		if (m_PostActionType == ePostActionType.None)
		{
			if (m_bBgmHoldOn == false)
			{
				if (m_LastPlayBgmId >= 0)
				{
					SndManager.PlayBGM(m_LastPlayBgmId);
				}
				else
				{
					SndManager.StopBGM();
				}
			}

			ScreenFade(true);

			gameObject.SetActive(false);
		}
		else if (m_PostActionType == ePostActionType.StageClear)
		{
			// StageClear switches to BGM 37 instead of restoring the saved track, then calls
			// PlayHelper.StageClear.
			ScreenFade(true);
			gameObject.SetActive(false);

			SndManager.PlayBGM(37);
			PlayHelper.StageClear();
		}
		else if (m_PostActionType == ePostActionType.NextStory)
		{
			// NextStory restores the BGM the same way, but leaves the screen covered.
			if (m_bBgmHoldOn == false)
			{
				if (m_LastPlayBgmId >= 0)
				{
					SndManager.PlayBGM(m_LastPlayBgmId);
				}
				else
				{
					SndManager.StopBGM();
				}
			}

			gameObject.SetActive(false);
			
			// A positive m_Param1 is the story to load next, with no post-action of its own.
			if (m_Param1 > 0)
			{
				StoryModeManager.ReserveLoad( m_Param1, ePostActionType.None, 0, 1f );
				TimeManager.DeactiveBackBtn( 2f );
			}
		}

		// Every branch ends by calling OnEnd.
		StoryModeManager.OnEnd();
	}

	public void PostAction_Update(float delta)
	{

	}

	// UI events
	public void PushNextBtn()
	{
		// Clears and hides both lines and zeroes their widths, so the next reserved talk starts
		// hidden. The Next state then waits 0.3 s before pulling an event.
		m_LabelTexts[0].text = string.Empty;
		m_LabelTexts[1].text = string.Empty;
		m_LabelTexts[0].gameObject.SetActive(false);
		m_LabelTexts[1].gameObject.SetActive(false);
		m_LabelTexts[0].SetDimensions(0, 55);
		m_LabelTexts[1].SetDimensions(0, 55);

		m_NameObj.SetActive(false);
		m_TextObj.SetActive(false);

		m_NextBtn.SetActive(false);

		ChangeState((int)eState.Next);
	}

	public void PushLogBtn()
	{
		SDebug.Log("PushLogBtn");
	}

	public void PushSkipBtn()
	{
		// Can be pressed from any state, including mid-dialogue. Epilogue hides both buttons.
		ChangeState((int)eState.Epilogue);
	}
}
