/// <summary>
/// Plays effect 172 at the owner's position and sound 159 on start, and refreshes attack and
/// defence at start and again on destroy, but only for owners that are a _BaseHero; other
/// characters get just the effect and sound.
/// </summary>
public class Debuff_BreakOfWeapon : BaseDebuff
{
	// -----------------------------------------------------------------------------
	// -----------------------------------------------------------------------------
	public Debuff_BreakOfWeapon()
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
