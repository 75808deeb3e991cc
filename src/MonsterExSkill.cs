/*
 * Defines monster extra skills: a base class holding trigger type, sub id, rate, owner, buff and
 * debuff ids and four float parameters, plus spell subclasses that choose targets differently.
 * GetInstance picks the class from the trigger type and spell sub id; the caller then runs OnInit,
 * which resets ids to -1 and params to 0, and SetInfo, which fills them, in that order. The
 * trigger methods do not apply effects themselves but send buff, debuff or remove-all-buff
 * messages through SendObjMsgHelper naming target and owner. A negative buff or debuff id disables
 * the trigger that needs it.
 */
using UnityEngine;

// MonsterExSkill 베이스
public class BaseMonExSkill
{
	protected EnumDefine.MonExSkillTrigType m_TrigType;				// 트리거(발동) 조건 타입
	protected int m_SubId;											// 서브 아이디
	protected int m_TrigRate;										// 트리거(발동) 확률
	protected _BaseMonster m_Owner;									// 몬스터 스킬 소유자
	protected int m_BuffId;											// 버프 아이디(스킬, 효과 등)
	protected int m_DebuffId;										// 디버프 아이디(스킬, 효과 등)
	protected float m_Param1;										// 파라미터1
	protected float m_Param2;										// 파라미터2
	protected float m_Param3;										// 파라미터3
	protected float m_Param4;										// 파라미터4	
	/// <summary>
	/// The rate band is set only through SetRateBand; OnInit leaves it alone, so both ends stay 0
	/// until it is called.
	/// </summary>
	protected int m_MinRateBand;									// 최소 확률 밴드
	protected int m_MaxRateBand;									// 최대 확률 밴드
	
	
	// -----------------------------------------------------------------------------
	// -----------------------------------------------------------------------------
	public BaseMonExSkill()
	{
	}
	
	
	// 인스턴스 반환
	public static BaseMonExSkill GetInstance(EnumDefine.MonExSkillTrigType trigType, int subId)
	{
		// Only the Spell trigger with one of the four listed spell types gets a subclass; any
		// other trigger type or sub id falls back to a plain BaseMonExSkill, and either way the
		// result still needs OnInit.
		switch (trigType) {
		
		// spell
		case EnumDefine.MonExSkillTrigType.Spell:
			{
				switch ((EnumDefine.MonSpellType)subId) {
				case EnumDefine.MonSpellType.TeamBuff:
					return new TeamBuff_MonExSkill();
				case EnumDefine.MonSpellType.RemoveEnemyBuffs:
					return new RemoveAllBuffs_MonExSkill();
				case EnumDefine.MonSpellType.EnemyTeamDebuff:
					return new EnemyTeamDebuff_MonExSkill();
				case EnumDefine.MonSpellType.RangeDebuff:
					return new RangeDebuff_MonExSkill();
				}
			}
			break;
		}
		
		return new BaseMonExSkill();
	}
	
	// 히트 이펙트 아이디 반환
	public static int GetHitEffId(BaseMonExSkill skill)
	{
		// Returns 176 or 177 only for a Spell of type RangeDebuff whose debuff is ETR or
		// CommonDebuffMin; every other case gives -1. The skill must not be null.
		EnumDefine.MonExSkillTrigType trigType = skill.GetTrigType();
		switch (trigType) {
		
		// spell
		case EnumDefine.MonExSkillTrigType.Spell:
			{
				switch ((EnumDefine.MonSpellType)skill.GetSubId()) {
				case EnumDefine.MonSpellType.RangeDebuff:
					{
						EnumDefine.DebuffT debuffType = (EnumDefine.DebuffT)skill.GetDebuffId();
						switch (debuffType) {
						case EnumDefine.DebuffT.ETR:
							return 176;
						case EnumDefine.DebuffT.CommonDebuffMin:
							return 177;
						}
					}
					break;
				}
			}			
			break;
		}
		
		return -1;
	}
	
	// 트리거 타입 반환
	public EnumDefine.MonExSkillTrigType GetTrigType() {
		return m_TrigType;	
	}
	
	// 서브 아이디 반환
	public int GetSubId() {
		return m_SubId;	
	}

	// 트리거(발동) 확률 반환
	public int GetTrigRate() {
		return m_TrigRate;	
	}
	
	// 버프 아이디 반환
	public int GetBuffId() {
		return m_BuffId;	
	}
	
	// 디버프 아이디 반환
	public int GetDebuffId() {
		return m_DebuffId;	
	}
	
	// 파라미터 1 반환
	public float GetParam1() {
		return m_Param1;	
	}
	
	// 파라미터 2 반환
	public float GetParam2() {
		return m_Param2;	
	}
	
	// 파라미터 3 반환
	public float GetParam3() {
		return m_Param3;	
	}
	
	// 파라미터 4 반환
	public float GetParam4() {
		return m_Param4;	
	}
	
