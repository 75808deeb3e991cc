/*
 * Three trigger components that each run a scripted cutscene as a timed state machine built on
 * _BaseCinemaTrig. Init registers an enter/update pair for each state number, matching the eState
 * ordinals, loads the camera clips onto the main camera and enters m_InitState. OnAction decides
 * whether the cutscene plays or is skipped. A playing state sets things up on enter, then advances
 * after a fixed time in m_StateTimer or, for story states, waits until StoryModeManager calls back
 * a handler named by string. m_BossMonster is shared across states: it is spawned, in two of the
 * classes swapped for a second monster, and handed back through PayBackMon at the end, in the
 * lobby or in game.
 */
using UnityEngine;

/// <summary>
/// Cutscene in which the first spawned monster is replaced by a second one mid-scene; when it ends
/// or is skipped, the linked action triggers fire.
/// </summary>
public class CinemaTrig_005 : _BaseCinemaTrig
{
	/// <summary>
	/// The ordinals double as the numbers given to RegistState and ChangeState, so inserting or
	/// reordering members shifts every number; Sleep (0) has no handlers registered here.
	/// </summary>
	public enum eState
	{
		Sleep,
		Start,
		Cinema1,
		Cinema2,
		Cinema3,
		Cinema4,
		Cinema5,
		Cinema5_1,
		Cinema6,
		Cinema7,
		Cinema8,
		Cinema9,
		End
	}

	/// <summary>
	/// Set in the Inspector. Init casts it to int and enters it, so with Sleep no registered
	/// handler runs until OnAction moves to Start.
	/// </summary>
	public eState m_InitState;

	/// <summary>
	/// Each object here receives OnAction by SendMessage when the scene ends or is skipped.
	/// </summary>
	public GameObject[] m_ActionTriggers;

	/// <summary>
	/// Only element 0 is read; its position and forward direction place each spawned monster.
	/// </summary>
	public GameObject[] m_RefPositions;

	/// <summary>
	/// Clips added by name to the main camera's Animation in Init.
	/// </summary>
	public AnimationClip[] m_CamAnimations;

	/// <summary>
	/// Set in Cinema1_Enter and replaced in Cinema6_Enter; every later state and End read it, so
	/// those states depend on Cinema1 having run.
	/// </summary>
	protected _BaseMonster m_BossMonster;

	public override GameObject[] GetActionTrigObj()
	{
		return m_ActionTriggers;
	}

	public override void Init()
	{
		base.Init();
		RegistState(1, Start_Enter, Start_Update);
		RegistState(2, Cinema1_Enter, Cinema1_Update);
		RegistState(3, Cinema2_Enter, Cinema2_Update);
		RegistState(4, Cinema3_Enter, Cinema3_Update);
		RegistState(5, Cinema4_Enter, Cinema4_Update);
		RegistState(6, Cinema5_Enter, Cinema5_Update);
		RegistState(7, Cinema5_1_Enter, Cinema5_1_Update);
		RegistState(8, Cinema6_Enter, Cinema6_Update);
		RegistState(9, Cinema7_Enter, Cinema7_Update);
		RegistState(10, Cinema8_Enter, Cinema8_Update);
		RegistState(11, Cinema9_Enter, Cinema9_Update);
		RegistState(12, End_Enter, End_Update);
		m_BossMonster = null;
		// A clip is added only when the camera has none under that name, so running Init again
		// does not add it twice, and a different clip that shares a name is skipped.
		for (int i = 0; i < m_CamAnimations.Length; i++)
		{
			if ((Object)Camera.main.animation.GetClip(m_CamAnimations[i].name) == (Object)null)
			{
				Camera.main.animation.AddClip(m_CamAnimations[i], m_CamAnimations[i].name);
			}
		}
		// Example: m_InitState = Start gives ChangeState(1), so Start_Enter runs next.
		ChangeState((int)m_InitState);
	}

