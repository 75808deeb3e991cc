/*
 * Drives a pet's skills. OnTrySkill gates a skill on the pet's INT, finds a target for attack
 * skills and sends the start message. The On...Hit methods turn landed hits into attacked, buff,
 * debuff and removal messages, and TrigHitLibs adds each hit lib's debuff to the struck target.
 * Every effect goes out through SendObjMsgHelper rather than changing targets directly. A
 * successful skill also cuts the owner hero's skill button cooldowns when the hero's item passive
 * gives a reduction.
 */
using System.Collections.Generic;
using UnityEngine;
using static EnumDefine;

public class _PetCtrl : _BaseCtrl {

	/// <summary>
	/// The owner actor, cast to _BasePet in Init.
	/// </summary>
	protected _BasePet m_Pet;


	public _PetCtrl() {

	}


	override public void	Init( int id , string targetName ) {
		base.Init(id , targetName);
		
		m_Pet = (_BasePet)m_OwnerScript;

		
		// This must follow base.Init, which clears the handler table.
		RegistStateHandler(2 , Idle_Update);
	}
	

	public _BasePet	GetPet() {
		return m_Pet;
	}

	
	//
	//	Offensive Trigger.
	//

	public void	TrigHitLibs( _BaseCharacter tg ) {
		// No lib effects apply when there is no current skill info or the target cannot be
		// attacked.
		_BasePet.SkillInfo si = m_Pet.GetCurSkillInfo();
		if ( si == null ) {
			return;
		}

		if ( tg.IsPossibleAttacked()==false ) {
			return;
		}

		// A lib entry is skipped if its id is zero or less, it has no data, it has no debuff, or
		// the target cannot take that debuff. Each remaining entry sends a debuff with Param2
		// normalized for the target.
		for ( int i=0 ; i<si.hitLibs.Length ; ++i ) {
			if ( si.hitLibs[i] <= 0 ) {
				continue;
			}

			PetSkillLibData data = FileManager.findPetSkillLibData(si.hitLibs[i]);
			if ( data == null ) {
				continue;
			}

			if ( data.DebuffId <= 0 ) {
				continue;
			}

			DebuffT debuff = (DebuffT)data.DebuffId;
			if ( tg.IsPossibleDebuff(debuff)==false ) {
				continue;
			}

			float normalizedParam2 = PlayHelper.GetNormalizedSkillParam2(tg , debuff , data.Param2);
			SendObjMsgHelper.SendMsg_Debuff(tg.GetName() , m_Pet.GetName() , (int)debuff , 
				data.Param1 , normalizedParam2 , data.Param3 , tg.IsBlockDebuff(debuff));
		}
	}
	
	
	
	// 스킬 별로 Issue 함수가 다를 수 있다.


	protected bool OnTryShootAttack( _BasePet.SkillInfo info ) {
		GameObject hit_gobj = null;
		PetShootBulletSkill skill = m_Pet.GetShootBulletSkill();
		// Enemies are searched first, and only when none is within m_AttackSight does the search
		// move to stuff objects.
		PlayHelper.GetNearEnemyDistance(m_Pet.GetTeamId() , m_Pet.gameObject , skill.m_AttackSight , out hit_gobj , null);
		if ( hit_gobj==null ) {
			PlayHelper.GetNearStuffDistance(m_Pet.GetTeamId() , m_Pet.gameObject , skill.m_AttackSight , out hit_gobj , null);
		}
		if ( hit_gobj != null ) {
			//	sync으로 할 수 있지만 스킬이 max 로 나가는 경우 동시에 나갈 우려가 있어서 높은 확률로 miss 할 수 있겠다.
			//	몬스터도 일반 공격이 아닌경우 packet을 통해 보내야 한다.
			SendObjMsgHelper.SendMsg_ShootAttack(m_Pet.GetName() , m_Pet.GetName() , m_Pet.transform.position , 
				hit_gobj.transform.position , 0);
			return true;
		}
		
		return false;
	}