	// 초기화
	public virtual void OnInit(EnumDefine.MonExSkillTrigType trigType, int subId, int trigRate, _BaseMonster owner)
	{
		// OnInit overwrites ids and params, so running it after SetInfo would erase them; before
		// OnInit the ids are 0 rather than -1 and would not count as disabled.
		m_TrigType = trigType;
		m_SubId = subId;
		m_TrigRate = trigRate;
		m_Owner = owner;		
		m_BuffId = -1;
		m_DebuffId = -1;
		m_Param1 = 0.0f;
		m_Param2 = 0.0f;
		m_Param3 = 0.0f;
		m_Param4 = 0.0f;
	}
	
	// 정보 세팅
	public void SetInfo(int buffId, int debuffId, float param1, float param2, float param3, float param4)
	{
		m_BuffId = buffId;
		m_DebuffId = debuffId;
		m_Param1 = param1;
		m_Param2 = param2;
		m_Param3 = param3;
		m_Param4 = param4;
	}
	
	// 확률 밴드 세팅
	public void SetRateBand(int min, int max)
	{
		m_MinRateBand = min;
		m_MaxRateBand = max;
	}
	
	// 최소 확률 밴드 반환
	public int GetMinRateBand()
	{
		return m_MinRateBand;
	}
	
	// 최대 확률 밴드 반환
	public int GetMaxRateBand()
	{
		return m_MaxRateBand;
	}
	
	// 초기 버프
	public virtual void TrigInitBuff()
	{
		if (m_BuffId < 0) return;
		
		// AddBuff may return null, and then nothing is marked; otherwise the buff gets the Eternal
		// life cycle type.
		BaseBuff buff = m_Owner.AddBuff((EnumDefine.BuffT)m_BuffId, m_Param1, m_Param2, m_Param3);
		if (buff != null) {
			buff.SetLifeCycleType(EnumDefine.BuffLifeCycleType.Eternal);
		}
	}
	
	// 피격시 디버프
	public virtual void TrigActiveOnHit(_BaseCharacter tg)
	{				
		// Only the super peer sends this debuff; after that the method stops early if the debuff
		// is disabled, the target cannot be attacked or cannot take this debuff, or it has no
		// attacked effect type.
		if (!PlayHelper.IsSuperPeer()) return;
		if (m_DebuffId < 0) return;		
		if (tg.IsPossibleAttacked() == false) return;
		if (tg.IsPossibleDebuff((EnumDefine.DebuffT)m_DebuffId) == false) return;
		int effType = (int)tg.ResearchAttEffType(EnumDefine.AttackedEffT.Min);
		if (effType == -1) return;
		// param2 is adjusted for each target before sending, and the target's IsBlockDebuff result
		// travels with the message.
		float param2 = PlayHelper.GetNormalizedSkillParam2(tg, (EnumDefine.DebuffT)m_DebuffId, m_Param2);
		SendObjMsgHelper.SendMsg_Debuff(
			tg.GetName(),
			m_Owner.GetName(),
			m_DebuffId,
			m_Param1,
			param2,
			m_Param3,
			tg.IsBlockDebuff((EnumDefine.DebuffT)m_DebuffId));
	}
	
	// 발동
	public virtual void TrigSpell()
	{
		// The base spell buffs only the owner itself and, unlike TrigActiveOnHit, has no
		// super-peer check.
		if (m_BuffId < 0) return;		
		if (m_Owner.IsDead()) return;
		
		// 버프 발동
		SendObjMsgHelper.SendMsg_Buff(m_Owner.GetName(), m_Owner.GetName(), m_BuffId, m_Param1, m_Param2, m_Param3);
	}
	
	// 업데이트
	public virtual void OnUpdate(float delta)
	{
	}	
		
	// 해제
	public virtual void OnDestroy()
	{
	}
}

// 몬스터 버프 MonsterExSkill
public class TeamBuff_MonExSkill : BaseMonExSkill
{
	// -----------------------------------------------------------------------------
	// -----------------------------------------------------------------------------
	public TeamBuff_MonExSkill()
	{
	}
	
	// 발동
	public override void TrigSpell()
	{		
		// m_Monsters holds GameObjects that are cast here, and entries without a _BaseMonster are
		// skipped. The owner is matched by name, so any ally sharing its name is skipped too, as
		// are STUFF-grade and dead monsters; the owner's own death is not checked.
		if (m_BuffId < 0) return;
		
		for (int i=0; i<ObjectManager.m_Monsters.Count; i++) {
			// convert
			GameObject obj = (GameObject)ObjectManager.m_Monsters[i];
			_BaseMonster targetMon = obj.GetComponent<_BaseMonster>();
			if (targetMon == null) continue;
			
			// check
			if (targetMon.GetTeamId() != m_Owner.GetTeamId()) continue;
			if (targetMon.GetName() == m_Owner.GetName()) continue;
			if (targetMon.GetGrade() == EnumDefine.MonGrade.STUFF) continue;
			if (targetMon.IsDead()) continue;
			
			// 버프 발동
			SendObjMsgHelper.SendMsg_Buff(targetMon.GetName(), m_Owner.GetName(), m_BuffId, m_Param1, m_Param2, m_Param3);
		}
	}
}

