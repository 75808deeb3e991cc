/// <summary>
/// Repeats a short stagger on the owner every m_Value seconds for as long as the debuff lasts.
/// </summary>
public class Debuff_SleepDot : BaseDebuff
{
	protected float m_TickTimer;
	
	// -----------------------------------------------------------------------------
	// -----------------------------------------------------------------------------
	public Debuff_SleepDot()
	{
	}
	
	// 초기화
	public override void OnInit(EnumDefine.DebuffT type, float time, _BaseCharacter owner, float value, float value2)
	{
		base.OnInit(type, time, owner, value, value2);
		
		m_Style = EnumDefine.DebuffStyle.TickEffect;
		m_TickTimer = 0.0f;
		m_TickTimeMax = m_Value;	// 틱 타임 리필 (수면이 끝난 순간부터 몇초 후 데미지가 들어가는지는 디퍼에서 제어)
		m_Time += m_TickTimeMax;	// 지속시간 리필
	}
	
	public override void OnUpdate(float delta)
	{
		base.OnUpdate(delta);
		
		m_TickTimer += delta;
		// When the timer reaches the interval it restarts from zero, dropping any overshoot; the
		// 0.3 stagger, 0.15 flash, effect 1 and sound 46 apply only if the owner can be attacked
		// and can take a self-attacked effect.
		if (m_TickTimer >= m_TickTimeMax) {
			m_TickTimer = 0.0f;
			
			// 액션 방지
			if (m_Owner.IsPossibleAttacked() && m_Owner.IsPossibleSelfAttackedEff()) {
				m_Owner.SelfAttackedEff(EnumDefine.AttackedEffT.STF, 0.3f);
				m_Owner.ShineEff(0.15f);
				
				FxManager.PlayEff(1, m_Owner.transform.position, 0);
				SndManager.PlaySnd(46, m_Owner.gameObject);
			}
		}
	}
}