	protected bool OnTryNearAttack( _BasePet.SkillInfo info ) {
		GameObject hit_gobj = null;
		PetRangeAttackSkill skill = m_Pet.GetRangeAttackSkill();
		PlayHelper.GetNearEnemyDistance(m_Pet.GetTeamId() , m_Pet.gameObject , skill.m_AttackSight , out hit_gobj , null);
		if ( hit_gobj==null ) {
			PlayHelper.GetNearStuffDistance(m_Pet.GetTeamId() , m_Pet.gameObject , skill.m_AttackSight , out hit_gobj , null);
		}
		if ( hit_gobj != null ) {
			SendObjMsgHelper.SendMsg_NearAttack(m_Pet.GetName() , m_Pet.GetName() , m_Pet.transform.position , 
				hit_gobj.transform.position , 0);
			return true;
		}
		
		return false;
	}



	protected bool OnTryDashAttack( _BasePet.SkillInfo info ) {
		GameObject hit_gobj = null;
		PetDashAttackSkill skill = m_Pet.GetDashAttackSkill();
		// Here a negative distance, not a null object, means nothing was found.
		float hit_dist = PlayHelper.GetNearEnemyDistance(m_Pet.GetTeamId() , m_Pet.gameObject , skill.m_AttackSight , out hit_gobj , null);
		if ( hit_dist < 0.0f ) {
			hit_dist = PlayHelper.GetNearStuffDistance(m_Pet.GetTeamId() , m_Pet.gameObject , skill.m_AttackSight , out hit_gobj , null);
		}
		if ( hit_dist >= 0.0f ) {
			Vector3 pos1 = hit_gobj.gameObject.transform.position;
			// Only the target's height is zeroed; the pet's own position keeps its y in the
			// direction.
			pos1.y = 0.0f;
			
			Vector3 dir = pos1 - m_Pet.transform.position;
			dir.Normalize();
			
			SendObjMsgHelper.SendMsg_DashAttack(m_Pet.GetName() , m_Pet.GetName() , dir , m_Pet.transform.position , pos1);
			return true;
		}
		
		return false;
	}



	protected bool OnTrySpellSkill( _BasePet.SkillInfo info ) {
		// Spell, remove-debuff and remove-buff skills send the same spell message with -1 and
		// always report success; no target search happens here.
		SendObjMsgHelper.SendMsg_SpellSkill(m_Pet.GetName() , m_Pet.GetName() , -1);
		return true;
	}



	protected bool OnTryRemoveDebuffs( _BasePet.SkillInfo info ) {
		SendObjMsgHelper.SendMsg_SpellSkill(m_Pet.GetName() , m_Pet.GetName() , -1);
		return true;
	}



	protected bool OnTryRemoveBuffs( _BasePet.SkillInfo info ) {
		SendObjMsgHelper.SendMsg_SpellSkill(m_Pet.GetName() , m_Pet.GetName() , -1);
		return true;
	}



	
	//
	//	특정 펫
	//


	// 펫 리스트에서 buff와 debuff의 수를 센다.
	private void ResearchLibs( _BasePet.SkillInfo info , out int buffCnt , out int debuffCnt ) {
		// A lib with both a BuffId and a DebuffId counts only as a buff. Ids of zero or less, and
		// ids with no data, are not counted.
		buffCnt = 0;
		debuffCnt = 0;
		for ( int i=0 ; i<info.libs.Length ; ++i ) {
			if ( info.libs[i] > 0 ) {
				PetSkillLibData data = FileManager.findPetSkillLibData(info.libs[i]);
				if ( data!=null ) {
					if ( data.BuffId > 0 ) {
						++buffCnt;
					} else if ( data.DebuffId > 0 ) {
						++debuffCnt;
					}
				}
			}
		}
	}



	//
	//	Issue skill.
	//
	