// 버프 모두 해제 MonsterExSkill
public class RemoveAllBuffs_MonExSkill : BaseMonExSkill
{
	// -----------------------------------------------------------------------------
	// -----------------------------------------------------------------------------
	public RemoveAllBuffs_MonExSkill()
	{
	}
	
	// 발동
	public override void TrigSpell()
	{
		// No buff or debuff id is checked: every hero whose team differs from the owner's gets the
		// remove-all message, with no range, death or super-peer test.
		for (int i=0; i<ObjectManager.m_HeroScripts.Count; i++) {
			// convert
			_BaseHero targetHero = ObjectManager.m_HeroScripts[i];
			
			// check
			if (targetHero.GetTeamId() == m_Owner.GetTeamId()) continue;
			
			// 버프 모두 해제 발동
			SendObjMsgHelper.SendMsg_RemoveAllBuff(targetHero.GetName(), m_Owner.GetName());
		}
	}
}

// 적팀에게 디버프 MonsterExSkill
public class EnemyTeamDebuff_MonExSkill : BaseMonExSkill
{
	// -----------------------------------------------------------------------------
	// -----------------------------------------------------------------------------
	public EnemyTeamDebuff_MonExSkill()
	{
	}
	
	// 발동
	public override void TrigSpell()
	{		
		if (m_DebuffId < 0) return;
		
		for (int i=0; i<ObjectManager.m_HeroScripts.Count; i++) {
			// convert
			_BaseHero targetHero = ObjectManager.m_HeroScripts[i];
			
			// check
			if (targetHero.GetTeamId() == m_Owner.GetTeamId()) continue;
			// Unlike TrigActiveOnHit, this path checks neither IsPossibleAttacked nor the super
			// peer; an enemy hero only has to accept the debuff type and have an effect type.
			if (targetHero.IsPossibleDebuff((EnumDefine.DebuffT)m_DebuffId) == false) continue;
			int effType = (int)targetHero.ResearchAttEffType(EnumDefine.AttackedEffT.Min);
			// A hero with no effect type is skipped, and the rest of the loop goes on.
			if (effType == -1) continue;
			
			// 디버프 발동
			float param2 = PlayHelper.GetNormalizedSkillParam2(targetHero, (EnumDefine.DebuffT)m_DebuffId, m_Param2);
			SendObjMsgHelper.SendMsg_Debuff(
				targetHero.GetName(),
				m_Owner.GetName(),
				m_DebuffId,
				m_Param1,
				param2,
				m_Param3,
				targetHero.IsBlockDebuff((EnumDefine.DebuffT)m_DebuffId));	
		}
	}
}

// 기준점으로 되는 몬스터를 중심으로 범위 내 적에게 디버프 MonsterExSkill
public class RangeDebuff_MonExSkill : BaseMonExSkill
{
	// -----------------------------------------------------------------------------
	// -----------------------------------------------------------------------------
	public RangeDebuff_MonExSkill()
	{
	}
	
	// 발동
	public override void TrigSpell()
	{		
		if (m_DebuffId < 0) return;
		
		// param4는 영향 범위, 0이하 이면 강제 5로
		// 0 이하 이면 강제 5m
		float range = m_Param4;
		// Example: param4 of 0 or -2 gives a 5 m radius and param4 of 8 keeps 8, so a hero 6 m
		// away is hit in the second case but not the first.
		if (range <= 0.0f) range = 5.0f;
		
		for (int i=0; i<ObjectManager.m_HeroScripts.Count; i++) {
			// convert
			_BaseHero targetHero = ObjectManager.m_HeroScripts[i];
			
			// check
			if (targetHero.GetTeamId() == m_Owner.GetTeamId()) continue;
			// Distance is measured from the owner, and a hero exactly at the range still counts
			// because only greater distances are skipped.
			float dist = PlayHelper.GetDistance(m_Owner.gameObject, targetHero.gameObject);
			if (dist > range) continue;
			if (targetHero.IsPossibleDebuff((EnumDefine.DebuffT)m_DebuffId) == false) continue;
			int effType = (int)targetHero.ResearchAttEffType(EnumDefine.AttackedEffT.Min);
			// Skips only this hero; heroes later in the list are still checked.
			if (effType == -1) continue;
			
			// 디버프 발동
			float param2 = PlayHelper.GetNormalizedSkillParam2(targetHero, (EnumDefine.DebuffT)m_DebuffId, m_Param2);
			SendObjMsgHelper.SendMsg_Debuff(
				targetHero.GetName(),
				m_Owner.GetName(),
				m_DebuffId,
				m_Param1,
				param2,
				m_Param3,
				targetHero.IsBlockDebuff((EnumDefine.DebuffT)m_DebuffId));	
		}
	}
}
