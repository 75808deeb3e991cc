/*
 * Decides the end of a one-on-one PvP or guild siege match and plays the result sequence. After
 * OnAction, Check watches every update for three outcomes: the opponent leaving (plain PvP only),
 * the mode timer reaching zero, or a hero at zero health. Each outcome records m_WinnerHero and
 * moves to ExitEnemy, TimeOver or the slowed-time TimeSlow. All three lead to BattleEnd, which
 * clears monsters and buffs, poses the heroes at m_VictoryPosDummy, fills in the result screen and
 * finishes the stage three seconds later. In local test mode, ExitEnemy and TimeOver never move
 * on.
 */
using UnityEngine;

public class PvpPrivateClearCheckTrig : _BaseTrig
{
	public enum eState
	{
		Sleep,
		Check,
		ExitEnemy,
		TimeOver,
		TimeSlow,
		BattleEnd,
	}

	public PvpPrivateClearCheckTrig.eState m_InitState = PvpPrivateClearCheckTrig.eState.Sleep;
	/// <summary>
	/// The winner is placed on this anchor, and other heroes are set 3.5 units back along their own
	/// facing.
	/// </summary>
	public GameObject m_VictoryPosDummy;
	
	/// <summary>
	/// Set by the Check paths and read in BattleEnd, where null skips the whole result setup.
	/// </summary>
	protected _BaseHero m_WinnerHero = null;

	public override void Init()
	{
		base.Init();

		m_WinnerHero = null;

		//----------------------------
		RegistState((int)PvpPrivateClearCheckTrig.eState.Check,
			new StateFunc.EnterFunc(Check_Enter),
			new StateFunc.UpdateFunc(Check_Update),
			null
			);

		//----------------------------
		RegistState((int)PvpPrivateClearCheckTrig.eState.ExitEnemy,
			new StateFunc.EnterFunc(ExitEnemy_Enter),
			new StateFunc.UpdateFunc(ExitEnemy_Update),
			null
			);

		//----------------------------
		RegistState((int)PvpPrivateClearCheckTrig.eState.TimeOver,
			new StateFunc.EnterFunc(TimeOver_Enter),
			new StateFunc.UpdateFunc(TimeOver_Update),
			null
			);

		//----------------------------
		RegistState((int)PvpPrivateClearCheckTrig.eState.TimeSlow,
			new StateFunc.EnterFunc(TimeSlow_Enter),
			new StateFunc.UpdateFunc(TimeSlow_Update),
			null
			);

		//----------------------------
		RegistState((int)PvpPrivateClearCheckTrig.eState.BattleEnd,
			new StateFunc.EnterFunc(BattleEnd_Enter),
			new StateFunc.UpdateFunc(BattleEnd_Update),
			null
			);

		//----------------------------
		ChangeState((int)m_InitState);
	}

	public override void OnAction()
	{
		ChangeState((int)PvpPrivateClearCheckTrig.eState.Check);
	}
	
	protected bool IsExitEnemy()
	{
		// One hero or fewer, zero included, counts as the opponent having left.
		if(ObjectManager.m_Heros.Count > 1)
			return false;

		return true;
	}
	
	protected int GetWinnerTeamId()
	{
		// Takes the first hero whose health, cast to int, is 0 or below (so 0.7 counts as dead),
		// then returns the team of the first hero on a different team. The result is 0 when no one
		// is dead, when the dead team's id is 0, or when no hero is on another team.
		int deadTeamId = 0;
		int winTeamId = 0;
		for(int i=0; i<ObjectManager.m_Heros.Count; i++)
		{
			_BaseHero hero = ObjectManager.m_Heros[i].GetComponent<_BaseHero>();
			if((int)hero.GetStatusBase(EnumDefine.BaseStatT.Min) <= 0)
			{
				deadTeamId = hero.GetTeamId();
				break;
			}
		}
		if(deadTeamId > 0)
		{
			for(int i=0; i<ObjectManager.m_Heros.Count; i++)
			{
				_BaseHero hero = ObjectManager.m_Heros[i].GetComponent<_BaseHero>();
				if(hero.GetTeamId() != deadTeamId)
				{
					winTeamId = hero.GetTeamId();
					break;
				}
			}
		}
		return winTeamId;
	}

	//------------------------------------------------------------
	public void Check_Enter(StateParam param)
	{
	}
	
	public void Check_Update(float delta)
	{
		// Siege mode has no opponent-left check and also books medals through GvGSiegeManager.
		if(PlayerDataManager.GetGameModeT() == EnumDefine.GameModeT.GVG_SIEGE)
		{
			Check_Siege();
		}
		else
		{
			Check_Pvp();
		}
	}

