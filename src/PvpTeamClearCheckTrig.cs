/*
 * Decides the end of a team PvP match. The result is a team id held in m_WinTeamId, plus a
 * representative hero from PvPManager.Get3vs3WinnerHero. Check moves to ExitEnemy when no hero
 * outside my team remains, and to TimeOver when the mode timer runs out, judging the winner by
 * team health share. It moves to TimeSlow when one side has no living hero. Each path ends in
 * BattleEnd, which clears monsters and buffs, reports the winning team, poses the heroes and
 * finishes the stage after three seconds.
 */
using UnityEngine;

public class PvpTeamClearCheckTrig : _BaseTrig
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

	public PvpTeamClearCheckTrig.eState m_InitState = PvpTeamClearCheckTrig.eState.Sleep;
	public GameObject m_VictoryPosDummy;
	
	protected _BaseHero m_WinnerHero = null;
	protected int		m_WinTeamId = 0; //승리한 팀 id
	
	public override void Init()
	{
		base.Init();

		m_WinnerHero = null;
		m_WinTeamId = 0;
		
		//----------------------------
		RegistState((int)PvpTeamClearCheckTrig.eState.Check,
			new StateFunc.EnterFunc(Check_Enter),
			new StateFunc.UpdateFunc(Check_Update),
			null
			);
		
		//----------------------------
		RegistState((int)PvpTeamClearCheckTrig.eState.ExitEnemy,
			new StateFunc.EnterFunc(ExitEnemy_Enter),
			new StateFunc.UpdateFunc(ExitEnemy_Update),
			null
			);
		
		//----------------------------
		RegistState((int)PvpTeamClearCheckTrig.eState.TimeOver,
			new StateFunc.EnterFunc(TimeOver_Enter),
			new StateFunc.UpdateFunc(TimeOver_Update),
			null
			);
		
		//----------------------------
		RegistState((int)PvpTeamClearCheckTrig.eState.TimeSlow,
			new StateFunc.EnterFunc(TimeSlow_Enter),
			new StateFunc.UpdateFunc(TimeSlow_Update),
			null
			);
		
		//----------------------------
		RegistState((int)PvpTeamClearCheckTrig.eState.BattleEnd,
			new StateFunc.EnterFunc(BattleEnd_Enter),
			new StateFunc.UpdateFunc(BattleEnd_Update),
			null
			);
		
		//----------------------------
		ChangeState((int)m_InitState);
	}
	
	public override void OnAction()
	{
		ChangeState((int)PvpTeamClearCheckTrig.eState.Check);
	}
	
	protected bool IsExitEnemys()
	{
		int count = 0;
		for(int i=0; i<ObjectManager.m_Heros.Count; i++)
		{
			_BaseHero hero = ObjectManager.m_Heros[i].GetComponent<_BaseHero>();
			// Counts heroes on any team other than this trigger's m_MyHero; a count of 0 means
			// every opponent has left.
			if(hero.GetTeamId() != m_MyHero.GetTeamId())
			{
				++count;
			}
		}
		if(count <= 0)
			return true;
		
		return false;
	}
	
	protected int GetWinnerTeamId()
	{
		// deadCount rises for each of my team's heroes whose health as an int is above 0, and
		// winTeamId for each such opponent. With no living opponent, my team is returned. With no
		// living teammate, the team of the last opponent seen is returned. With both sides alive,
		// the result is 0.
		int deadCount = 0;
		int firstWinTeamId = 0;
		int myTeamId = m_MyHero.GetTeamId();
		int winTeamId = 0;
		for(int i=0; i<ObjectManager.m_Heros.Count; i++)
		{
			_BaseHero hero = ObjectManager.m_Heros[i].GetComponent<_BaseHero>();
			float hp = hero.GetStatusBase(EnumDefine.BaseStatT.Min);
			if(hero.GetTeamId() == myTeamId)
			{
				if((int)hp > 0)
				{
					++deadCount;
				}
			}
			else
			{
				firstWinTeamId = hero.GetTeamId();
				if((int)hp > 0)
				{
					++winTeamId;
				}
			}
		}
		
		if(winTeamId <= 0)
			return myTeamId;
		else if(deadCount <= 0)
			return firstWinTeamId;
		
		return 0;
	}
	
	protected int GetWinnerTeamIdInTimeout()
	{
		float hpSumPerMyTeam = 0;
		float mhpSumPerMyTeam = 0;
		float hpSumPerEnemy = 0;
		float mhpSumPerEnemy = 0;
		int myTeamId = m_MyHero.GetTeamId();
		int firstWinTeamId = 0;
		// Compares summed health over summed max health for each side: my team at 900 of 1500
		// (0.6) against 1000 of 2000 (0.5) keeps my team.
		for(int i=0; i<ObjectManager.m_Heros.Count; i++)
		{
			_BaseHero hero = ObjectManager.m_Heros[i].GetComponent<_BaseHero>();
			float hp = hero.GetStatusBase(EnumDefine.BaseStatT.Min);
			float mhp = hero.GetStatusBase(EnumDefine.BaseStatT.MHP);
			if(hero.GetTeamId() == myTeamId)
			{
				hpSumPerMyTeam += hp;
				mhpSumPerMyTeam += mhp;
			}
			else
			{
				firstWinTeamId = hero.GetTeamId();
				hpSumPerEnemy += hp;
				mhpSumPerEnemy += mhp;
			}
		}
		float hpPerMyTeam = hpSumPerMyTeam / mhpSumPerMyTeam; //내편 hp 퍼센트
		float hpPerEmemy = hpSumPerEnemy / mhpSumPerEnemy; //상대편 hp 퍼센트
		
		// Only a strictly lower share loses, so a tie goes to my team, as does a NaN share from a
		// side with no max health.
		if(hpPerMyTeam < hpPerEmemy)
			return firstWinTeamId;
		else
			return myTeamId;
	}

	//------------------------------------------------------------
	public void Check_Enter(StateParam param)
	{
	}

	public void Check_Update(float delta)
	{
		if(IsExitEnemys())
		{
			// When every opponent has left, my own hero's team wins.
			m_WinTeamId = ObjectManager.m_MyHeroScript.GetTeamId();
			m_WinnerHero = PvPManager.Get3vs3WinnerHero(m_WinTeamId);
			ChangeState((int)PvpTeamClearCheckTrig.eState.ExitEnemy);
			return;
		}
		else if(BattleManager.GetPvpModeTime() <= 0f)
		{
			// This branch does not return, so the death check below still runs in the same update
			// and can move the state on to TimeSlow.
			m_WinTeamId = GetWinnerTeamIdInTimeout();
			m_WinnerHero = PvPManager.Get3vs3WinnerHero(m_WinTeamId);
			ChangeState((int)PvpTeamClearCheckTrig.eState.TimeOver);
		}

		// A positive id means one side has no living hero; it replaces m_WinTeamId and slows time
		// before BattleEnd.
		int winTeamId = GetWinnerTeamId();
		if(winTeamId > 0)
		{
			m_WinTeamId = winTeamId;
			m_WinnerHero = PvPManager.Get3vs3WinnerHero(m_WinTeamId);
			
			//적 마무리 공격 이펙트
			FxManager.PlayHeroSkillEff();
			
			//배경음 스탑
			SndManager.StopBGM();
			
			//느리게 보여주기
			ChangeState((int)PvpTeamClearCheckTrig.eState.TimeSlow);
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
		if(m_StateTimer >= 2.0f)
		{
			// After two seconds BattleEnd follows, except in local test, where the trigger stays
			// in this state.
			if(!DebugForTestUI.IsLocalTest())
			{
				ChangeState((int)PvpTeamClearCheckTrig.eState.BattleEnd);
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
				ChangeState((int)PvpTeamClearCheckTrig.eState.BattleEnd);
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
		// Counts 0.6 of accumulated delta under a 0.2 time scale, and restores normal scale before
		// BattleEnd.
		if(m_StateTimer >= 0.6f)
		{
			//타임 스케일 원복
			Time.timeScale = 1.0f;
			
			ChangeState((int)PvpTeamClearCheckTrig.eState.BattleEnd);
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
		PvPScene_Result.SetWinnerTeamID(m_WinTeamId);
		// The winning team is reported even when no representative hero was found; only the posing
		// and camera below need one.
		if(m_WinnerHero != null)
		{
			PlayHelper.GetPvPScene().m_PlayerNameUI.SetActive(false);
			
			m_WinnerHero.SetCollisionMove(false);
			// With the victory message on, only the representative hero is posed. Otherwise my
			// hero gets WIN or DEAD, depending on whether its team matches m_WinTeamId.
			if(GeneralDefine.m_bShowPvpVictoryMsg)
			{
				m_WinnerHero.ChangeState((int)_BaseHero.eState.WIN);
				m_WinnerHero.transform.position = m_VictoryPosDummy.transform.position;
			}
			else
			{
				if(m_WinTeamId == ObjectManager.m_MyHeroScript.GetTeamId())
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