	public bool	OnTrySkill( _BasePet.SkillInfo info ) {
		// Returns false when the pet cannot use a skill now, when the trigger type matches no
		// branch below, or when an attack skill finds no target.
		if ( m_Pet.IsPossibleSkill()==false ) {
			return false;
		}
		
		bool success = false;
		
		float pet_INT = m_Pet.GetStatusBase(PetBaseStatT.INT);
		
		// INT works as a percent chance. With INT 40, a roll of 55 exceeds it and the method
		// returns true without doing anything, while a roll of 30 goes on to the skill. INT 100 or
		// more never skips.
		float ran_rate = Random.Range(0.0f , 100.0f);
		if ( ran_rate > pet_INT ) {
			//	nothing.
			return true;
		}
		
		if ( info.trigType == PetSkillTrigType.ShootAttack ) {
			success = OnTryShootAttack(info);
			
		} else if ( info.trigType == PetSkillTrigType.NearAttack ) {
			success = OnTryNearAttack(info);
			
		} else if ( info.trigType == PetSkillTrigType.DashAttack ) {
			success = OnTryDashAttack(info);
			
		} else if ( info.trigType == PetSkillTrigType.Spell ) {
			success = OnTrySpellSkill(info);
			
		} else if ( info.trigType == PetSkillTrigType.RemoveDebuffs ) {
			success = OnTryRemoveDebuffs(info);
			
		} else if ( info.trigType == PetSkillTrigType.RemoveBuffs ) {
			success = OnTryRemoveBuffs(info);
			
		}



		// The cooldown cut applies only after a skill actually started and the pet has an owner
		// hero; a reduction of zero or less changes nothing.
		_BaseHero owner = m_Pet.GetOwnerHero();
		if ( success && owner!=null ) {
			float reduce = owner.GetItemPassiveAccumRefValue1(10199);	// 사냥터 황동거울
			if ( reduce > 0.0f ) {
				// Null or disabled skill buttons are skipped, and every other one loses the same
				// amount of current cooldown. The item skill button does too if it is present and
				// enabled.
				for ( int i=0 ; i<UIManager.m_SkillBtnScript.Length ; ++i ) {
					if ( UIManager.m_SkillBtnScript[i] == null ) {
						continue;
					}
					if ( UIManager.m_SkillBtnScript[i].enabled == false ) {
						continue;
					}
					
					UIManager.m_SkillBtnScript[i].DecreaseCurCoolTime(reduce);
				}

				
				if ( UIManager.m_ItemSkillBtnScript!=null && UIManager.m_ItemSkillBtnScript.enabled==true ) {
					UIManager.m_ItemSkillBtnScript.DecreaseCurCoolTime(reduce);
				}
			}
		}


		return success;
	}


	//
	//	Hit skill.
	//


	public void OnShootAttack( _BasePet.SkillInfo si , PetShootBulletSkill skill ) {
		// Bullets spawn m_PosOffset units ahead along the pet's facing.
		Vector3 pos = m_Pet.transform.position + m_Pet.GetDirection() * skill.m_PosOffset;
	
		float forceScalar = si.refValue1;
		DmgAttT dmgAtt = skill.m_DmgAttT;
		
		AttackedEffT atteff = skill.m_AttEffT;
		float atteff_time = skill.m_AttEffTime;
		// The skill info's refValue2 is held as a float and cast through int to AttackerEffType.
		// refValue1 is the force and refValue3 the attacker effect value.
		AttackerEffType atker_effT = (AttackerEffType)(int)si.refValue2;
		float atker_effv = si.refValue3;

		SendObjMsgHelper.SendMsg_CreateBullets(m_Pet.GetName() , m_Pet.GetName() , m_Pet.GetDirection() , pos , skill.m_BulletId ,
			forceScalar , skill.m_BulletCount , skill.m_AngleOffset , dmgAtt , 0.0f , 0.0f , AttackerType.PetSkill ,
			atteff_time , atteff , atker_effT , atker_effv);
	}
	
	public void OnNearAttackHit( _BaseCharacter enemy , _BasePet.SkillInfo si , PetRangeAttackSkill skill ) {
		float forceScalar = si.refValue1;
		DmgAttT dmgAtt = skill.m_DmgAttT;
		AttackedEffT atteff = skill.m_AttEffT;
		float atteff_time = skill.m_AttEffTime;
		AttackerEffType atker_effT = (AttackerEffType)(int)si.refValue2;
		float atker_effv = si.refValue3;
		
		// The attacked message goes out before TrigHitLibs, so the target gets its damage message
		// ahead of the lib debuffs.
		SendObjMsgHelper.SendMsg_Attacked(enemy , m_Pet , skill.m_ForceScalar , forceScalar , atteff , dmgAtt , 0.0f , 0.0f , atteff_time , AttackerType.PetSkill , 
			atker_effT , atker_effv);

		TrigHitLibs(enemy);
	}