	void Check_Pvp()
	{
		if(IsExitEnemy())
		{
			m_WinnerHero = ObjectManager.m_MyHeroScript;
			ChangeState((int)PvpPrivateClearCheckTrig.eState.ExitEnemy);
		}
		else if(BattleManager.GetPvpModeTime() <= 0f)
		{
			m_WinnerHero = ObjectManager.m_MyHeroScript;
			// Starts from my hero and lets opponents override it: an auto-playing opponent wins if
			// my score is 0 or less, and any opponent wins if the relative score is above 0. The
			// last matching hero in the list is kept.
			for(int i=0; i<ObjectManager.m_Heros.Count; i++)
			{
				_BaseHero hero = ObjectManager.m_Heros[i].GetComponent<_BaseHero>();
				if(ObjectManager.m_MyHeroScript != hero)
				{
					if(hero.IsAutoPlay() && PvPManager.GetMyScore() <= 0)
					{
						m_WinnerHero = hero;
					}
					
					if(PvPManager.GetRelativeScore() > 0)
					{
						m_WinnerHero = hero;
					}
				}
			}
			
			ChangeState((int)PvpPrivateClearCheckTrig.eState.TimeOver);
		}
		else
		{
			// A death before time runs out makes the first listed hero of the surviving team the
			// winner.
			int winTeamId = GetWinnerTeamId();
			if(winTeamId > 0)
			{
				for(int i=0; i<ObjectManager.m_Heros.Count; i++)
				{
					_BaseHero hero = ObjectManager.m_Heros[i].GetComponent<_BaseHero>();
					if(hero.GetTeamId() == winTeamId)
					{
						m_WinnerHero = hero;
						break;
					}
				}
				
				//적 마무리 공격 이펙트
				FxManager.PlayHeroSkillEff();
				
				//배경음 스탑
				SndManager.StopBGM();
				
				//느리게 보여주기
				ChangeState((int)PvpPrivateClearCheckTrig.eState.TimeSlow);
			}
		}
	}
	
	void Check_Siege()
	{
		if(BattleManager.GetPvpModeTime() <= 0f)
		{
			m_WinnerHero = ObjectManager.m_MyHeroScript;
			// At time over, the siege winner is the last hero in the list that is not mine, or my
			// hero if there is none.
			for(int i=0; i<ObjectManager.m_Heros.Count; i++)
			{
				_BaseHero hero = ObjectManager.m_Heros[i].GetComponent<_BaseHero>();
				if(ObjectManager.m_MyHeroScript != hero)
				{
					m_WinnerHero = hero;
				}
			}
			
			// Medals are booked before leaving Check; GetWinnerTeamId returns 0 here when nobody
			// has died.
			GvGSiegeManager.GainMedalCalc(BattleManager.GetPvpModeTime(), GetWinnerTeamId());
			ChangeState((int)PvpPrivateClearCheckTrig.eState.TimeOver);
		}
		else
		{
			int winTeamId = GetWinnerTeamId();
			if(winTeamId > 0)
			{
				for(int i=0; i<ObjectManager.m_Heros.Count; i++)
				{
					_BaseHero hero = ObjectManager.m_Heros[i].GetComponent<_BaseHero>();
					if(hero.GetTeamId() == winTeamId)
					{
						m_WinnerHero = hero;
						break;
					}
				}
				
				GvGSiegeManager.GainMedalCalc(BattleManager.GetPvpModeTime(), GetWinnerTeamId());
				// Unlike plain PvP, the siege path stops the mode timer and sets the stage-clear
				// flag right away.
				BattleManager.SetPvpModeStop(true);
				PlayHelper.SetStageClear(true);
				
				//적 마무리 공격 이펙트
				FxManager.PlayHeroSkillEff();
				
				//배경음 스탑
				SndManager.StopBGM();
				
				//느리게 보여주기
				ChangeState((int)PvpPrivateClearCheckTrig.eState.TimeSlow);
			}
		}
	}

	//------------------------------------------------------------
	public void ExitEnemy_Enter(StateParam param)
	{
		SDebug.Log("Exit Enemy");
	}
	
	public void ExitEnemy_Update(float delta)
	{
		m_StateTimer += delta;
		// The two-second pause runs in every mode; only the move to BattleEnd is held back in
		// local test.
		if(m_StateTimer >= 2.0f)
		{
			if(!DebugForTestUI.IsLocalTest())
			{
				ChangeState((int)PvpPrivateClearCheckTrig.eState.BattleEnd);
			}
			else
			{
				//테스트 모드에서는 끄지 않는다.
			}
		}
	}

	public void TimeOver_Enter(StateParam param)
	{
		SDebug.Log("TimeOver");
	}
	
	public void TimeOver_Update(float delta)
	{
		m_StateTimer += delta;
		if(m_StateTimer >= 2.0f)
		{
			if(!DebugForTestUI.IsLocalTest())
			{
				ChangeState((int)PvpPrivateClearCheckTrig.eState.BattleEnd);
			}
			else
			{
				//테스트 모드에서는 끄지 않는다.
			}
		}
	}

	public void TimeSlow_Enter(StateParam param)
	{
		//타임 스케일 줄이기
		//프리뷰에서는 원복 안되니 주의!
		Time.timeScale = 0.2f;
	}
	
