//
//	Base character Controller.
//

using UnityEngine;
using System.Collections.Generic;
using static EnumDefine;




/// <summary>
/// Per-actor controller component. Init binds it to a named actor, subclasses register handlers
/// keyed by the actor's state, and Update runs the handler matching the actor's current state each
/// frame once SetAwake(true) has been called.
/// </summary>
public class _BaseCtrl: MonoBehaviour {

	public delegate void StateFunc(float delta);

	// Owner states a controller keys its handlers on (_BaseCharacter.eState, _BaseHero.eState).
	public enum CtrlState {
		IDLE				= (int)_BaseCharacter.eState.Idle,
		MOVE				= (int)_BaseCharacter.eState.Move,
		MOVETO				= (int)_BaseCharacter.eState.MoveTo,
		TOWN_SOCIAL			= (int)_BaseHero.eState.TownSocialReady,
		TOWN_SOCIAL_LOOP	= (int)_BaseHero.eState.TownSocialLoop,
	}



	protected bool 			m_bAwake;					// 생성과 동시에 처리되던것을 동기화로 바꾸면서 이 체크를 추가한다.
	protected bool			m_bSpawnedTeamObj;

	protected string 		m_Name;
	protected int 			m_Id;
	protected GameObject 	m_OwnerObj;
	protected _BaseActor 	m_OwnerScript;

	protected int 			m_OwnerState;
	protected float			m_StateTimer;
	protected Dictionary<int , StateFunc>	m_StateFuncs = new Dictionary<int, StateFunc>();



	public _BaseCtrl() { 

	} 


	/// <summary>
	/// Handlers registered before this call are cleared, so subclasses must register after
	/// base.Init. If the actor lacks _BaseActor, an error is logged, and the handler clear and
	/// timer reset are skipped.
	/// </summary>
	public virtual void	Init( int id , string targetName ) {
		m_bAwake = false;
		m_bSpawnedTeamObj = false;

		m_Name = targetName + "_Ctrl";

		m_OwnerObj = ObjectManager.FindObject(targetName);
		m_OwnerScript = m_OwnerObj.GetComponent<_BaseActor>();
		
		m_Id = id;

		gameObject.name = m_Name;

		if ( m_OwnerScript == null ) {
			Debug.LogError("Not Found _BaseActor.");
			return;
		}

		m_StateFuncs.Clear();

		m_StateTimer = 0.0f;
	}



	//
	//	Simple get method.
	//

	public int	GetId() {
		return m_Id;
	}


	public string GetName() {
		return m_Name;
	}



	//
	//	Syncronizing.
	//

	public void		SetAwake( bool flag ) {
		m_bAwake = flag;
	}


	public bool		IsAwake() {
		return m_bAwake;
	}



	public void		SetSpawedTeamObj( bool flag ) {
		m_bSpawnedTeamObj = flag;
	}


	public bool		IsSpawedTeamObj() {
		return m_bSpawnedTeamObj;
	}



	//
	//	Update.
	//

	protected void	RegistStateHandler( int state , StateFunc func ) {
		// Dictionary.Add throws if the state already has a handler.
		m_StateFuncs.Add(state , func);
	}


	protected void	Update() {
		if ( m_bAwake == false ) {
			return;
		}

		UpdateCtrl(Time.deltaTime);
	}


	protected virtual void UpdateCtrl( float delta ) {
		m_OwnerState = m_OwnerScript.GetCurState();

		// A state with no registered handler does nothing that frame.
		if ( m_StateFuncs.ContainsKey(m_OwnerState) ) {
			m_StateFuncs[m_OwnerState](delta);
		}
	}



	//
	//	Triggers.
	//

	// 기본공격에 두들겨맞아야 하는데 나도 데미지를 먹여주겠다는 스킬.. 있긴하더라.
	public virtual bool TryReflectDamage(_BaseCharacter target, float srcDmg)
	{
		if ( target.IsPossibleAttacked()==false ) {
			return false;
		}
		
		// The damage is truncated to int, so 0.9 becomes 0 and nothing is sent.
		int reflect_dmg = (int)srcDmg;
		if ( reflect_dmg <= 0 ) {
			return false;
		}
		
		float attackedHP = target.GetStatusBase(BaseStatT.Min);
		attackedHP -= reflect_dmg;
		if ( attackedHP < 0.0f ) {
			attackedHP = 0.0f;
		}
		
		// Monster owners report as MonSkill, and every other owner reports as HeroAttack.
		AttackerType atkT = AttackerType.HeroAttack;
		if ( m_OwnerScript.GetObjType() == ObjType.MON ) {
			atkT = AttackerType.MonSkill;
		}
		
		// The target's HP is not changed here; the new HP, floored at 0, is carried in the
		// attacked message.
		SendObjMsgHelper.SendMsg_AttackedMsg(
			target.GetName() , m_OwnerScript.GetName() , target.transform.position , m_OwnerScript.transform.position , Vector3.forward , reflect_dmg , 
			0.0f , 0.0f , 0 , attackedHP , 0 , 0.0f , false , false , 0.0f , 0.0f , (int)atkT , false);
			
		return true;
	}

}
