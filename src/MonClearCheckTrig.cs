/*
 * Once OnAction starts Check, this trigger waits until ObjectManager.m_Monsters holds no more
 * entries than m_HeroTeamMons, then runs a clear sequence. In infinity tower mode, a
 * ZoneClearCheck trigger in the last zone goes to StageClear, which ends the stage after three
 * seconds. Every other case goes to ProcAction, which fires m_ActionTriggers after m_ActionDelay,
 * may open the next zone, then re-enters m_InitState or deactivates the object. Both clear paths
 * force-kill non-boss monsters.
 */
using UnityEngine;

public class MonClearCheckTrig : _BaseTrig
{
	public enum eState
	{
		Sleep,
		Check,
		ProcAction,
		StageClear,
	}

	public enum eActionType
	{
		JustActionTriggers,
		ZoneClearCheck,
	}

	/// <summary>
	/// When true, the trigger re-enters m_InitState after firing; when false it deactivates its
	/// GameObject, so it fires only once.
	/// </summary>
	public bool m_bReuse = false;
	public MonClearCheckTrig.eState m_InitState = MonClearCheckTrig.eState.Sleep;
	public float m_ActionDelay;
	public MonClearCheckTrig.eActionType m_ActionType = MonClearCheckTrig.eActionType.JustActionTriggers;
	public GameObject[] m_ActionTriggers;
	
	/// <summary>
	/// Enters m_InitState only after Check, ProcAction and StageClear are registered, so the
	/// starting state's handlers already exist.
	/// </summary>
	public override void Init()
	{
		base.Init();

		//----------------------------
		RegistState((int)MonClearCheckTrig.eState.Check,
			new StateFunc.EnterFunc(Check_Enter),
			new StateFunc.UpdateFunc(Check_Update),
			null
			);

		//----------------------------
		RegistState((int)MonClearCheckTrig.eState.ProcAction,
			new StateFunc.EnterFunc(ProcAction_Enter),
			new StateFunc.UpdateFunc(ProcAction_Update),
			null
			);

		//----------------------------
		RegistState((int)MonClearCheckTrig.eState.StageClear,
			new StateFunc.EnterFunc(StageClear_Enter),
			new StateFunc.UpdateFunc(StageClear_Update),
			null
			);

		//----------------------------
		ChangeState((int)m_InitState);
	}

	public override void OnAction()
	{
		ChangeState((int)MonClearCheckTrig.eState.Check);
	}
	
	protected bool IsSucess()
	{
		// A difference of zero or less passes: 4 monsters with 4 hero-team entries gives 0 and
		// succeeds, while 5 and 4 gives 1 and keeps checking.
		int diff = ObjectManager.m_Monsters.Count - ObjectManager.m_HeroTeamMons.Count;
		if(diff <= 0)
			return true;

		return false;
	}

	//------------------------------------------------------------
	public void Check_Enter(StateParam param)
	{
	}
	
	public void Check_Update(float delta)
	{
		if(IsSucess())
		{
			if(PlayerDataManager.GetGameModeT() == EnumDefine.GameModeT.INFINITY_TOWER)
			{
				// The last zone index is zoneCount-1: with 3 zones, index 2 sends a ZoneClearCheck
				// trigger to StageClear, and indices 0 or 1 go to ProcAction as in other modes.
				int curZoneIdx = PlayHelper.GetCurZoneIdx();
				int zoneCount = PlayHelper.GetZoneCount();
				if(m_ActionType == eActionType.ZoneClearCheck
					&& curZoneIdx == (zoneCount-1))
				{
					ChangeState((int)MonClearCheckTrig.eState.StageClear);
				}
				else
				{
					ChangeState((int)MonClearCheckTrig.eState.ProcAction);
				}
			}
			else
			{
				ChangeState((int)MonClearCheckTrig.eState.ProcAction);
			}
		}
	}

