/// <summary>
/// Works like bleed, but shows fire hit and damage-number effects.
/// </summary>
public class Debuff_AllBurn : BaseDebuff
{	
	protected float m_TickTimer;
	protected float m_UnitDamage;
	protected float m_AccumDamage;
	
	// -----------------------------------------------------------------------------
	// -----------------------------------------------------------------------------
	public Debuff_AllBurn()
	{
	}
	
	// 초기화
	public override void OnInit(EnumDefine.DebuffT type, float time, _BaseCharacter owner, float value, float value2)
	{
		base.OnInit(type, time, owner, value, value2);
		
		m_Style = EnumDefine.DebuffStyle.TickEffect;
		m_TickTimer = 0.0f;
		m_TickTimeMax = 1.0f;
		// Example: value 50 over 5 s at 1 s ticks gives 10 per tick.
		m_UnitDamage = m_Value / (time / m_TickTimeMax);
		m_AccumDamage = 0.0f;
		// One extra tick of lifetime so the last tick lands.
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
			// A per-tick share below 1 still deals 1.
			if (damage == 0) damage = 1;
			base_min -= damage;
			if (base_min < 0.0f) base_min = 0.0f;

			// All Burn 초당 대미지의 미니멈 값 관리 측 버그
			// 스킬 사용 측에서 구조를 엎어버리지 않는 이상 임시로 처리함.
			if (m_Owner.IsPossibleAttacked()) m_Owner.SelfDamage(damage, base_min, PlayHelper.GetAttackedEffId(EnumDefine.DmgAttT.FR, EnumDefine.AttackedEffT.Min), PlayHelper.GetDamageNumEffId(EnumDefine.DmgAttT.FR));
			
			// Counts the float share so rounding does not eat into the total.
			m_AccumDamage += dmg;
		}
	}
}
