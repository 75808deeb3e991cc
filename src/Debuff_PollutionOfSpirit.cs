/// <summary>
/// Drains MP once per second over the debuff's duration, spreading the total m_Value evenly across
/// the ticks and capping the running sum at m_Value.
/// </summary>
public class Debuff_PollutionOfSpirit : BaseDebuff
{
	protected float m_TickTimer;
	protected float m_UnitMpDamage;
	protected float m_AccumMpDamage;
	
	// -----------------------------------------------------------------------------
	// -----------------------------------------------------------------------------
	public Debuff_PollutionOfSpirit()
	{
	}
	
	// 초기화
	public override void OnInit(EnumDefine.DebuffT type, float time, _BaseCharacter owner, float value, float value2)
	{
		base.OnInit(type, time, owner, value, value2);
		
		m_Style = EnumDefine.DebuffStyle.TickEffect;
		m_TickTimer = 0.0f;
		m_TickTimeMax = 1.0f;
		// Example: value 30 over time 10 gives 3 MP per one-second tick; m_Time is then lengthened
		// by one tick interval.
		m_UnitMpDamage = m_Value / (time / m_TickTimeMax);
		m_AccumMpDamage = 0.0f;
		m_Time += m_TickTimeMax;
	}
	
	public override void OnUpdate(float delta)
	{
		base.OnUpdate(delta);
		
		m_TickTimer += delta;
		if (m_TickTimer >= m_TickTimeMax) {
			m_TickTimer = 0.0f;

			// 틱당 들어가는 데미지
			float dmg = m_UnitMpDamage;
			// 최대 찍을 수 있는 데미지 이상으로 찍히는지 체크
			if (m_AccumMpDamage + m_UnitMpDamage > m_Value) {
				// 최대 데미지에 맞게 데미지 조정
				dmg = m_Value - m_AccumMpDamage;
			}

			float base_mp = m_Owner.GetStatusBase(EnumDefine.BaseStatT.MP);
			// The tick amount is truncated to an int with a floor of 1, so 2.7 becomes 2 and 0.4
			// becomes 1, while the accumulator below still adds the untruncated amount.
			int damage = (int)(dmg);
			if (damage == 0) damage = 1;
			base_mp -= damage;
			if (base_mp < 0.0f) base_mp = 0.0f;
			// MP is taken only when the owner can be attacked, yet the tick still counts toward
			// the cap.
			if (m_Owner.IsPossibleAttacked()) m_Owner.SelfMpDamage(damage, base_mp, 169);

			m_AccumMpDamage += dmg;
		}
	}
}