	//------------------------------------------------------------
	public void ProcAction_Enter(StateParam param)
	{
		if(m_ActionType == eActionType.JustActionTriggers)
		{
			m_MyHeroAiCtrl.OnMonClear(this);
		}
		
		if(m_ActionType == eActionType.ZoneClearCheck)
		{
			m_MyHeroAiCtrl.OnZoneClear(StageManager.GetCurZoneIdx());

			GuideMonPosUI.SetHideGuidePos(true);

			UIHelper.ZoneClearNotice(true);

			//살아있는 몬스터들 사망처리(로고, 스탭 제외)
			BattleManager.SetBattleTimeStop(true);
			// In m_Monsters both BOSS and STUFF grades are spared, while the m_ObjMonsters loop
			// below spares only BOSS.
			for(int i=0; i<ObjectManager.m_Monsters.Count; i++)
			{
				_BaseMonster monster = ObjectManager.m_Monsters[i].GetComponent<_BaseMonster>();
				if(monster.GetGrade() != EnumDefine.MonGrade.BOSS && 
				   monster.GetGrade() != EnumDefine.MonGrade.STUFF)
				{
					monster.ForceDead();
				}
			}

			for(int i=0; i<ObjectManager.m_ObjMonsters.Count; i++)
			{
				_BaseMonster monster = ObjectManager.m_ObjMonsters[i].GetComponent<_BaseMonster>();
				if(monster.GetGrade() != EnumDefine.MonGrade.BOSS)
				{
					monster.ForceDead();
				}
			}
		}
	}
	
	public void ProcAction_Update(float delta)
	{
		m_StateTimer += delta;
		// Waits until the accumulated delta reaches m_ActionDelay; a delay of 0 fires on the first
		// update.
		if(m_StateTimer >= m_ActionDelay)
		{
			if(PlayHelper.IsStageClear() == false)
			{
				for(int i=0; i<m_ActionTriggers.Length; i++)
				{
					m_ActionTriggers[i].SendMessage("OnAction");
				}
			}

			if(m_ActionType == eActionType.JustActionTriggers)
			{
				m_MyHeroAiCtrl.OnMonClearActionTriggerd(this);
			}

			if(m_ActionType == eActionType.ZoneClearCheck)
			{
				int curZoneIdx = PlayHelper.GetCurZoneIdx();
				int zoneCount = PlayHelper.GetZoneCount();
				// Opens the zone after the current one if it exists: index 1 of 3 enables zone 2,
				// and from the last zone nothing is enabled.
				++curZoneIdx;
				if(curZoneIdx < zoneCount)
				{
					PlayHelper.EnableZone(curZoneIdx);
				}
			}

			// If the initial state is Check, checking resumes at once; if it is Sleep, the trigger
			// waits for the next OnAction.
			if(m_bReuse)
			{
				ChangeState((int)m_InitState);
			}
			else
			{
				this.gameObject.SetActive(false);
			}
		}
	}

	//------------------------------------------------------------
	public void StageClear_Enter(StateParam param)
	{
		SDebug.Log("InfinityTower Clear!");
		// Setting the flag first makes checks such as MonSpawnTrig.OnAction and ProcAction_Update
		// skip their work from now on.
		PlayHelper.SetStageClear(true);

		m_MyHeroAiCtrl.OnStageClear();
		
		//배경음 스탑, 승리 배경음 출력
		SndManager.StopBGM();
		SndManager.PlayBGM(37);
		
		GuideMonPosUI.SetHideGuidePos(true);
		
		// Unlike the zone clear, STUFF grade monsters are killed here too; only BOSS grade
		// survives.
		for(int i=0; i<ObjectManager.m_Monsters.Count; i++)
		{
			_BaseMonster monster = ObjectManager.m_Monsters[i].GetComponent<_BaseMonster>();
			if(monster.GetGrade() != EnumDefine.MonGrade.BOSS)
			{
				monster.ForceDead();
			}
		}
		for(int i=0; i<ObjectManager.m_ObjMonsters.Count; i++)
		{
			_BaseMonster monster = ObjectManager.m_ObjMonsters[i].GetComponent<_BaseMonster>();
			if(monster.GetGrade() != EnumDefine.MonGrade.BOSS)
			{
				monster.ForceDead();
			}
		}
	}
	
	public void StageClear_Update(float delta)
	{
		m_StateTimer += delta;
		if(m_StateTimer >= 3.0f)
		{
			PlayHelper.StageClear();
			
			this.gameObject.SetActive(false);
		}
	}
}
