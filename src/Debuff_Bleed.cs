/// <summary>
/// Damage over time: deals m_Value in total, split into one hit per tick of m_TickTimeMax seconds.
/// </summary>
public class Debuff_Bleed : BaseDebuff
{
	protected float m_TickTimer;
	protected float m_UnitDamage;
	protected float m_AccumDamage;

	// -----------------------------------------------------------------------------
	// -----------------------------------------------------------------------------
	public Debuff_Bleed()
	{
	}
	
	// 초기화
	public override void OnInit(EnumDefine.DebuffT type, float time, _BaseCharacter owner, float value, float value2)
	{
		base.OnInit(type, time, owner, value, value2);

		m_Style = EnumDefine.DebuffStyle.TickEffect;
		m_TickTimer = 0.0f;
		m_TickTimeMax = 1.0f;
		// Per-tick share of the total. Example: value 30 over 10 s at 1 s ticks gives 3 per tick.
		// A time of zero makes this divide by zero.
		m_UnitDamage = m_Value / (time / m_TickTimeMax);
		m_AccumDamage = 0.0f;
		// Adds one tick to the lifetime so the last tick still fires before the debuff runs out.
		m_Time += m_TickTimeMax;
	}
	
	public override void OnUpdate(float delta)
	{
		base.OnUpdate(delta);
		
		m_TickTimer += delta;
		if (m_TickTimer >= m_TickTimeMax) {
			m_TickTimer = 0.0f;

			// 틱당 들어가는 데미지
			float dmg = m_UnitDamage;
			// 최대 찍을 수 있는 데미지 이상으로 찍히는지 체크
			if (m_AccumDamage + m_UnitDamage > m_Value) {
				// 최대 데미지에 맞게 데미지 조정
				dmg = m_Value - m_AccumDamage;
			}
						
			float base_min = m_Owner.GetStatusBase(EnumDefine.BaseStatT.Min);
			int damage = (int)(dmg);
			// Every tick deals at least 1, even when the per-tick share truncates to 0.
			if (damage == 0) damage = 1;
			base_min -= damage;
			// The value passed on as the stat after the hit is clamped at zero.
			if (base_min < 0.0f) base_min = 0.0f;

			// 블리드 초당 대미지의 미니멈 값 관리 측 버그
			// 스킬 사용 측에서 구조를 엎어버리지 않는 이상 임시로 처리함.
			if (m_Owner.IsPossibleAttacked()) m_Owner.SelfDamage(damage, base_min, 168, PlayHelper.GetDamageNumEffId(EnumDefine.DmgAttT.Min));
			
			// Adds the uncapped float share, not the int actually dealt, so truncation does not
			// use up the total.
			m_AccumDamage += dmg;
		}
	}
}
