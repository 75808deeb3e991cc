/// <summary>
/// Marks the start of this debuff with effect 172 at the owner's position and sound 159; only
/// OnInit is overridden, so duration and removal come from BaseDebuff.
/// </summary>
public class Debuff_Forget : BaseDebuff
{
	// -----------------------------------------------------------------------------
	// -----------------------------------------------------------------------------
	public Debuff_Forget()
	{
	}
	
	// 초기화
	public override void OnInit(EnumDefine.DebuffT type, float time, _BaseCharacter owner, float value, float value2)
	{
		base.OnInit(type, time, owner, value, value2);
		
		// 이펙트 컨트롤
		FxManager.PlayEff(172, m_Owner.transform.position, 0);
		
		SndManager.PlaySnd(159, m_Owner.gameObject);
	}
}