	public override void OnAction()
	{
		// The cinema plays in the lobby. In game it plays only on an uncleared stage, in single
		// play, with game mode 0; a cleared stage leaves flag false and skips to the triggers.
		bool flag = false;
		if (PlayHelper.IsLobbyScene())
		{
			flag = true;
		}
		else
		{
			int stageID = PlayerDataManager.GetStageID();
			EnumDefine.GameModeT gameModeT = PlayerDataManager.GetGameModeT();
			if (!CommonHelper.IsClearStage(stageID))
			{
				flag = true;
			}
			// Runs after the clear test and can only reset the flag, so it overrides an uncleared
			// stage.
			if (!PlayHelper.IsStartSinglePlay() || gameModeT != 0)
			{
				flag = false;
			}
		}
		if (flag)
		{
			ChangeState(1);
		}
		else
		{
			// The skip path does what End_Update does: it fires every trigger and deactivates this
			// object without playing anything.
			for (int i = 0; i < m_ActionTriggers.Length; i++)
			{
				m_ActionTriggers[i].SendMessage("OnAction");
			}
			base.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// StoryModeManager calls this by name once the story loaded in Cinema4_Enter ends; 6 is
	/// Cinema5, which resumes the timed sequence.
	/// </summary>
	public void OnEndStoryMode()
	{
		ChangeState(6);
	}

	public void Start_Enter(StateParam param)
	{
		PlayHelper.PrepareCinemaScene();
	}

	public void Start_Update(float delta)
	{
		m_StateTimer += delta;
		if (m_StateTimer >= 0.1f)
		{
			ChangeState(2);
		}
	}

	public void Cinema1_Enter(StateParam param)
	{
		Vector3 position = m_RefPositions[0].transform.position;
		// The direction comes from localRotation rather than rotation, so it matches world facing
		// only when the reference object has no rotated parent.
		Vector3 dir = m_RefPositions[0].transform.localRotation * Vector3.forward;
		m_BossMonster = PlayHelper.SpawnCinemaMon(10001, position, dir);
		// Hides the hero for the cutscene; End_Enter reactivates it.
		if ((Object)m_MyHero != (Object)null)
		{
			m_MyHero.gameObject.SetActive(false);
		}
		ObjectManager.m_MainCamObj.SendMessage("PlayCamAni", "Ani_CAM_Cinema_3_15_1");
	}

	public void Cinema1_Update(float delta)
	{
		// On every frame in this state, clears the hero's collision-move flag if it is set.
		if ((Object)m_MyHero != (Object)null && m_MyHero.IsCollisionMove())
		{
			m_MyHero.SetCollisionMove(false);
		}
		m_StateTimer += delta;
		if (m_StateTimer >= 0.7f)
		{
			ChangeState(3);
		}
	}

	public void Cinema2_Enter(StateParam param)
	{
		SndManager.PlaySnd(162);
		// Slows the game to a tenth of normal speed. Cinema3_Enter restores 1, so the sequence
		// must pass through that state or the game stays slowed.
		Time.timeScale = 0.1f;
	}

	public void Cinema2_Update(float delta)
	{
		m_StateTimer += delta;
		if (m_StateTimer >= 0.1f)
		{
			ChangeState(4);
		}
	}

	public void Cinema3_Enter(StateParam param)
	{
		Time.timeScale = 1f;
	}

	public void Cinema3_Update(float delta)
	{
		m_StateTimer += delta;
		if (m_StateTimer >= 3.5f)
		{
			ChangeState(5);
		}
	}

	public void Cinema4_Enter(StateParam param)
	{
		// Cinema4_Update is empty, so the scene stays in this state until the story calls
		// OnEndStoryMode. The string below must match that method's name.
		StoryModeManager.Load(87);
		StoryModeManager.SetEndHandler(base.gameObject, "OnEndStoryMode");
	}

	public void Cinema4_Update(float delta)
	{
	}

	public void Cinema5_Enter(StateParam param)
	{
		ObjectManager.m_MainCamObj.SendMessage("PlayCamAni", "Ani_CAM_Cinema_3_15_2");
		// Vector3 is a value copy, so setting y to 2 moves only the effect position, not the
		// monster.
		Vector3 v = m_BossMonster.transform.position;
		v.y = 2f;
		FxManager.PlayStoryEff(8, v);
		SndManager.PlaySnd(31, m_BossMonster.gameObject);
		m_BossMonster.PlayAni("CutScene1", 0.2f, false);
	}

	public void Cinema5_Update(float delta)
	{
		m_StateTimer += delta;
		if (m_StateTimer >= 1.8f)
		{
			// Goes to 7, Cinema5_1, not to 6, which is this state.
			ChangeState(7);
		}
	}

	public void Cinema5_1_Enter(StateParam param)
	{
		m_BossMonster.PlayAni("CutScene2", 0f, true);
	}

	public void Cinema5_1_Update(float delta)
	{
		m_StateTimer += delta;
		if (m_StateTimer >= 0.8f)
		{
			ChangeState(8);
		}
	}

	public void Cinema6_Enter(StateParam param)
	{
		Vector3 v = m_BossMonster.transform.position;
		v.y = 2f;
		FxManager.PlayStoryEff(46, v);
		SndManager.PlaySnd(64);
		// The first monster goes back through the matching manager: ObjectManager with its grade
		// in game, ObjectManagerInUI in the lobby.
		if (!PlayHelper.IsLobbyScene())
		{
			ObjectManager.PayBackMon(m_BossMonster.GetId(), m_BossMonster.gameObject, m_BossMonster.GetGrade());
		}
		else
		{
			ObjectManagerInUI.PayBackMon(m_BossMonster.GetId(), m_BossMonster.gameObject);
		}
		Vector3 position = m_RefPositions[0].transform.position;
		Vector3 dir = (m_RefPositions[0].transform.localRotation * Vector3.forward);
		// m_BossMonster now refers to the replacement spawned at the same reference point; every
		// later state acts on it.
		m_BossMonster = PlayHelper.SpawnCinemaMon(1053, position, dir);
		ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeY");
		ObjectManager.m_MainCamObj.SendMessage("PlayCamAni", "Ani_CAM_Cinema_3_15_3");
	}

	public void Cinema6_Update(float delta)
	{
		m_StateTimer += delta;
		if (m_StateTimer >= 3f)
		{
			ChangeState(9);
		}
	}

	public void Cinema7_Enter(StateParam param)
	{
		m_BossMonster.PlayAni("CutScene1", 0.2f, false);
	}

	public void Cinema7_Update(float delta)
	{
		m_StateTimer += delta;
		if (m_StateTimer >= 1.6f)
		{
			ChangeState(10);
		}
	}

	public void Cinema8_Enter(StateParam param)
	{
		ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeZ");
		SndManager.PlaySnd(71, m_BossMonster.gameObject);
		FxManager.PlayHeroSkillEff();
	}

	public void Cinema8_Update(float delta)
	{
		m_StateTimer += delta;
		if (m_StateTimer >= 2.5f)
		{
			ChangeState(11);
		}
	}

	public void Cinema9_Enter(StateParam param)
	{
		m_BossMonster.PlayAni("Idle", 0.2f, false);
		// Lobby only: starts a tween on the screen background that End_Update runs again with its
		// last two values swapped.
		if (PlayHelper.IsLobbyScene())
		{
			TweenHelper.PlayAlpha(EtcStageManager.GetLobbyScene().m_ScreenBG, true, 1f, 0f, 1f, null);
		}
	}

	public void Cinema9_Update(float delta)
	{
		m_StateTimer += delta;
		if (m_StateTimer >= 1f)
		{
			ChangeState(12);
		}
	}

	public void End_Enter(StateParam param)
	{
		if ((Object)m_MyHero != (Object)null)
		{
			m_MyHero.gameObject.SetActive(true);
		}
		PlayHelper.EndCinemaScene();
		// In game, the monster is handed back here and the boss track starts. In the lobby, the
		// hand-back waits for End_Update.
		if (!PlayHelper.IsLobbyScene())
		{
			ObjectManager.PayBackMon(m_BossMonster.GetId(), m_BossMonster.gameObject, m_BossMonster.GetGrade());
			SndManager.PlayBGM(SndManager.eBGM.boss_db_eromujinson);
		}
	}

	public void End_Update(float delta)
	{
		m_StateTimer += delta;
		// Example: at 60 fps each frame adds about 0.017 s, so the threshold is reached around the
		// third frame.
		if (m_StateTimer >= 0.05f)
		{
			for (int i = 0; i < m_ActionTriggers.Length; i++)
			{
				m_ActionTriggers[i].SendMessage("OnAction");
			}
			// Deactivating does not stop this call; the lobby cleanup below still runs.
			base.gameObject.SetActive(false);
			if (PlayHelper.IsLobbyScene())
			{
				TweenHelper.PlayAlpha(EtcStageManager.GetLobbyScene().m_ScreenBG, true, 0.5f, 1f, 0f, null);
				ObjectManagerInUI.PayBackMon(m_BossMonster.GetId(), m_BossMonster.gameObject);
				EtcStageManager.DisableCurCinemaZone();
			}
		}
	}
}
/// <summary>
/// Cutscene with three story segments around one monster. In game it ends by clearing the stage
/// instead of firing triggers.
/// </summary>
public class CinemaTrig_006 : _BaseCinemaTrig
{
	public enum eState
	{
		Sleep,
		Start,
		Cinema1,
		Cinema2,
		Cinema3,
		Cinema4,
		Cinema5,
		Cinema6,
		Cinema7,
		End
	}

	public eState m_InitState;

	public GameObject[] m_ActionTriggers;

	public GameObject[] m_RefPositions;

	public AnimationClip[] m_CamAnimations;

	protected _BaseMonster m_BossMonster;

	public override GameObject[] GetActionTrigObj()
	{
		return m_ActionTriggers;
	}

	public override void Init()
	{
		base.Init();
		RegistState(1, Start_Enter, Start_Update);
		RegistState(2, Cinema1_Enter, Cinema1_Update);
		RegistState(3, Cinema2_Enter, Cinema2_Update);
		RegistState(4, Cinema3_Enter, Cinema3_Update);
		RegistState(5, Cinema4_Enter, Cinema4_Update);
		RegistState(6, Cinema5_Enter, Cinema5_Update);
		RegistState(7, Cinema6_Enter, Cinema6_Update);
		RegistState(8, Cinema7_Enter, Cinema7_Update);
		RegistState(9, End_Enter, End_Update);
		m_BossMonster = null;
		for (int i = 0; i < m_CamAnimations.Length; i++)
		{
			if ((Object)Camera.main.animation.GetClip(m_CamAnimations[i].name) == (Object)null)
			{
				Camera.main.animation.AddClip(m_CamAnimations[i], m_CamAnimations[i].name);
			}
		}
		ChangeState((int)m_InitState);
	}

	public override void OnAction()
	{
		bool flag = false;
		if (PlayHelper.IsLobbyScene())
		{
			flag = true;
		}
		else
		{
			int stageID = PlayerDataManager.GetStageID();
			EnumDefine.GameModeT gameModeT = PlayerDataManager.GetGameModeT();
			if (!CommonHelper.IsClearStage(stageID))
			{
				flag = true;
			}
			if (!PlayHelper.IsStartSinglePlay() || gameModeT != 0)
			{
				flag = false;
			}
		}
		if (flag)
		{
			ChangeState(1);
		}
		else
		{
			// Skipping in game ends the stage directly: the track changes and StageClear runs,
			// with no trigger fired.
			SndManager.PlayBGM(SndManager.eBGM.challenge_trial);
			PlayHelper.StageClear();
			base.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// There is one end handler for each story segment, each bound by name before its story loads.
	/// _1 goes to 5 (Cinema4), _2 to 7 (Cinema6), and _3 to 9 (End).
	/// </summary>
	public void OnEndStoryMode_1()
	{
		ChangeState(5);
	}

	public void OnEndStoryMode_2()
	{
		ChangeState(7);
	}

	public void OnEndStoryMode_3()
	{
		ChangeState(9);
	}

	public void Start_Enter(StateParam param)
	{
		PlayHelper.PrepareCinemaScene();
	}

	public void Start_Update(float delta)
	{
		m_StateTimer += delta;
		if (m_StateTimer >= 0.1f)
		{
			ChangeState(2);
		}
	}

	public void Cinema1_Enter(StateParam param)
	{
		Vector3 position = m_RefPositions[0].transform.position;
		Vector3 dir = m_RefPositions[0].transform.localRotation * Vector3.forward;
		m_BossMonster = PlayHelper.SpawnCinemaMon(1053, position, dir);
		// The monster is spawned and animated at once, so every later state has it.
		m_BossMonster.PlayAni("CutScene2", 0f, true);
		if ((Object)m_MyHero != (Object)null)
		{
			m_MyHero.gameObject.SetActive(false);
		}
		ObjectManager.m_MainCamObj.SendMessage("PlayCamAni", "Ani_CAM_Cinema_3_15_4");
	}

	public void Cinema1_Update(float delta)
	{
		if ((Object)m_MyHero != (Object)null && m_MyHero.IsCollisionMove())
		{
			m_MyHero.SetCollisionMove(false);
		}
		m_StateTimer += delta;
		if (m_StateTimer >= 2.5f)
		{
			ChangeState(3);
		}
	}

	public void Cinema2_Enter(StateParam param)
	{
		m_BossMonster.PlayAni("CutScene3", 0.2f, false);
	}

	public void Cinema2_Update(float delta)
	{
		m_StateTimer += delta;
		if (m_StateTimer >= 2f)
		{
			ChangeState(4);
		}
	}

	public void Cinema3_Enter(StateParam param)
	{
		// Loads the first story and binds OnEndStoryMode_1. Cinema3_Update is empty, so only that
		// callback leaves this state.
		StoryModeManager.Load(88, StoryModeUI.ePostActionType.None, 0, true);
		StoryModeManager.SetEndHandler(base.gameObject, "OnEndStoryMode_1");
		SndManager.PlayBGM(SndManager.eBGM.boss_up_ninja);
	}

	public void Cinema3_Update(float delta)
	{
	}

	public void Cinema4_Enter(StateParam param)
	{
		SndManager.PlaySnd(71, base.gameObject);
		m_BossMonster.PlayAni("CutScene4", 0.2f, false);
		ObjectManager.m_MainCamObj.SendMessage("PlayCamAni", "Ani_CAM_Cinema_3_15_5");
	}

	public void Cinema4_Update(float delta)
	{
		m_StateTimer += delta;
		if (m_StateTimer >= 3f)
		{
			// Goes to 6, Cinema5, which loads the second story; 5 is this state.
			ChangeState(6);
		}
	}

	public void Cinema5_Enter(StateParam param)
	{
		StoryModeManager.Load(89, StoryModeUI.ePostActionType.None, 0, true);
		// Cinema5_Update is empty, so the callback bound here is the only exit, to 7.
		StoryModeManager.SetEndHandler(base.gameObject, "OnEndStoryMode_2");
	}

	public void Cinema5_Update(float delta)
	{
	}

	public void Cinema6_Enter(StateParam param)
	{
		ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeY_Small_Loop");
	}

	public void Cinema6_Update(float delta)
	{
		m_StateTimer += delta;
		if (m_StateTimer >= 3f)
		{
			ChangeState(8);
		}
	}

	public void Cinema7_Enter(StateParam param)
	{
		StoryModeManager.Load(90, StoryModeUI.ePostActionType.None, 0, false);
		// The third callback leads straight to End.
		StoryModeManager.SetEndHandler(base.gameObject, "OnEndStoryMode_3");
		SndManager.PlayBGM(SndManager.eBGM.boss_omega_monster);
	}

	public void Cinema7_Update(float delta)
	{
	}

	public void End_Enter(StateParam param)
	{
		if ((Object)m_MyHero != (Object)null)
		{
			m_MyHero.gameObject.SetActive(true);
		}
		PlayHelper.EndCinemaScene();
		// Both branches hand the monster back here, in End_Enter. In the lobby the background
		// tween also starts here.
		if (PlayHelper.IsLobbyScene())
		{
			TweenHelper.PlayAlpha(EtcStageManager.GetLobbyScene().m_ScreenBG, true, 0f, 0f, 1f, null);
			ObjectManagerInUI.PayBackMon(m_BossMonster.GetId(), m_BossMonster.gameObject);
		}
		else
		{
			ObjectManager.PayBackMon(m_BossMonster.GetId(), m_BossMonster.gameObject, m_BossMonster.GetGrade());
		}
	}

	public void End_Update(float delta)
	{
		m_StateTimer += delta;
		// After 0.5 s, the lobby runs the reverse tween and disables the cinema zone; in game the
		// stage is cleared as in the skip path of OnAction.
		if (m_StateTimer >= 0.5f)
		{
			base.gameObject.SetActive(false);
			if (PlayHelper.IsLobbyScene())
			{
				TweenHelper.PlayAlpha(EtcStageManager.GetLobbyScene().m_ScreenBG, true, 1f, 1f, 0f, null);
				EtcStageManager.DisableCurCinemaZone();
			}
			else
			{
				SndManager.PlayBGM(SndManager.eBGM.challenge_trial);
				PlayHelper.StageClear();
			}
		}
	}
}
/// <summary>
/// Cutscene that plays a story first, then the spawn-and-replace monster sequence, and finally
/// hands over to the action triggers.
/// </summary>
public class CinemaTrig_007 : _BaseCinemaTrig
{
	public enum eState
	{
		Sleep,
		Start,
		Cinema1,
		Cinema2,
		Cinema3,
		Cinema3_1,
		Cinema4,
		Cinema5,
		Cinema6,
		Cinema7,
		End
	}

	public eState m_InitState;

	public GameObject[] m_ActionTriggers;

	public GameObject[] m_RefPositions;

	public AnimationClip[] m_CamAnimations;

	protected _BaseMonster m_BossMonster;

	public override GameObject[] GetActionTrigObj()
	{
		return m_ActionTriggers;
	}

	public override void Init()
	{
		base.Init();
		RegistState(1, Start_Enter, Start_Update);
		RegistState(2, Cinema1_Enter, Cinema1_Update);
		RegistState(3, Cinema2_Enter, Cinema2_Update);
		RegistState(4, Cinema3_Enter, Cinema3_Update);
		RegistState(5, Cinema3_1_Enter, Cinema3_1_Update);
		RegistState(6, Cinema4_Enter, Cinema4_Update);
		RegistState(7, Cinema5_Enter, Cinema5_Update);
		RegistState(8, Cinema6_Enter, Cinema6_Update);
		RegistState(9, Cinema7_Enter, Cinema7_Update);
		RegistState(10, End_Enter, End_Update);
		m_BossMonster = null;
		for (int i = 0; i < m_CamAnimations.Length; i++)
		{
			if ((Object)Camera.main.animation.GetClip(m_CamAnimations[i].name) == (Object)null)
			{
				Camera.main.animation.AddClip(m_CamAnimations[i], m_CamAnimations[i].name);
			}
		}
		ChangeState((int)m_InitState);
	}

	public override void OnAction()
	{
		bool flag = false;
		if (PlayHelper.IsLobbyScene())
		{
			flag = true;
		}
		else
		{
			int stageID = PlayerDataManager.GetStageID();
			EnumDefine.GameModeT gameModeT = PlayerDataManager.GetGameModeT();
			if (!CommonHelper.IsClearStage(stageID))
			{
				flag = true;
			}
			if (!PlayHelper.IsStartSinglePlay() || gameModeT != 0)
			{
				flag = false;
			}
		}
		if (flag)
		{
			ChangeState(1);
		}
		else
		{
			for (int i = 0; i < m_ActionTriggers.Length; i++)
			{
				m_ActionTriggers[i].SendMessage("OnAction");
			}
			base.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// 4 is Cinema3, where the first monster is spawned after the story ends.
	/// </summary>
	public void OnEndStoryMode()
	{
		ChangeState(4);
	}

	public void Start_Enter(StateParam param)
	{
		PlayHelper.PrepareCinemaScene();
	}

	public void Start_Update(float delta)
	{
		m_StateTimer += delta;
		if (m_StateTimer >= 0.1f)
		{
			ChangeState(2);
		}
	}

	public void Cinema1_Enter(StateParam param)
	{
		// No monster exists yet at this point; it is spawned only after the story, in
		// Cinema3_Enter.
		if ((Object)m_MyHero != (Object)null)
		{
			m_MyHero.gameObject.SetActive(false);
		}
		ObjectManager.m_MainCamObj.SendMessage("PlayCamAni", "Ani_CAM_Cinema_4_15_1");
	}

	public void Cinema1_Update(float delta)
	{
		if ((Object)m_MyHero != (Object)null && m_MyHero.IsCollisionMove())
		{
			m_MyHero.SetCollisionMove(false);
		}
		m_StateTimer += delta;
		if (m_StateTimer >= 2f)
		{
			ChangeState(3);
		}
	}

	public void Cinema2_Enter(StateParam param)
	{
		// Cinema2_Update is empty, so the scene waits here for OnEndStoryMode.
		StoryModeManager.Load(120);
		StoryModeManager.SetEndHandler(base.gameObject, "OnEndStoryMode");
	}

	public void Cinema2_Update(float delta)
	{
	}

	public void Cinema3_Enter(StateParam param)
	{
		Vector3 position = m_RefPositions[0].transform.position;
		Vector3 dir = m_RefPositions[0].transform.localRotation * Vector3.forward;
		m_BossMonster = PlayHelper.SpawnCinemaMon(10002, position, dir);
		m_BossMonster.PlayAni("CutScene1", 0.2f, false);
		ObjectManager.m_MainCamObj.SendMessage("PlayCamAni", "Ani_CAM_Cinema_4_15_2");
		// position is a local copy that the spawn has already used, so setting y raises only the
		// effect.
		position.y = 2f;
		FxManager.PlayStoryEff(8, position);
		SndManager.PlaySnd(31, m_BossMonster.gameObject);
	}

	public void Cinema3_Update(float delta)
	{
		m_StateTimer += delta;
		if (m_StateTimer >= 1.8f)
		{
			ChangeState(5);
		}
	}

	public void Cinema3_1_Enter(StateParam param)
	{
		m_BossMonster.PlayAni("CutScene2", 0f, true);
	}

	public void Cinema3_1_Update(float delta)
	{
		m_StateTimer += delta;
		if (m_StateTimer >= 0.8f)
		{
			ChangeState(6);
		}
	}

	public void Cinema4_Enter(StateParam param)
	{
		Vector3 v = m_BossMonster.transform.position;
		v.y = 2f;
		FxManager.PlayStoryEff(46, v);
		SndManager.PlaySnd(64);
		// Returns the first monster through the manager for the current scene, then spawns its
		// replacement at the same reference point.
		if (!PlayHelper.IsLobbyScene())
		{
			ObjectManager.PayBackMon(m_BossMonster.GetId(), m_BossMonster.gameObject, m_BossMonster.GetGrade());
		}
		else
		{
			ObjectManagerInUI.PayBackMon(m_BossMonster.GetId(), m_BossMonster.gameObject);
		}
		Vector3 position = m_RefPositions[0].transform.position;
		Vector3 dir = (m_RefPositions[0].transform.localRotation * Vector3.forward);
		m_BossMonster = PlayHelper.SpawnCinemaMon(1103, position, dir);
		ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeY");
		ObjectManager.m_MainCamObj.SendMessage("PlayCamAni", "Ani_CAM_Cinema_4_15_3");
	}

	public void Cinema4_Update(float delta)
	{
		m_StateTimer += delta;
		if (m_StateTimer >= 3f)
		{
			ChangeState(7);
		}
	}

	public void Cinema5_Enter(StateParam param)
	{
		m_BossMonster.PlayAni("CutScene1", 0.2f, false);
	}

	public void Cinema5_Update(float delta)
	{
		m_StateTimer += delta;
		if (m_StateTimer >= 1.6f)
		{
			ChangeState(8);
		}
	}

	public void Cinema6_Enter(StateParam param)
	{
		ObjectManager.m_MainCamObj.SendMessage("PlayShakeAni", "Ani_CAM_ShakeZ");
		SndManager.PlaySnd(71, m_BossMonster.gameObject);
		FxManager.PlayHeroSkillEff();
	}

	public void Cinema6_Update(float delta)
	{
		m_StateTimer += delta;
		if (m_StateTimer >= 2.5f)
		{
			ChangeState(9);
		}
	}

	public void Cinema7_Enter(StateParam param)
	{
		m_BossMonster.PlayAni("Idle", 0.2f, false);
		if (PlayHelper.IsLobbyScene())
		{
			TweenHelper.PlayAlpha(EtcStageManager.GetLobbyScene().m_ScreenBG, true, 1f, 0f, 1f, null);
		}
	}

	public void Cinema7_Update(float delta)
	{
		m_StateTimer += delta;
		if (m_StateTimer >= 1f)
		{
			ChangeState(10);
		}
	}

	public void End_Enter(StateParam param)
	{
		if ((Object)m_MyHero != (Object)null)
		{
			m_MyHero.gameObject.SetActive(true);
		}
		PlayHelper.EndCinemaScene();
		// In game, the monster is handed back here; in the lobby, this waits for End_Update after
		// the fade tween.
		if (!PlayHelper.IsLobbyScene())
		{
			ObjectManager.PayBackMon(m_BossMonster.GetId(), m_BossMonster.gameObject, m_BossMonster.GetGrade());
			SndManager.PlayBGM(SndManager.eBGM.boss_db_eromujinson);
		}
	}

	public void End_Update(float delta)
	{
		m_StateTimer += delta;
		if (m_StateTimer >= 0.05f)
		{
			for (int i = 0; i < m_ActionTriggers.Length; i++)
			{
				m_ActionTriggers[i].SendMessage("OnAction");
			}
			// The trigger messages above go out before deactivation, and the lobby cleanup below
			// still runs in this call.
			base.gameObject.SetActive(false);
			if (PlayHelper.IsLobbyScene())
			{
				TweenHelper.PlayAlpha(EtcStageManager.GetLobbyScene().m_ScreenBG, true, 0.5f, 1f, 0f, null);
				ObjectManagerInUI.PayBackMon(m_BossMonster.GetId(), m_BossMonster.gameObject);
				EtcStageManager.DisableCurCinemaZone();
			}
		}
	}
}
