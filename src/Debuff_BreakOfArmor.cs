/// <summary>
/// Plays effect 172 at the owner's position and sound 159 when the debuff starts, and asks the
/// owner to recalculate attack and defence both at start and at removal; that refresh runs only
/// when the owner is a _BaseHero.
/// </summary>
public class Debuff_BreakOfArmor : BaseDebuff
{	
	// -----------------------------------------------------------------------------
	// -----------------------------------------------------------------------------
	public Debuff_BreakOfArmor()
	{
	}
	
	// 초기화
	public override void OnInit(EnumDefine.DebuffT type, float time, _BaseCharacter owner, float value, float value2)
	{
		base.OnInit(type, time, owner, value, value2);
		
		// 이펙트 컨트롤
		FxManager.PlayEff(172, m_Owner.transform.position, 0);
		
		SndManager.PlaySnd(159, m_Owner.gameObject);
		
		// refresh att & def
		_BaseHero hero = m_Owner as _BaseHero;
		if (hero != null) {
			hero.RefreshATT_DEF();
		}
	}
	
	// 파괴
	public override void OnDestroy(bool bOverWrite)
	{
		base.OnDestroy(bOverWrite);
		
		// refresh att & def
		_BaseHero owner = m_Owner as _BaseHero;
		if (owner != null) {
			owner.RefreshATT_DEF();
		}
	}
}