	public void TimeSlow_Update(float delta)
	{
		m_StateTimer += delta;
		// Counts 0.6 of accumulated delta while time runs at 0.2 scale, and restores the scale
		// before BattleEnd so the result sequence runs at normal speed.
		if(m_StateTimer >= 0.6f)
		{
			//타임 스케일 원복
			Time.timeScale = 1.0f;

			ChangeState((int)PvpPrivateClearCheckTrig.eState.BattleEnd);
		}
	}

	public void BattleEnd_Enter(StateParam param)
	{
		SDebug.Log("Battle End!");
		
		//승리 배경음 출력
		SndManager.PlayBGM(37);
		
		//몬스터 가이드 포지션 끄기
		GuideMonPosUI.SetHideGuidePos(true);
		
		//몬스터 가이드 포지션 끄기
		GuideMonPosUI.SetHideMonGuidePos(true);
		
		//컨트롤 버튼 모두 비활성화
		UIHelper.SetActiveControlPad(false);
		UIHelper.SetActiveGameTopUIs(false);
		
		//몬스터들 강제 삭제
		for(int i=0; i<ObjectManager.m_Monsters.Count; i++)
		{
			_BaseMonster monster = ObjectManager.m_Monsters[i].GetComponent<_BaseMonster>();
			monster.ForceDead();
		}
		for(int i=0; i<ObjectManager.m_ObjMonsters.Count; i++)
		{
			_BaseMonster monster = ObjectManager.m_ObjMonsters[i].GetComponent<_BaseMonster>();
			monster.ForceDead();
		}
		
		//버프 디버프 강제 삭제
		for(int i=0; i<ObjectManager.m_HeroScripts.Count; i++)
		{
			_BaseHero theHero = ObjectManager.m_HeroScripts[i];
			theHero.RemoveAllBuffs();
			theHero.RemoveAllDebuffs();
		}
		
		//화이트 좀 후딱 처리
		FxManager.PlayFlashEff();
		SndManager.PlaySnd(117);
		
		//승리팀 세팅
		if(m_WinnerHero != null)
		{
			PvPScene_Result.SetWinnerName(m_WinnerHero.GetNickName());
			PvPScene_Result.SetWinnerAccountID(m_WinnerHero.GetAccountId());

			// Health share for the result screen: 300 of 1200 gives 0.25, reported as 25.
			float hp = m_WinnerHero.GetStatusBase(EnumDefine.BaseStatT.Min);
			float mhp = m_WinnerHero.GetStatusBase(EnumDefine.BaseStatT.MHP);
			float per = hp / mhp;
			PvPScene_Result.SetWinnerHPPercent(per * 100f);

			PlayHelper.GetPvPScene().m_PlayerNameUI.SetActive(false);
			
			m_WinnerHero.SetCollisionMove(false);
			// With the victory message on, every hero is posed: the winner in WIN on the dummy,
			// the others in DEAD unless already dead. Otherwise only my hero is posed, in WIN or
			// DEAD depending on whether it is the winner.
			if(GeneralDefine.m_bShowPvpVictoryMsg)
			{
				for(int i=0; i<ObjectManager.m_Heros.Count; i++)
				{
					_BaseHero hero = ObjectManager.m_Heros[i].GetComponent<_BaseHero>();
					if(hero == m_WinnerHero)
					{
						hero.ChangeState((int)_BaseHero.eState.WIN);
						hero.transform.position = m_VictoryPosDummy.transform.position;
					}
					else
					{
						if(hero.GetCurState() != (int)EnumDefine.HeroState.DEAD)
						    hero.ChangeState((int)_BaseHero.eState.DEAD); //패배
							
						hero.transform.position = m_VictoryPosDummy.transform.position - (hero.transform.forward * 3.5f);
					}
				}
			}
			else
			{
				if(m_WinnerHero == ObjectManager.m_MyHeroScript)
				{
					ObjectManager.m_MyHeroScript.ChangeState((int)_BaseHero.eState.WIN);
					ObjectManager.m_MyHeroScript.transform.position = m_VictoryPosDummy.transform.position;
				}
				else
				{
					ObjectManager.m_MyHeroScript.ChangeState((int)_BaseHero.eState.DEAD); //패배
					ObjectManager.m_MyHeroScript.transform.position = m_VictoryPosDummy.transform.position;
				}
			}
			
			// The camera follows the winner when every hero is posed, otherwise my own hero, and
			// then the win camera animation plays.
			if(GeneralDefine.m_bShowPvpVictoryMsg)
			{
				PlayHelper.SetCameraChaseTarget(m_WinnerHero.gameObject, false);
			}
			else
			{
				PlayHelper.SetCameraChaseTarget(ObjectManager.m_MyHero, false);
			}
			
			ObjectManager.m_MainCamObj.SendMessage("PlayCamAni", "Ani_CAM_Win_001");
		}
	}

	public void BattleEnd_Update(float delta)
	{
		m_StateTimer += delta;
		// Three seconds after BattleEnd starts, the stage is finished and this object deactivated.
		if(m_StateTimer >= 3.0f)
		{
			PlayHelper.StageClear();
			
			this.gameObject.SetActive(false);
		}
	}
}
