/*
 * Runs a step-by-step tutorial as a state machine whose states are registered in Init in the same
 * order as eState. Each state's Update polls the hero's reported state, a timer or the monster
 * count, then moves on, often through ToNext, which parks the machine in ToNext until a delay
 * passes. WaitFirstBattle and WaitSecondBattle have no Update and advance only when something
 * calls OnAction. Every frame, UpdateTrig also refills the hero's stats and watches a separate
 * zone-clear trigger. OnSkip jumps straight to End, which leaves for the character select or lobby
 * scene.
 */
using static EnumDefine;
using UnityEngine;
public class TutorialTrig_002 : _BaseTrig
{
	public enum eState
	{
		Start,
		Prepare,
		ToNext,
		CheckMove,
		CheckRush,
		RushTip,
		WaitFirstBattle,
		CheckAttack,
		WaitSecondBattle,
		CheckSkill,
		WaitThirdBattle,
		SkillTip,
		End
	}
	/// <summary>
	/// Chosen in the Inspector and cast to int in Init, so it selects which registered state runs
	/// first.
	/// </summary>
	public TutorialTrig_002.eState m_InitState;
	public GameObject m_DoorTrig1;
	public GameObject m_DoorTrig2;
	public GameObject m_ZoneClearCheckTrigObj;
	protected bool m_bSkip;
	protected int m_ToNextState;
	protected float m_ToNextDelay;
	protected GameObject m_FocusEff;
    protected GameObject m_BtnEff;
	/// <summary>
	/// Taken from m_ZoneClearCheckTrigObj in Init, so that object must be assigned before Init
	/// runs.
	/// </summary>
	protected MonClearCheckTrig m_ZoneClearCheckTrig;
	/// <summary>
	/// Latches once the zone-clear trigger reaches ProcAction, so the control pad is hidden a
	/// single time.
	/// </summary>
	protected bool m_bZoneClear;
	public override bool IsPreOrderTrig()
	{
		return true;
	}
	public override void Init()
	{
		base.Init();
        // The indices 0 to 12 match eState's order, which is what lets m_InitState and the integer
        // ChangeState calls line up with the enum names.
        RegistState(0, new StateFunc.EnterFunc(this.Start_Enter), new StateFunc.UpdateFunc(this.Start_Update), null);
        RegistState(1, new StateFunc.EnterFunc(this.Prepare_Enter), new StateFunc.UpdateFunc(this.Prepare_Update), null);
        RegistState(2, new StateFunc.EnterFunc(this.ToNext_Enter), new StateFunc.UpdateFunc(this.ToNext_Update), null);
        RegistState(3, new StateFunc.EnterFunc(this.CheckMove_Enter), new StateFunc.UpdateFunc(this.CheckMove_Update), null);
        RegistState(4, new StateFunc.EnterFunc(this.CheckRush_Enter), new StateFunc.UpdateFunc(this.CheckRush_Update), null);
        RegistState(5, new StateFunc.EnterFunc(this.RushTip_Enter), new StateFunc.UpdateFunc(this.RushTip_Update), null);
        RegistState(6, new StateFunc.EnterFunc(this.WaitFirstBattle_Enter), null, null);
        RegistState(7, new StateFunc.EnterFunc(this.CheckAttack_Enter), new StateFunc.UpdateFunc(this.CheckAttack_Update), null);
        RegistState(8, new StateFunc.EnterFunc(this.WaitSecondBattle_Enter), null, null);
        RegistState(9, new StateFunc.EnterFunc(this.CheckSkill_Enter), new StateFunc.UpdateFunc(this.CheckSkill_Update), null);
        RegistState(10, new StateFunc.EnterFunc(this.WaitThirdBattle_Enter), new StateFunc.UpdateFunc(this.WaitThirdBattle_Update), null);
        RegistState(11, new StateFunc.EnterFunc(this.SkillTip_Enter), null, null);
        RegistState(12, new StateFunc.EnterFunc(this.End_Enter), new StateFunc.UpdateFunc(this.End_Update), null);
		this.m_ZoneClearCheckTrig = this.m_ZoneClearCheckTrigObj.GetComponent<MonClearCheckTrig>();
		this.m_bZoneClear = false;
		// Runs only after every state is registered, so the first state's Enter finds its
		// handlers.
		base.ChangeState((int)this.m_InitState, null);
	}
	/// <summary>
	/// Jumps to End from any state, and m_bSkip makes End_Enter take the skip branch.
	/// </summary>
	public void OnSkip()
	{
		this.m_bSkip = true;
		base.ChangeState(12, null);
	}
	/// <summary>
	/// Stores the target state and delay, then enters ToNext, whose Update counts m_StateTimer up
	/// to the delay. For example, Prepare calls ToNext(3, 3f), so CheckMove starts three seconds
	/// later.
	/// </summary>
	protected void ToNext(int nextState, float delay)
	{
		this.m_ToNextState = nextState;
		this.m_ToNextDelay = delay;
		base.ChangeState(2, null);
	}
	/// <summary>
	/// Only states 6 and 8 react; in any other state the call does nothing. Each reaction schedules
	/// the next check one second later.
	/// </summary>
	public override void OnAction()
	{
		bool flag = this.m_CurState == 6;
		if (flag)
		{
			this.ToNext(7, 1f);
		}
		else
		{
			bool flag2 = this.m_CurState == 8;
			if (flag2)
			{
				this.ToNext(9, 1f);
			}
		}
	}
	protected override void UpdateTrig(float delta)
	{
		base.UpdateTrig(delta);
		// When the value read as BaseStatT.Min falls to 500 or below, it is set back to the MHP
		// value. MP is likewise restored to MMP at 50 or below, so neither value stays under its
		// threshold while the tutorial runs.
		float statusBase = this.m_MyHero.GetStatusBase(BaseStatT.Min);
		bool flag = statusBase <= 500f;
		if (flag)
		{
			float statusBase2 = this.m_MyHero.GetStatusBase(BaseStatT.MHP);
			this.m_MyHero.SetStatusBase(BaseStatT.Min, statusBase2);
		}
		float statusBase3 = this.m_MyHero.GetStatusBase(BaseStatT.MP);
		bool flag2 = statusBase3 <= 50f;
		if (flag2)
		{
			float statusBase4 = this.m_MyHero.GetStatusBase(BaseStatT.MMP);
			this.m_MyHero.SetStatusBase(BaseStatT.MP, statusBase4);
		}
		// Polls the other trigger's state every frame until it first reports ProcAction.
		bool flag3 = this.m_ZoneClearCheckTrig != null && !this.m_bZoneClear;
		if (flag3)
		{
			MonClearCheckTrig.eState curState = (MonClearCheckTrig.eState)this.m_ZoneClearCheckTrig.GetCurState();
			bool flag4 = curState == MonClearCheckTrig.eState.ProcAction;
			if (flag4)
			{
				this.m_bZoneClear = true;
                UIHelper.SetActiveControlPad(false);
			}
		}
	}
	/// <summary>
	/// Attaches effect 81 under the parent at its local origin with unit scale, then applies the
	/// requested scale through BaseEff. Each call overwrites m_FocusEff, so a later StopEff reaches
	/// only the most recent focus effect.
	/// </summary>
	protected void PlayFocusEff(GameObject parent, float scale)
	{
		this.m_FocusEff = FxManager.PlayEff(81, Vector3.zero, 0f);
		this.m_FocusEff.transform.parent = parent.transform;
		this.m_FocusEff.transform.localPosition = Vector3.zero;
		this.m_FocusEff.transform.localScale = Vector3.one;
		BaseEff component = this.m_FocusEff.GetComponent<BaseEff>();
		component.SetEffScale(scale);
	}
	/// <summary>
	/// Same attachment as PlayFocusEff, but with effect 84, stored in m_BtnEff.
	/// </summary>
	protected void PlayBtnEff(GameObject parent, float scale)
	{
		this.m_BtnEff = FxManager.PlayEff(84, Vector3.zero, 0f);
		this.m_BtnEff.transform.parent = parent.transform;
		this.m_BtnEff.transform.localPosition = Vector3.zero;
		this.m_BtnEff.transform.localScale = Vector3.one;
		BaseEff component = this.m_BtnEff.GetComponent<BaseEff>();
		component.SetEffScale(scale);
	}
	public void Start_Enter(StateParam param)
	{
		this.m_bSkip = false;
		SndManager.StopBGM();  
	}
	public void Start_Update(float delta)
	{
		this.m_StateTimer += delta;
		// Waits 0.1 seconds after the BGM stops before Prepare starts the new track.
		bool flag = this.m_StateTimer >= 0.1f;
		if (flag)
		{
			base.ChangeState(1, null);
		}
	}
	public void Prepare_Enter(StateParam param)
	{
		SndManager.PlayBGM(61);
		this.m_MyHero.SetCollisionMove(true);
		this.m_MyHero.GetAiCtrl().SetAwake(false);
		// Swipe rush stays off until CheckRush sees the hero reach state 14.
		_HeroCtrl _HeroCtrl = (_HeroCtrl)this.m_MyHero.GetCtrl();
		_HeroCtrl.SetEnableSwipeRush(false);
		// Each HUD object is hidden only if GameObject.Find returns it, so an object that is
		// missing or already inactive is skipped.
		GameObject gameObject = GameObject.Find("Button_AutoPlay");
		bool flag = gameObject;
		if (flag)
		{
			gameObject.SetActive(false);
		}
		gameObject = GameObject.Find("StageName");
		flag = gameObject;
		if (flag)
		{
			gameObject.SetActive(false);
		}
		gameObject = GameObject.Find("Button_Option");
		flag = gameObject;
		if (flag)
		{
			gameObject.SetActive(false);
		}
		gameObject = GameObject.Find("SkillButtons");
		flag = gameObject;
		if (flag)
		{
			gameObject.SetActive(false);
		}
		gameObject = GameObject.Find("PF_LineChat");
		flag = gameObject;
		if (flag)
		{
			gameObject.SetActive(false);
		}
		GuideMonPosUI.SetHideGuidePos(true);
		UIManager.ShowCinemaSkipBtn(base.gameObject, "OnSkip");
		VCAnalogJoystickBase vCAnalogJoystick = VCAnalogJoystickBase.GetInstance("stick");
		bool flag2 = vCAnalogJoystick != null;
		if (flag2)
		{
			// The stick stays visible either way. It follows the touch point unless the
			// fixed-joypad option is above zero.
			bool flag3 = OptionUI.GetFixedJoypad() > 0;
			if (flag3)
			{
				vCAnalogJoystick.visibleWhenNotActive = true;
				vCAnalogJoystick.positionAtTouchLocation = false;
			}
			else
			{
				vCAnalogJoystick.visibleWhenNotActive = true;
				vCAnalogJoystick.positionAtTouchLocation = true;
			}
		}
	}
	public void Prepare_Update(float delta)
	{
		this.m_StateTimer += delta;
		bool flag = this.m_StateTimer >= 0.1f;
		if (flag)
		{
			this.ToNext(3, 3f);
		}
	}
	/// <summary>
	/// Has no work of its own; ToNext_Update does the waiting.
	/// </summary>
	public void ToNext_Enter(StateParam param)
	{
	}
	public void ToNext_Update(float delta)
	{
		this.m_StateTimer += delta;
		bool flag = this.m_StateTimer >= this.m_ToNextDelay;
		if (flag)
		{
			base.ChangeState(this.m_ToNextState, null);
		}
	}
	public void CheckMove_Enter(StateParam param)
	{
		SndManager.PlaySnd(117);
		SndManager.PlaySnd(132);
		UIHelper.GameStateNotice(GameStateNoticeUI.NoticeT.TOP2, 10007, -1f);
		VCAnalogJoystickBase instance = VCAnalogJoystickBase.GetInstance("stick");
		bool flag = instance != null;
		if (flag)
		{
			this.PlayFocusEff(instance.movingPart.gameObject, 1.5f);
		}
	}
	public void CheckMove_Update(float delta)
	{
		// Advances once the hero reports state 4. The notice stays for 5 seconds, and the wait
		// before CheckRush is also 5 seconds.
		int curState = this.m_MyHero.GetCurState();
		bool flag = curState == 4;
		if (flag)
		{
			FxManager.StopEff(this.m_FocusEff);
			SndManager.PlaySnd(117);
			UIHelper.GameStateNotice(GameStateNoticeUI.NoticeT.TOP2, 10008, 5f);
			this.ToNext(4, 5f);
		}
	}
	public void CheckRush_Enter(StateParam param)
	{
		SndManager.PlaySnd(117);
		UIHelper.GameStateNotice(GameStateNoticeUI.NoticeT.TOP2, 10009, -1f);
        // SkillButtons was deactivated in Prepare, and GameObject.Find returns only active
        // objects, so it is reached through its anchor's transform. Once it is active again, its
        // children can be found by name and hidden one by one, which leaves only the rush button
        // visible.
        GameObject targetObj = ((Transform)UnityEngine.GameObject.Find("UI Root/Camera/Anchor(BottomRight)").transform.FindChild("SkillButtons")).gameObject;
        targetObj.SetActive(true);
        targetObj = GameObject.Find("Skill_Btn_0");
        targetObj.SetActive(false);
        targetObj = GameObject.Find("Skill_Btn_1");
        targetObj.SetActive(false);
        targetObj = GameObject.Find("Skill_Btn_2");
        targetObj.SetActive(false);
        targetObj = GameObject.Find("Skill_Btn_3");
        targetObj.SetActive(false);
        targetObj = GameObject.Find("HPPortion_Btn");
        targetObj.SetActive(false);
        targetObj = GameObject.Find("MPPortion_Btn");
        targetObj.SetActive(false);
        targetObj = GameObject.Find("AButton");
		targetObj.SetActive(false);
		targetObj = GameObject.Find("Rush_Btn");
		this.PlayBtnEff(targetObj, 2f);
		this.PlayFocusEff(targetObj, 1f);
	}
	public void CheckRush_Update(float delta)
	{
		int curState = this.m_MyHero.GetCurState();
		// On hero state 14, swipe rush is enabled and the focus moves to the rush cooldown
		// display. RushTip starts after 4 seconds.
		bool flag = curState == 14;
		if (flag)
		{
            GameObject rushBtn = ((Transform)GameObject.Find("UI Root/Camera/Anchor(TopLeft)").transform.FindChild("CoolTime_Rush")).gameObject;
			bool flag2 = rushBtn;
			if (flag2)
			{
				this.PlayFocusEff(rushBtn, 0.5f);
			}
			_HeroCtrl _HeroCtrl = (_HeroCtrl)this.m_MyHero.GetCtrl();
			_HeroCtrl.SetEnableSwipeRush(true);
			SndManager.PlaySnd(117);
			UIHelper.GameStateNotice(GameStateNoticeUI.NoticeT.TOP2, 10010, 3f);
			this.ToNext(5, 4f);
		}
	}
	public void RushTip_Enter(StateParam param)
	{
		UIHelper.GameStateNotice(GameStateNoticeUI.NoticeT.TOP2, 10004, 3f);
	}
	public void RushTip_Update(float delta)
	{
		this.m_StateTimer += delta;
		// After another 4 seconds, WaitFirstBattle opens the first door.
		bool flag = this.m_StateTimer >= 4f;
		if (flag)
		{
			base.ChangeState(6, null);
		}
	}
	public void WaitFirstBattle_Enter(StateParam param)
	{
		// Sends OnAction to the first door trigger. The focus effect then marks the next guide
		// position taken from GuideMonPosUI, if that object exists.
		this.m_DoorTrig1.SendMessage("OnAction");
		GuideMonPosUI.SetHideGuidePos(false);
		FxManager.StopEff(this.m_FocusEff);
		SndManager.PlaySnd(117);
		SndManager.PlaySnd(134);
		UIHelper.GameStateNotice(GameStateNoticeUI.NoticeT.TOP2, 10011, -1f);
		GameObject gameObject = GameObject.Find("GuideMonPosUI");
		bool flag = gameObject;
		if (flag)
		{
			GuideMonPosUI component = gameObject.GetComponent<GuideMonPosUI>();
			GameObject nextGuidePosObj = component.GetNextGuidePosObj();
			this.PlayFocusEff(nextGuidePosObj, 0.7f);
		}
	}
	public void CheckAttack_Enter(StateParam param)
	{
		FxManager.StopEff(this.m_FocusEff);
        GameObject skillBtns = GameObject.Find("SkillButtons");
        // AButton was deactivated in CheckRush_Enter, so it is reached with FindChild rather than
        // GameObject.Find.
        GameObject targetObj = ((Transform)skillBtns.transform.FindChild("AButton")).gameObject;
        targetObj.SetActive(true);
		this.PlayBtnEff(targetObj, 2f);
		this.PlayFocusEff(targetObj, 1.5f);
		SndManager.PlaySnd(117);
		SndManager.PlaySnd(135);
		UIHelper.GameStateNotice(GameStateNoticeUI.NoticeT.TOP2, 10012, -1f);
	}
	public void CheckAttack_Update(float delta)
	{
		int curState = this.m_MyHero.GetCurState();
		// Hero state 16 advances to WaitSecondBattle after 3 seconds.
		bool flag = curState == 16;
		if (flag)
		{
			FxManager.StopEff(this.m_FocusEff);
			SndManager.PlaySnd(117);
			UIHelper.GameStateNotice(GameStateNoticeUI.NoticeT.TOP2, 10006, 5f);
			this.ToNext(8, 3f);
		}
	}
	public void WaitSecondBattle_Enter(StateParam param)
	{
		SndManager.PlaySnd(117);
		UIHelper.GameStateNotice(GameStateNoticeUI.NoticeT.TOP2, 10013, 5f);
	}
	public void CheckSkill_Enter(StateParam param)
	{
        GameObject skillBtns = GameObject.Find("SkillButtons");
        // Skill_Btn_0 sits under SkillButtons/Panel and is still inactive, so it is looked up
        // through the transform hierarchy.
        GameObject curPanel = ((Transform)skillBtns.transform.FindChild("Panel")).gameObject;
        GameObject targetObj = ((Transform)curPanel.transform.FindChild("Skill_Btn_0")).gameObject;
		targetObj.SetActive(true);
		this.PlayBtnEff(targetObj, 1f);
		this.PlayFocusEff(targetObj, 1f);
		SndManager.PlaySnd(117);
		SndManager.PlaySnd(136);
		UIHelper.GameStateNotice(GameStateNoticeUI.NoticeT.TOP2, 10014, -1f);
	}
	public void CheckSkill_Update(float delta)
	{
		int curState = this.m_MyHero.GetCurState();
		// Hero state 36 advances to WaitThirdBattle after 3 seconds.
		bool flag = curState == 36;
		if (flag)
		{
			FxManager.StopEff(this.m_FocusEff);
			SndManager.PlaySnd(117);
			UIHelper.GameStateNotice(GameStateNoticeUI.NoticeT.TOP2, 10005, 5f);
			this.ToNext(10, 3f);
		}
	}
	public void WaitThirdBattle_Enter(StateParam param)
	{
		SndManager.PlaySnd(117);
		UIHelper.GameStateNotice(GameStateNoticeUI.NoticeT.TOP2, 10015, 5f);
	}
	public void WaitThirdBattle_Update(float delta)
	{
		// Moves on to SkillTip once ObjectManager holds no monsters.
		bool flag = ObjectManager.m_Monsters.Count == 0;
		if (flag)
		{
			base.ChangeState(11, null);
		}
	}
	/// <summary>
	/// Opens the second door and re-enables the remaining three skill buttons, each with its own
	/// button effect. Within this class, End is entered only through OnSkip or as m_InitState.
	/// </summary>
	public void SkillTip_Enter(StateParam param)
	{
		this.m_DoorTrig2.SendMessage("OnAction");
		SndManager.PlaySnd(117);
		SndManager.PlaySnd(137);
		UIHelper.GameStateNotice(GameStateNoticeUI.NoticeT.TOP2, 10016, 5f);
        GameObject skillBtns = GameObject.Find("SkillButtons");
        GameObject curPanel = ((Transform)skillBtns.transform.FindChild("Panel")).gameObject;
        GameObject targetObj = ((Transform)curPanel.transform.FindChild("Skill_Btn_1")).gameObject;
		targetObj.SetActive(true);
		this.PlayBtnEff(targetObj, 1f);
        targetObj = ((Transform)curPanel.transform.FindChild("Skill_Btn_2")).gameObject;
		targetObj.SetActive(true);
		this.PlayBtnEff(targetObj, 1f);
        targetObj = ((Transform)curPanel.transform.FindChild("Skill_Btn_3")).gameObject;
		targetObj.SetActive(true);
		this.PlayBtnEff(targetObj, 1f);
	}
	public void End_Enter(StateParam param)
	{
		// Restores normal time scale before the scene changes.
		Time.timeScale = 1f;
		bool flag = this.m_bSkip;
		if (flag)
		{
			FxManager.PlayStoryEff2D(4, 0f);
		}
		else
		{
			// Starting the timer at 2 already passes End_Update's 1.5 threshold, so without a skip
			// the scene changes on the first update. On a skip, the story effect plays while the
			// timer counts up to 1.5 from the value it enters with.
			this.m_StateTimer = 2f;
		}
	}
	public void End_Update(float delta)
	{
		this.m_StateTimer += delta;
		bool flag = this.m_StateTimer >= 1.5f;
		if (flag)
		{
			// On first login, the end of the tutorial is reported to the tracking helpers, and
			// character select is reserved and loaded. Otherwise the lobby loads. In both cases
			// the game mode is then reset.
			base.gameObject.SetActive(false);
			bool flag2 = PlayerDataManager.GetFirstLogin();
			if (flag2)
			{
                Kochava.FireEvent("End Tutorial", string.Empty);
                TapjoyHelper.TrackEvent_Qualavio("End Tutorial");
				PartyTrackHelper.SendEvent(PartyTrackHelper.EventT.ENDTUTORIAL);
				TapjoyHelper.SetUserCohortStageClear(TapjoyHelper.StageClearT.TUTORIAL_END);
				CharacterSelectScene.ReserveProcess(CharacterSelectScene.eProcess.Min);
				ResetScene.LoadLevel("09_CharacterSelectScene", false);
			}
			else
			{
				ResetScene.LoadLevel("03_LobbyScene", true);
			}
			PlayerDataManager.SetGameModeT(GameModeT.Min);
		}
	}
}