	public void OnDashAttackHit( _BaseCharacter enemy , _BasePet.SkillInfo si , PetDashAttackSkill skill ) {
		float forceScalar = si.refValue1;
		DmgAttT dmgAtt = skill.m_DmgAttT;
		AttackedEffT atteff = skill.m_AttEffT;
		float atteff_time = skill.m_AttEffTime;
		AttackerEffType atker_effT = (AttackerEffType)(int)si.refValue2;
		float atker_effv = si.refValue3;
		
		SendObjMsgHelper.SendMsg_Attacked(enemy , m_Pet , skill.m_ForceScalar , forceScalar , atteff , dmgAtt , 0.0f , 0.0f , atteff_time , AttackerType.PetSkill , 
			atker_effT , atker_effv);

		TrigHitLibs(enemy);
	}

	
	public void OnSuperSkillHit( _BaseCharacter enemy , _BasePet.SkillInfo si , PetRangeAttackSkill skill ) {
		float forceScalar = si.refValue1;
		DmgAttT dmgAtt = skill.m_DmgAttT;
		AttackedEffT atteff = skill.m_AttEffT;
		float atteff_time = skill.m_AttEffTime;
		AttackerEffType atker_effT = (AttackerEffType)(int)si.refValue2;
		float atker_effv = si.refValue3;
		
		// Same as OnNearAttackHit except for the attacker type PetSuperSkill.
		SendObjMsgHelper.SendMsg_Attacked(enemy , m_Pet , skill.m_ForceScalar , forceScalar , atteff , dmgAtt , 0.0f , 0.0f , atteff_time , AttackerType.PetSuperSkill , 
			atker_effT , atker_effv);

		TrigHitLibs(enemy);
	}



	public void OnLibBuffHit( _BasePet.LibResInfo info ) {
		// Dead targets are skipped, and each living one gets the same buff type and three params.
		for ( int i=0 ; i<info.targets.Count ; ++i ) {
			if ( info.targets[i].IsDead() ) {
				continue;
			}
			
			int buffT = (int)info.buffT;
			float value1 = info.param1;
			float value2 = info.param2;
			float value3 = info.param3;

			SendObjMsgHelper.SendMsg_Buff(info.targets[i].GetName() , m_Pet.GetName() , 
				buffT , value1 , value2 , value3);
		}
	}
	
	public void OnLibDebuffHit( _BasePet.LibResInfo info ) {
		for ( int i=0 ; i<info.targets.Count ; ++i ) {
			if ( info.targets[i].IsDead() ) {
				continue;
			}
	
			// Unlike buffs, Param2 is normalized separately for each target, and each target's
			// block flag is sent along.
			int debuffT = (int)info.debuffT;
			float value1 = info.param1;
			float value2 = PlayHelper.GetNormalizedSkillParam2(info.targets[i] , info.debuffT , info.param2);	// 몬스터는 MEC를 몬스터 인텔리전스로 perform한다.
			float value3 = info.param3;
			
			SendObjMsgHelper.SendMsg_Debuff(info.targets[i].GetName() , m_Pet.GetName() , 
				debuffT , value1 , value2 , value3 , info.targets[i].IsBlockDebuff(info.debuffT));
		}
	}

	public void OnRemoveDebuffsHit(_BaseCharacter target , List<int> debuffs) {
		if ( target.IsDead() ) {
			return;
		}
		
		// An empty list sends nothing, as does a dead target.
		if ( debuffs.Count <= 0 ) {
			return;
		}
		
		SendObjMsgHelper.SendMsg_RemoveDebuffList(target.GetName() , m_Pet.GetName() , debuffs);
	}

	public void OnRemoveBuffsHit(_BaseCharacter target , List<int> buffs) {
		if ( target.IsDead() ) {
			return;
		}

		// Same guards as OnRemoveDebuffsHit, applied to the buff list.
		if ( buffs.Count <= 0 ) {
			return;
		}
		
		SendObjMsgHelper.SendMsg_RemoveBuffList(target.GetName() , m_Pet.GetName() , buffs);
	}


	//
	//	periodic.
	//

	public void	Idle_Update( float delta ) {
	}

}
