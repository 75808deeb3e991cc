/*
 * Monster controller built on _BaseCtrl. It caches the owner as _BaseMonster and relays on-hit
 * extra skills. It also spreads a spell's debuff across the hero side, fires a pending spell when
 * its hit lands, and sends the death message.
 */
using UnityEngine;
using static EnumDefine;

public class _MonCtrl : _BaseCtrl {


	protected _BaseMonster m_Monster;
	protected BaseMonExSkill m_CurSpellSkill;


	public _MonCtrl() {

	}


	override public void	Init( int id , string targetName ) {
		base.Init(id , targetName);
		
		m_Monster = (_BaseMonster)m_OwnerScript;
	}

	public MonGrade		GetMonGrade() {
		return m_Monster.GetGrade();
	}


	// 몬스터는 별도로 패킷을 보내지 않는다.
	public virtual void	TrigActiveOnHitExSkill( _BaseCharacter tg ) {
		// When the monster issues no on-hit extra skill, the hit triggers nothing.
		BaseMonExSkill exsk = m_Monster.IssueActiveOnHitExSkill();
		if ( exsk==null ) {
			return;
		}
			
		exsk.TrigActiveOnHit(tg);
	}



	/// <summary>
	/// Visits every hero and then every hero-team monster, skipping targets that are dead or cannot
	/// take the debuff. Param1 and Param3 are sent unchanged, Param2 is normalized per target, and
	/// each target's block flag goes along.
	/// </summary>
	protected void DoCustomSpellDebuff( MonExSkillData data ) {
		for ( int i=0 ; i<ObjectManager.m_HeroScripts.Count ; ++i ) {
			_BaseHero target = ObjectManager.m_HeroScripts[i]; 
			if ( target.IsDead() ) {
				continue;
			}
			
			if ( target.IsPossibleDebuff((DebuffT)data.DebuffId)==false ) {
				continue;
			}
			
			float normalizedParam2 = PlayHelper.GetNormalizedSkillParam2(target , (DebuffT)data.DebuffId , data.Param2);
			SendObjMsgHelper.SendMsg_Debuff(target.GetName() , m_Monster.GetName() , data.DebuffId , 
				data.Param1 , normalizedParam2 , data.Param3 , target.IsBlockDebuff((DebuffT)data.DebuffId));
		}
		
		for ( int i=0 ; i<ObjectManager.m_HeroTeamMons.Count ; ++i ) {
			_BaseCharacter target = ObjectManager.m_HeroTeamMons[i].GetComponent<_BaseCharacter>();; 
			if ( target.IsDead() ) {
				continue;
			}
			
			if ( target.IsPossibleDebuff((DebuffT)data.DebuffId)==false ) {
				continue;
			}
			
			float normalizedParam2 = PlayHelper.GetNormalizedSkillParam2(target , (DebuffT)data.DebuffId , data.Param2);
			SendObjMsgHelper.SendMsg_Debuff(target.GetName() , m_Monster.GetName() , data.DebuffId , 
				data.Param1 , normalizedParam2 , data.Param3 , target.IsBlockDebuff((DebuffT)data.DebuffId));
		}
	}

	public virtual void	OnAdventChildMon( _BaseMonster childMon ) {
	}

	public virtual void	OnDieChildMon( _BaseMonster childMon ) {
	}
	
	public void OnDead() {
		// The monster's name is passed as both of the first two arguments.
		SendObjMsgHelper.SendMsg_Die(m_Monster.GetName() , m_Monster.GetName() , m_Monster.GetDirection() , m_Monster.transform.position);
	}

	public void OnSpellHit() {
		if ( m_CurSpellSkill!=null ) {
			m_CurSpellSkill.TrigSpell();
			
			// The skill is cleared after firing, so each pending spell triggers once however many
			// hit events arrive.
			m_CurSpellSkill = null;
		}
	}
	
}
